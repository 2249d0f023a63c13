using System.Linq;
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class SpaceTests
    {
        static TsChord Chord(string name)
        {
            return new TsChord(TestHost.Value(new TSChordParameterDomain(null), name), new TsVoicingParameterDomain(null).Default);
        }

        [Fact]
        public void PianoFindsBlackAndWhiteKeysAndMajorChordOnMiddleC()
        {
            TsSpace piano = TsSpace.CreatePiano(null);

            // Middle C is the 15th white key from C2, 16 pixels each: x 224 to 239; C# sits on
            // the edge at 240, on the upper part of the keys.
            Assert.Equal(61, piano.CellAt(240, 50).Note);
            Assert.Equal(60, piano.CellAt(228, 50).Note);
            Assert.Equal(62, piano.CellAt(240, 10).Note);
            Assert.Null(piano.CellAt(1000, 10));
            Assert.True(piano.Width < 600 && piano.Height >= 60 && piano.Height <= 80);

            TsCell c = piano.GetCellForMidiNote(60);
            Assert.Equal(new[] { 60, 64, 67 }, piano.GetChordCells(c, Chord("Maj"), false).Select(cell => cell.Note).ToArray());
            Assert.Equal(new[] { 60 }, piano.GetChordCells(c, null, false).Select(cell => cell.Note).ToArray());
        }

        [Fact]
        public void MatrixCellForNoteAndCellAtAgreeAndMissingChordNotesAreLeftOut()
        {
            TsSpaceParameterDomain layouts = new TsSpaceParameterDomain(null);
            TsSpace matrix = TsSpace.CreateMatrix(null, layouts.Default);
            Assert.True(matrix.Width <= 713 && matrix.Height <= 426);

            TsCell cell = matrix.GetCellForMidiNote(52);
            Assert.Same(cell, matrix.CellAt(cell.CenterX, cell.CenterY));
            Assert.Null(matrix.GetCellForMidiNote(127));

            int highest = matrix.Cells.Max(c => c.Note);
            TsCell top = matrix.GetCellForMidiNote(highest);
            Assert.Equal(new[] { highest }, matrix.GetChordCells(top, Chord("Maj"), false).Select(c => c.Note).ToArray());
        }
    }
}
