/*
 * Defines the MIDI input modes as fixed parameter values, each with a short name, long name and
 * multi-line tooltip. Each mode is also exposed through a readonly field, so other code can
 * compare a selected value with it by reference. The values are added in a fixed order, then the
 * base class spreads them over the float range and numbers them, and PassThru serves as the
 * default.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    public class TsMidiInputModeParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue PassThru;
        public readonly TsParameterValue TriggerChordAtNote;
        public readonly TsParameterValue TriggerChordAtCursor;
        public readonly TsParameterValue HighlightNotes;
        public readonly TsParameterValue Default;

        public TsMidiInputModeParameterDomain(TsController controller)
            : base(controller)
        {
            // These use the five-argument constructor, which passes null for the user data, so
            // UserData is null for every mode.
            PassThru = new TsParameterValue(this, 0.0f, "Passthru", "Pass-through",
                "Notes from midi input are highlighted\n\r" +
                "and then passed through\n\r" +
                "to midi output unaltered. \r\n" +
                "You can use this to analyze\n\r" +
                "and vizualize existing midi parts.");
            TriggerChordAtNote = new TsParameterValue(this, 0.0f, "Tr note", "Trigger chord at note",
                "Notes from midi input trigger a chord,\n\r" +
                "using each incoming note as the\n\r" +
                "root pitch of the next chord.\r\n" +
                "You can use this to convert monophonic\n\r" +
                "midi input to chords.");
            TriggerChordAtCursor = new TsParameterValue(this, 0.0f, "Tr cursor", "Trigger chord at cursor",
                "Notes from midi input trigger a chord,\n\r" +
                "using the currently user-selected cell\n\r" +
                "as the root pitch of the next chord.\r\n" +
                "You can use this to get the\n\r" +
                "rhythm or beat from a monophonic midi input,\n\r" +
                "while at the same time controlling the pitch\n\r" +
                "of the chord yourself interactively.");
            HighlightNotes = new TsParameterValue(this, 0.0f, "Highlite", "Highlight notes",
                "Notes from midi input are highlighted\n\r" +
                "but not passed through\n\r" +
                "to midi output. \r\n" +
                "You can use this to silently analyze\n\r" +
                "and vizualize existing midi parts.");
            Default = PassThru;
            // Adding in this order gives PassThru Index 0 and Value 0, and the next three get
            // 0.25, 0.5 and 0.75, because InitializeValues uses an increment of 1/4.
            values = new List<TsParameterValue>();
            values.Add(PassThru);
            values.Add(TriggerChordAtNote);
            values.Add(TriggerChordAtCursor);
            values.Add(HighlightNotes);
            InitializeValues();
            InitializeIndexes();
        }



        /// <summary>
        /// The base class casts this enum to the Index it uses to look up whether the parameter is
        /// global.
        /// </summary>
        public override ParameterTypes Type
        {
            get { return ParameterTypes.MidiInputMode; }
        }
        public override string Name
        {
            get { return "Midi In"; }
        }
        public override string LongName
        {
            get { return "Midi In Mode"; }
        }
        public override string Label
        {
            get { return ""; }
        }
        public override string ToolTip
        {
            get { return "The Midi Input Mode controls what kind of events \r\n" +
                "are triggered in ToneSpace by incoming midi notes"; }
        }
        /// <summary>
        /// Because this is true, IsGlobal reads and writes the controller program's global flag for
        /// this parameter's Index.
        /// </summary>
        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
