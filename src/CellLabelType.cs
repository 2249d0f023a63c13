namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Enumerates the ways cell label text is defined
    /// </summary>
    public enum CellLabelType : int { NoteName = 0, MidiNote, ScaleDegree, PitchClass }



}
