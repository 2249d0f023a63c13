/*
 * Builds the chord choices a chord parameter can take; each entry pairs a short and long name with
 * an int array of semitone offsets from the root, stored as the entry's first UserData item. Once
 * the list is filled, the base class spreads the float Values evenly from 0 upward and numbers
 * each Index in list order, and then every entry gets a tooltip built from its offsets. The first
 * entry, holding only offset 0, becomes Default.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{ 
    public class TSChordParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;
        public TSChordParameterDomain(TsController controller)
            : base(controller)
        {
            // List order matters here: it decides each entry's Index and float Value, and it is
            // the order that GetSuccessor and GetPredecessor step through.
            this.values = new List<TsParameterValue>();
            // An int array is not an object[], so the params parameter wraps it as the single
            // element of UserData. The tooltip loop below reads it back as UserData[0]. The 0.0f
            // passed here is overwritten by InitializeValues.
            this.values.Add(new TsParameterValue(this, 0.0f, "None", "None", "", new int[] { 0 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj2", "Major 2nd", "", new int[] { 0,2 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min3", "Minor 3rd", "", new int[] { 0,3 }) );
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj3", "Major 3rd", "", new int[] { 0,4 }) );
            this.values.Add(new TsParameterValue(this, 0.0f, "P4", "Perfect 4th", "", new int[] { 0,5 }) );
            this.values.Add(new TsParameterValue(this, 0.0f, "P5", "Perfect 5th", "", new int[] { 0,7 }) );
            this.values.Add(new TsParameterValue(this, 0.0f, "0_1_5", "custom 0_1_5", "", new int[] { 0,1,5 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Sus2", "Sus 2nd", "", new int[] { 0,2,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "dim", "Diminished", "", new int[] { 0,3,6 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min", "Minor", "", new int[] { 0,3,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "-5", "Flat 5th", "", new int[] { 0,4,6 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj", "Major", "", new int[] { 0,4,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Aug", "Augmented", "", new int[] { 0,4,8 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Sus4", "Sus 4th", "", new int[] { 0,5,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min add9", "Minor add 9th", "", new int[] { 0,2,3,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "add9", "add 9th", "", new int[] { 0,2,4,7 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "dim", "Diminished", "", new int[] { 0,3,6 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "dim7", "Diminished 7th", "", new int[] { 0,3,6,9 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min7b5", "Minor 7th flat 5th", "", new int[] { 0,3,6,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min6", "Minor 6th", "", new int[] { 0,3,7,9 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min7", "Minor 7th", "", new int[] { 0,3,7,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "MinMaj7", "Minor Major 7th", "", new int[] { 0,3,7,11 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Min7#5", "Minor 7th sharp 5th", "", new int[] { 0,3,8,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "7b5", "7th flat 5th", "", new int[] { 0,4,6,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "6", "6th", "", new int[] { 0,4,7,9 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "7", "Dominant 7th", "", new int[] { 0,4,7,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj7", "Major 7th", "", new int[] { 0,4,7,11 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "7#5", "7th sharp 5th", "", new int[] { 0,4,8,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj7add5", "Major 7th add 5th", "", new int[] { 0,4,8,11 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "7add6", "7th add 6th", "", new int[] { 0,4,9,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "6sus4", "6th sus 4th", "", new int[] { 0,5,7,9 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "7sus4", "7th sus 4th", "", new int[] { 0,5,7,10 }));
            this.values.Add(new TsParameterValue(this, 0.0f, "Maj7sus4", "Major 7th sus 4th", "", new int[] { 0,5,7,11 }));
            // Gives entry i the Value i divided by the entry count, so with 33 entries the fourth
            // gets 3/33, about 0.091. FromFloat later maps a float back to the last entry whose
            // Value is not above it.
            InitializeValues();
            // Index must be set before stepping with GetSuccessor or GetPredecessor, because both
            // start from current.Index.
            InitializeIndexes();
            foreach (TsParameterValue p in Values)
            {
                // Relies on every entry above having been given an int array as its first user
                // data item.
                int[] data = (int[])p.UserData[0];
                string intervals = FormatIntervals(data);
                // For the Major entry this yields its long name, a line break, and then [0 4 7].
                p.ToolTip = "The chord " + p.LongDisplayValue + "\r\nis defined by the intervals " + intervals;
            }
            this.Default = this.values[0];
        }

        /// <summary>
        /// Joins the offsets with single spaces inside brackets, so {0,3,6,9} gives "[0 3 6 9]" and
        /// an empty array gives "[]".
        /// </summary>
        string FormatIntervals(int[] data)
        {
            string s = "[";
            bool first = true;
            foreach (int interval in data)
            {
                if (!first) s = s + " ";
                s = s + interval.ToString();
                first = false;
            }
            s = s + "]";
            return s;
        }
        public override ParameterTypes Type
        {
            get { return ParameterTypes.Chord; }
        }
        public override string Name
        {
            get { return "Chord"; }
        }
        public override string LongName
        {
            get { return "Chord"; }
        }
        public override string Label
        {
            get { return ""; }
        }
        public override string ToolTip
        {
            get { return "The chord is defined by the interval distances"+
                " between notes in the chord in root position.\r\n"+
                "The first note of the chord -aka the root- is always at 0 if the chord is in root position."; }
        }
        /// <summary>
        /// Lets the base class IsGlobal getter and setter consult the controller's program instead
        /// of always reporting false.
        /// </summary>
        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
