/*
 * Defines the Key parameter domain. It builds one value per key name, and each value carries the
 * semitone position of a natural letter and an accidental offset as user data. It then derives
 * each value's tooltip from the sum of those two numbers and sets C as the default. The
 * class-level properties identify the domain as Key and allow it to be global.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    public class TsKeyParameterDomain : TsParameterDomain 
    {
        /// <summary>
        /// Set once in the constructor to the first value built, the C entry.
        /// </summary>
        public readonly TsParameterValue Default;

        public TsKeyParameterDomain(TsController controller)
            :base(controller)
        {
            values = new List<TsParameterValue>();
            // UserData holds {semitone of the natural letter, accidental offset}. Sharps add 1 and
            // flats add -1, so enharmonic pairs such as C# {0,1} and Db {2,-1} both reach pitch
            // class 1.
            values.Add(new TsParameterValue(this, 0, "C", "C", "", new object[] { 0, 0 }));
            values.Add(new TsParameterValue(this, 0, "C#", "C#", "", new object[] { 0, 1 }));
            values.Add(new TsParameterValue(this, 0, "Db", "Db", "", new object[] { 2, -1 }));
            values.Add(new TsParameterValue(this, 0, "D", "D", "", new object[] { 2, 0 }));
            values.Add(new TsParameterValue(this, 0, "D#", "D#", "", new object[] { 2, 1 }));
            values.Add(new TsParameterValue(this, 0, "Eb", "Eb", "", new object[] { 4, -1 }));
            values.Add(new TsParameterValue(this, 0, "E", "E", "", new object[] { 4, 0 }));
            // Fb is listed with offset -1 from F, so its pitch class is 5 + -1 = 4, the same as E.
            values.Add(new TsParameterValue(this, 0, "Fb", "Fb", "", new object[] { 5, -1 }));

            values.Add(new TsParameterValue(this, 0, "F", "F", "", new object[] { 5, 0 }));
            values.Add(new TsParameterValue(this, 0, "F#", "F#", "", new object[] { 5, 1 }));
            values.Add(new TsParameterValue(this, 0, "Gb", "Gb", "", new object[] { 7, -1 }));
            values.Add(new TsParameterValue(this, 0, "G", "G", "", new object[] { 7, 0 }));
            values.Add(new TsParameterValue(this, 0, "G#", "G#", "", new object[] { 7, 1 }));
            values.Add(new TsParameterValue(this, 0, "Ab", "Ab", "", new object[] { 9, -1 }));
            values.Add(new TsParameterValue(this, 0, "A", "A", "", new object[] { 9, 0 }));
            values.Add(new TsParameterValue(this, 0, "A#", "A#", "", new object[] { 9, 1 }));
            values.Add(new TsParameterValue(this, 0, "Bb", "Bb", "", new object[] { 11, -1 }));
            values.Add(new TsParameterValue(this, 0, "B", "B", "", new object[] { 11, 0 }));

            InitializeValues();
            InitializeIndexes();

            foreach (TsParameterValue v in Values)
            {
                // The casts expect both UserData entries to be boxed ints, as built above. For Bb,
                // 11 + -1 gives pitch class 10.
                int pitchClass = (int)v.UserData[0] + (int)v.UserData[1];
                v.ToolTip = "The key of " + v.LongDisplayValue + " starts at pitch class " + ComputeCenterString(pitchClass);
            }
            // Index 0 of the list built above, which is the C entry with pitch class 0.
            Default = values[0];
        }

        /// <summary>
        /// this private method is adapted for displaying the tooltip of the selected Value of the Key dialog
        /// </summary>
        private string ComputeCenterString(int pitchClass)
        {
            // Wraps the number in brackets, so pitch class 10 becomes "[10]" in the tooltip.
            return "[" + pitchClass.ToString() + "]";
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.Key; }
        }

        public override string Name
        {
            get { return "Key"; }
        }

        public override string LongName
        {
            get { return "Key"; }
        }

        public override string Label
        {
            get { return ""; }
        }

        public override string ToolTip
        {
            get { return "Keys define the semitone offset\r\nat which the currently\r\nselected scale will start"; }
        }

        /// <summary>
        /// Returns true, marking this domain as one that can be global.
        /// </summary>
        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
