using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// The note layouts of the space view. Each value carries in UserData the interval added by a
    /// step right, the interval added by a step up, and the note of the lower left cell.
    /// </summary>
    public class TsSpaceParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsSpaceParameterDomain(TsController controller)
            : base(controller)
        {
            values = new List<TsParameterValue>();
            // The grid of thirds comes first and is the default layout.
            values.Add(new TsParameterValue(this, 0, "Thirds", "Thirds grid", "", new object[] { 4, 3, 24 }));
            values.Add(new TsParameterValue(this, 0, "Fifths", "Fifths grid", "", new object[] { 7, 4, 12 }));
            values.Add(new TsParameterValue(this, 0, "Fourths", "Fourths grid", "", new object[] { 1, 5, 36 }));
            values.Add(new TsParameterValue(this, 0, "Whole", "Whole tone grid", "", new object[] { 2, 5, 36 }));

            InitializeValues();
            InitializeIndexes();

            foreach (TsParameterValue v in Values)
            {
                v.ToolTip = "The space " + v.DisplayValue + " adds " + v.UserData[0] +
                    " semitones a step right\r\nand " + v.UserData[1] + " semitones a step up";
            }
            Default = values[0];
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.Space; }
        }

        public override string Name
        {
            get { return "Space"; }
        }

        public override string LongName
        {
            get { return "Space"; }
        }

        public override string Label
        {
            get { return ""; }
        }

        public override string ToolTip
        {
            get { return "The space sets how the notes\r\nare laid out in the cells"; }
        }

        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
