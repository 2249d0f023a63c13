/*
 * Defines the eight actions a step sequencer step can perform on entry, each kept in a public
 * field so other code can refer to a specific action. The actions fall into three groups:
 * triggering a chord whose root comes from a note, a degree or the cursor; triggering a single
 * note or degree; and silently highlighting a note or degree. None of the values carries a
 * payload. The default is no action, and the setting applies per step only.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This parameter sets the action to do upon entering a step in the step sequencer.
    /// </summary>
    public class TsStepEnterActionParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        /// <summary>
        /// None is both index 0 in the list and the value Default refers to.
        /// </summary>
        public readonly TsParameterValue None;

        /// <summary>
        /// As their tooltips state, the three chord triggers differ only in where the root comes
        /// from: the indicated note, the indicated degree, or the cursor position in the space.
        /// </summary>
        public readonly TsParameterValue TriggerChordAtNote;
        public readonly TsParameterValue TriggerChordAtDegree;
        public readonly TsParameterValue TriggerChordAtCursor;

        /// <summary>
        /// Actions that use a note line up with the step note parameter, whose domain describes
        /// itself as serving these step actions. Degree actions line up with the step degree
        /// parameter.
        /// </summary>
        public readonly TsParameterValue TriggerNote;
        public readonly TsParameterValue TriggerDegree;

        public readonly TsParameterValue HighlightNote;
        public readonly TsParameterValue HighlightDegree;
        public TsStepEnterActionParameterDomain(TsController controller): base(controller)
        {

            // The list is created first but filled only after all eight fields are set. The fixed
            // order gives None index 0 and HighlightDegree index 7.
            values = new List<TsParameterValue>();

            None = new TsParameterValue(
                this,
                0,
                "None", "No action",
                "On entering a step, no action is taken"
            );

            TriggerChordAtNote = new TsParameterValue(
                this,
                0,
                "Tr ch nt", "Trigger chord at note",
                "On entering a step, a chord is triggered\n\rwith the indicated note as root"
            );

            TriggerChordAtDegree = new TsParameterValue(
                this,
                0,
                "Tr ch dg", "Trigger chord at degree",
                "On entering a step, a chord is triggered\r\nwith the root note based on\r\nthe indicated degree I..VII"
            );

            TriggerChordAtCursor = new TsParameterValue(
                this,
                0,
                "Tr ch cu", "Trigger chord at cursor",
                "On entering a step, a chord is triggered\r\nwith the root note based on\r\nthe current cursor position in the space"
            );

            TriggerNote = new TsParameterValue(
                this,
                0,
                "Tr note", "Trigger note",
                "On entering a step, the indicated note is triggered"
            );

            // Display names here are not shortened, so "Tr degree" and "Hi degree" keep all nine
            // characters.
            TriggerDegree = new TsParameterValue(
                this,
                0,
                "Tr degree", "Trigger degree",
                "On entering a step, the indicated degree note is triggered"
            );

            HighlightNote = new TsParameterValue(
                this,
                0,
                "Hi note", "Highlight note",
                "On entering a step, a the indicated note is highlighted (silent)"
            );

            HighlightDegree = new TsParameterValue(
                this,
                0,
                "Hi degree", "Highlight degree",
                "On entering a step, the indicated degree is highlighted (silent)"
            );


            values.Add(this.None);
            values.Add(this.TriggerChordAtNote);
            values.Add(this.TriggerChordAtDegree);
            values.Add(this.TriggerChordAtCursor);
            values.Add(this.TriggerNote);
            values.Add(this.TriggerDegree);
            values.Add(this.HighlightNote);
            values.Add(this.HighlightDegree);

            this.Default = None;

            this.InitializeValues();
            this.InitializeIndexes();
        }

        public override ParameterTypes Type { get { return ParameterTypes.StepEnterAction; } }
        public override string Name { get { return "On Step"; } }
        public override string LongName { get { return "On Enter Step"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Lets you change what happens when a step is entered in the step sequencer"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }
   }
}
