using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// The scales a step can use. Each value carries the scale's intervals in semitones above the
    /// key, starting at 0, as an int array in UserData[0].
    /// </summary>
    public class TsScaleParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsScaleParameterDomain(TsController controller)
            : base(controller)
        {
            // The chromatic scale comes first: it is the default, and with it every note has a
            // name. TsNote packs the scale index into a field sized from this count, so the list
            // must keep at least 9 values.
            values = new List<TsParameterValue>();
            values.Add(new TsParameterValue(this, 0, "Chromatic", "Chromatic", "", new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }));
            values.Add(new TsParameterValue(this, 0, "Major", "Major (Ionian)", "", new int[] { 0, 2, 4, 5, 7, 9, 11 }));
            values.Add(new TsParameterValue(this, 0, "Minor", "Natural minor (Aeolian)", "", new int[] { 0, 2, 3, 5, 7, 8, 10 }));
            values.Add(new TsParameterValue(this, 0, "Harm min", "Harmonic minor", "", new int[] { 0, 2, 3, 5, 7, 8, 11 }));
            values.Add(new TsParameterValue(this, 0, "Mel min", "Melodic minor", "", new int[] { 0, 2, 3, 5, 7, 9, 11 }));
            values.Add(new TsParameterValue(this, 0, "Dorian", "Dorian", "", new int[] { 0, 2, 3, 5, 7, 9, 10 }));
            values.Add(new TsParameterValue(this, 0, "Phrygian", "Phrygian", "", new int[] { 0, 1, 3, 5, 7, 8, 10 }));
            values.Add(new TsParameterValue(this, 0, "Lydian", "Lydian", "", new int[] { 0, 2, 4, 6, 7, 9, 11 }));
            values.Add(new TsParameterValue(this, 0, "Mixolyd", "Mixolydian", "", new int[] { 0, 2, 4, 5, 7, 9, 10 }));
            values.Add(new TsParameterValue(this, 0, "Locrian", "Locrian", "", new int[] { 0, 1, 3, 5, 6, 8, 10 }));
            values.Add(new TsParameterValue(this, 0, "Maj pent", "Major pentatonic", "", new int[] { 0, 2, 4, 7, 9 }));
            values.Add(new TsParameterValue(this, 0, "Min pent", "Minor pentatonic", "", new int[] { 0, 3, 5, 7, 10 }));
            values.Add(new TsParameterValue(this, 0, "Blues", "Blues", "", new int[] { 0, 3, 5, 6, 7, 10 }));
            values.Add(new TsParameterValue(this, 0, "Whole", "Whole tone", "", new int[] { 0, 2, 4, 6, 8, 10 }));

            InitializeValues();
            InitializeIndexes();

            foreach (TsParameterValue v in Values)
            {
                // E.g. the major scale gets "The scale Major (Ionian)" then "is defined by the
                // intervals [0 2 4 5 7 9 11]".
                v.ToolTip = "The scale " + v.LongDisplayValue + "\r\nis defined by the intervals [" +
                    String.Join(" ", (int[])v.UserData[0]) + "]";
            }
            Default = values[0];
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.Scale; }
        }

        public override string Name
        {
            get { return "Scale"; }
        }

        public override string LongName
        {
            get { return "Scale"; }
        }

        public override string Label
        {
            get { return ""; }
        }

        public override string ToolTip
        {
            get { return "The scale defines which notes\r\nare enabled in the space,\r\nstarting at the selected key"; }
        }

        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
