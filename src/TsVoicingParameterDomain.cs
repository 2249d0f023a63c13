using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// The voicings a chord can be played in. Each value carries, as an int array in UserData[0],
    /// the octave by which each chord note is moved from root position, in the order of the chord's
    /// intervals; notes past the end of the array stay where they are.
    /// </summary>
    public class TsVoicingParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsVoicingParameterDomain(TsController controller)
            : base(controller)
        {
            values = new List<TsParameterValue>();
            values.Add(new TsParameterValue(this, 0, "Root", "Root position", "", new int[] { 0, 0, 0, 0 }));
            values.Add(new TsParameterValue(this, 0, "1st inv", "First inversion", "", new int[] { 1, 0, 0, 0 }));
            values.Add(new TsParameterValue(this, 0, "2nd inv", "Second inversion", "", new int[] { 1, 1, 0, 0 }));
            values.Add(new TsParameterValue(this, 0, "3rd inv", "Third inversion", "", new int[] { 1, 1, 1, 0 }));
            values.Add(new TsParameterValue(this, 0, "Open", "Open (second note up)", "", new int[] { 0, 1, 0, 0 }));
            values.Add(new TsParameterValue(this, 0, "Bass", "Root an octave down", "", new int[] { -1, 0, 0, 0 }));

            InitializeValues();
            InitializeIndexes();

            foreach (TsParameterValue v in Values)
            {
                v.ToolTip = "The voicing " + v.LongDisplayValue + "\r\nmoves the chord notes by the octaves [" +
                    String.Join(" ", (int[])v.UserData[0]) + "]";
            }
            Default = values[0];
        }

        public override ParameterTypes Type
        {
            get { return ParameterTypes.Voicing; }
        }

        public override string Name
        {
            get { return "Voicing"; }
        }

        public override string LongName
        {
            get { return "Voicing"; }
        }

        public override string Label
        {
            get { return ""; }
        }

        public override string ToolTip
        {
            get { return "The voicing places the notes of the chord\r\nin octaves around root position"; }
        }

        public override bool CanBeGlobal
        {
            get { return true; }
        }
    }
}
