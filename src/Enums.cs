/*
 * Integer-backed enumerations: parameter kinds numbered upward from Space at zero, and three
 * transport states, Stopped at zero, Armed, then Playing.
 */
namespace Pelretix.Ts.Core
{
    public enum ParameterTypes : int 
        { 
        Space = 0,
        CellLabel, 
        Scale, 
        Key, 
        Chord, 
        Voicing, 
        ChordAssist, 
        MidiInputMode, 
        StepIndex,
        StepDuration,
        StepEnterAction,
        StepNote,
        StepDegree,
        StepVelocity,
        ProgressionIndex
        }

    public enum TransportModes : int { Stopped = 0, Armed, Playing }
}
