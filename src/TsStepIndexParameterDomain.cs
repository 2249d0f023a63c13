using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This defines step index values.
    /// These are typically used with an input connection C Step,
    /// assigned to some control (when the current setup uses an algorithmic behavior).
    /// One wonders if it's a good idea that the value range is anchored to live data,
    /// it was done so to make it easy to create parameter menus of this kind.
    /// But a drawback is that we only see the chosen step when we are
    /// currently in that step...
    /// </summary>
    public class TsStepIndexParameterDomain : TsParameterDomain
    {
        public TsParameterValue Default;

        /// <summary>
        /// Shared as a static so other code can read the upper bound. The loop below is inclusive,
        /// so MaxValue = 127 produces 128 steps, shown as "1" to "128".
        /// </summary>
        public static readonly int MaxValue = 127; // upon rendering, the step control might still be smaller

        public TsStepIndexParameterDomain(TsController controller)
            : base(controller)
        {

            values = new List<TsParameterValue>();

            values.Clear();
            // create the maximum number of values, even though actual rendering of values is somewhat dynamic
            
            for (int i = 0; i <= MaxValue; i++)
            {
                string number = (i + 1).ToString();

                string toolTip ="Go to step #" + number; // value stored into value with property label and this
                                                         // just displayed in e.g. render list

                TsParameterValue v = new TsParameterValue(
                    this,
                    0, // always play full velocity
                    number,
                    number,
                    toolTip,
                    new Object[] { i }
                    );
                values.Add(v);
            }
            // The loop always adds values, so this guard only matters if MaxValue becomes
            // negative; in that case Default stays null and nothing is initialized.
            if (values.Count > 0)
            {
                this.Default = values[0];
                this.InitializeValues();
                this.InitializeIndexes();
            }
        }

        public override ParameterTypes Type { get { return ParameterTypes.StepIndex; } }
        public override string Name { get { return "Step#"; } }
        public override string LongName { get { return "Step#"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Current step"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }


    }
}
