/*
 * Creates one instance of each parameter domain, all bound to the same controller, and exposes
 * them both as named readonly fields and as a list in a fixed order. The list holds the same
 * objects as the fields, so a domain reached either way is one instance.
 */
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    public class TsParameterDomains
    {
        public readonly TsSpaceParameterDomain Space;
        public readonly TsCellLabelParameterDomain CellLabel;
        public readonly TsScaleParameterDomain Scale;
        public readonly TsKeyParameterDomain Key;
        public readonly TSChordParameterDomain Chord;
        public readonly TsVoicingParameterDomain Voicing;
        public readonly TsChordAssistParameterDomain ChordAssist;
		public readonly TsMidiInputModeParameterDomain MidiInputMode;
		public readonly TsStepIndexParameterDomain StepIndex;
		public readonly TsStepDurationParameterDomain StepDuration;
		public readonly TsStepEnterActionParameterDomain StepEnterAction;
		public readonly TsStepNoteParameterDomain StepNote;
		public readonly TsStepDegreeParameterDomain StepDegree;
		public readonly TsStepVelocityParameterDomain StepVelocity;
		public readonly TsProgressionIndexParameterDomain ProgressionIndex;

        private List<TsParameterDomain> list;
        public TsParameterDomains(TsController controller)
        {
			Space = new TsSpaceParameterDomain(controller);
			CellLabel = new TsCellLabelParameterDomain(controller);
			Scale = new TsScaleParameterDomain(controller);
			Key = new TsKeyParameterDomain(controller);
			Chord = new TSChordParameterDomain(controller);
            Voicing = new TsVoicingParameterDomain(controller);
			ChordAssist = new TsChordAssistParameterDomain(controller);
			MidiInputMode = new TsMidiInputModeParameterDomain(controller);
			StepIndex = new TsStepIndexParameterDomain(controller);
			StepDuration = new TsStepDurationParameterDomain(controller);
			StepEnterAction = new TsStepEnterActionParameterDomain(controller);
			StepNote = new TsStepNoteParameterDomain(controller);
			StepDegree = new TsStepDegreeParameterDomain(controller);
			StepVelocity = new TsStepVelocityParameterDomain(controller);
			ProgressionIndex = new TsProgressionIndexParameterDomain(controller);

			// Filled in the order the fields are assigned, so code that walks List sees Space
			// first and ProgressionIndex last.
			list = new List<TsParameterDomain>();
			list.Add(Space);
			list.Add(CellLabel);
			list.Add(Scale);
			list.Add(Key);
			list.Add(Chord);
			list.Add(Voicing);
			list.Add(ChordAssist);
			list.Add(MidiInputMode);
			list.Add(StepIndex);
			list.Add(StepDuration);
			list.Add(StepEnterAction);
			list.Add(StepNote);
			list.Add(StepDegree);
			list.Add(StepVelocity);
			list.Add(ProgressionIndex);
        }

        /// <summary>
        /// Returns the internal list itself, so callers that add or remove entries change it for
        /// every later reader; the readonly fields only fix their own references.
        /// </summary>
        public List<TsParameterDomain> List
        {
            get { return list; }
        }
    }
}
