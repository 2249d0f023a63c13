using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This defines progression index values.
    /// These are typically used with an input connection C Progression,
    /// assigned to some control (when the current setup uses an algorithmic behavior).
    /// One wonders if it's a good idea that the value range is anchored to live data,
    /// it was done so to make it easy to create parameter menus of this kind.
    /// But a drawback is that we only see the chosen progression when we are
    /// currently in that progression moment...
    /// </summary>
    public class TsProgressionIndexParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsProgressionIndexParameterDomain(TsController controller)
            : base(controller)
        {

            values = new List<TsParameterValue>();


            // The loop runs only for i = 0, giving a single value "1". Default relies on values[0]
            // existing.
            for (int i = 0; i < 1; i++)
            {
                string number = (i + 1).ToString();

                string toolTip = "Go to progression " + number; // value stored into value with property label and this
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
            this.Default = values[0];
            this.InitializeValues();
            this.InitializeIndexes();

        }

        public override ParameterTypes Type { get { return ParameterTypes.ProgressionIndex; } }
        public override string Name { get { return "Progn#"; } }
        public override string LongName { get { return "Progn#"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Current progression"; } }
   }
}
