using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This parameter sets how labels are change in cells
    /// of a space as part of using a label connection.
    /// The parameter value consist of two parts, the first
    /// describe what is used for the label itself (e.g. a note name)
    /// and the second describes what is used for the
    /// small subscript value that appears lower right
    /// </summary>
    public class TsCellLabelParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsCellLabelParameterDomain(TsController controller)
            : base(controller)
        {
            // Create parameter value items for the combinations given by the list.
            // if the first value is e.g. Note, and the 2nd value is Pc
            // a name is created that becomes "Note/Pc" and a Value is constructed
            // with the first value as its property object[0] = Note
            // and the second value as its property object[1] = Pc

            string name;

            string longName;


            values = new List<TsParameterValue>();

            // The position in this array is cast to CellLabelType below, so it must follow the
            // enum order exactly. Adding a label means adding a matching long name and enum
            // member.
            string[] labels = { "Nte", "Mid", "Deg", "Pc" };

            string[] longNames = { "Note name", "Midi note#", "Scale degree", "Pitch class" };

            // Ordered pairs with distinct parts give 4 * 3 = 12 values. Both orders are kept, so
            // "Nte/Mid" and "Mid/Nte" are separate entries.
            for (int i = 0; i < labels.Length; i++)
            {
                for (int j = 0; j < labels.Length; j++)
                {
                    if (i != j) // exclude combinations such as Note/Note etc
                    {
                        CellLabelType mainLabel = (CellLabelType)i;
                        CellLabelType subLabel = (CellLabelType)j;

                        name = labels[i] + "/" + labels[j];
                        // Short names are capped at 8 characters. With the current labels the
                        // longest is "Nte/Deg" at 7, so this only cuts if longer labels are added.
                        if (name.Length > 8) name = name.Substring(0, 8);

                        longName = longNames[i] + "/" + longNames[j];

                        string tip = "Displays cell label having a " + longNames[i] + " with a " + longNames[j] + " subscript";

                        TsParameterValue v = new TsParameterValue(
                            this,
                            0, // always play full velocity
                            name,
                            longName,
                            tip,
                            new Object[] { mainLabel, subLabel }
                            );
                        values.Add(v);

                        // Default is matched by the built short name, so it is left null if the
                        // labels change and "Nte/Mid" is no longer produced or gets truncated.
                        if (name == "Nte/Mid") this.Default = v;

                     }
                }
            }

            this.InitializeValues();
            this.InitializeIndexes();
        }

        public override ParameterTypes Type { get { return ParameterTypes.CellLabel; } }
        public override string Name { get { return "Label"; } }
        public override string LongName { get { return "Cell Label"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "Lets you change the labels of the cells in the space"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return true;
            }
        }
   }
}
