/*
 * Builds a velocity menu with one value per MIDI velocity, each shown as its number and carrying
 * that number as its only payload item, with 100 as the default. The setting applies per step
 * only, not globally.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This parameter maintains velocity for step sequencer steps.
    /// </summary>
    public class TsStepVelocityParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;


        public TsStepVelocityParameterDomain(TsController controller)
            : base(controller)
        {

            values = new List<TsParameterValue>();


            // The loop covers 1 to 127, the MIDI velocities; 0 is not offered.
            for (int i = 1; i <= 127; i++)
            {
                // The display text is the velocity itself, and the list index is one less, so
                // velocity 100 sits at index 99.
                string number = i.ToString();

                TsParameterValue v = new TsParameterValue(
                    this,
                    0, // always play full velocity
                    number,
                    number,
                    "",
                    new Object[] { i }
                    );
                values.Add(v);
                // The default is picked inside the loop by velocity, not by list index.
                if (i == 100) this.Default = v;
            }
            this.InitializeValues();
            this.InitializeIndexes();

        }

        public override ParameterTypes Type { get { return ParameterTypes.StepVelocity; } }
        public override string Name { get { return "St Vel"; } }
        public override string LongName { get { return "Step Velocity"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Note velocity that should be used upon entering a step"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }
    }
}
