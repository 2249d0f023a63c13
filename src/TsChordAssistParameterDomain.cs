/*
 * Builds the fixed menu of five chord assist modes, each kept in its own public field so other
 * code can refer to a specific mode. The inherited values list is then filled from those fields,
 * and the base initializers run afterwards. None of these values carries a payload array, so a
 * mode is told apart by which field it is. The setting may be used globally.
 */
using System;
namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Sets the type of chord assist to use when picking chords.
    /// This allows for a number of standard behaviors for the parameter
    /// when used in conjunction with connection C Chord which OutputMode
    /// is set to Chord.
    /// </summary>
    public class TsChordAssistParameterDomain : TsParameterDomain
    {
        /// <summary>
        /// Unlike the label and step domains, these values pass no object array to the constructor,
        /// so the fields themselves are what identify each mode.
        /// </summary>
        public readonly TsParameterValue ChordsOff;
        public readonly TsParameterValue SpaceFit2;
        public readonly TsParameterValue SpaceFit3;
        public readonly TsParameterValue SpaceFit4;
        public readonly TsParameterValue Manual;
        /// <summary>
        /// Default is not a separate value but a second reference to SpaceFit3.
        /// </summary>
        public readonly TsParameterValue Default;

        public TsChordAssistParameterDomain(TsController controller) : base(controller)
        {

            ChordsOff = new TsParameterValue(
                this,
                0, "Off", "Off", "No chords are selected.\r\nOnly the root note is played");

            SpaceFit2 = new TsParameterValue(
                this,
                0, "Fit 2", "Fit dyad to space", "Selects dyad (2-note chord) that is best\n\rfit for current root in current space.\n\rIn case no dyad fits the space,\n\rnonly the root note is played");

            SpaceFit3 = new TsParameterValue(
                this,
                0, "Fit 3", "Fit triad to space", "Selects triad (3-note chord) that is best\n\rfit for current root in current space.\n\rIn case no triad fits the space,\n\rchords with fewer notes are\r\n considered until one fits");


            SpaceFit4 = new TsParameterValue(
                this,
                0, "Fit 4", "Fit tetrachord to space", "Selects  tetrachord (4-note chord) that is best\n\rfit for current root in current space.\n\rIn case no tetrachord fits the space,\n\rchords with fewer notes are\r\n considered until one fits");


            Manual = new TsParameterValue(
                this,
                0, "Manual", "Manual", "Uses currently selected chord manually\n\rselected with chord parameter.\n\rHowever, only notes present in\n\rcurrent space are played.");


            Default = SpaceFit3;

            // The order of the Add calls fixes each mode's position: Off at index 0, Fit 2 at 1,
            // Fit 3 (the default) at 2, Fit 4 at 3 and Manual at 4.
            values = new System.Collections.Generic.List<TsParameterValue>();
            values.Add(ChordsOff);
            values.Add(SpaceFit2);
            values.Add(SpaceFit3);
            values.Add(SpaceFit4);
            values.Add(Manual);

            // Both initializers run only once the list holds all five modes.
            InitializeIndexes();
            InitializeValues();
        }
        public override ParameterTypes Type { get { return ParameterTypes.ChordAssist; } }
        public override string Name { get { return "Ch Ass"; } }
        public override string LongName { get { return "Chord Assist"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Assists with picking a chord\n\rthat fits the current space,\n\rwith the root note being given by\n\rthe currently selected cell in the space"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return true;
            }
        }


    }
}
