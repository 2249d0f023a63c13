using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This parameter sets the midi note to use as root note
    /// when the step action (see TsStepEnterActionParameterDomain) uses a note.
    /// It's running in the 'manual' mode of the step (and is currently
    /// also used in conjunction with the 'auto' mode too...).
    /// </summary>
    public class TsStepNoteParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsStepNoteParameterDomain(TsController controller)
            : base(controller)
        {


            values = new List<TsParameterValue>();

            // Create a menu partly related to midi notes, but also note names.
            // In use, these are plain notes not including octave.
            TsScaleParameterDomain scaleDomain = new TsScaleParameterDomain(null);
            TsKeyParameterDomain keyDomain = new TsKeyParameterDomain(null);
            

            TsScale scale = new TsScale(scaleDomain.Default);
            TsKey key = new TsKey(keyDomain.Default);

            // The range is MIDI 12 to 119 inclusive, which is 108 values. Note names are spelled
            // using the default scale and key, not the live ones.
            for (int i = 12; i <= 119; i++)
            {

                string name = TsNote.MidiNoteToName(i, scale, key);

                // The number is padded to width 3 so the menu lines up. For example, 60 with name
                // N gives " 60-N".
                string displayValue = String.Format("{0,3}-{1}",i,name);
             
                string value = String.Format("midi {0,3} - {1}", i,name);


                string tip = "select note " + value + " for step action";
                                
                TsParameterValue v = new TsParameterValue(
                    this,
                    0, // always play full velocity
                    displayValue,
                    value,
                    tip,
                    new Object[] { i }
                    );
                values.Add(v);

                // Default is set when i is 60, the middle C noted here; it stays null if the range
                // no longer includes 60.
                if (i == 60) this.Default = v; // middle C
            }


            this.InitializeValues();
            this.InitializeIndexes();
        }

        public override ParameterTypes Type { get { return ParameterTypes.StepNote; } }
        public override string Name { get { return "St Note"; } }
        public override string LongName { get { return "Step Note"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Note that should be triggered upon entering a step"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }


    }
}
