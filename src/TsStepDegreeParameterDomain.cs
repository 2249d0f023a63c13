/*
 * Builds the step sequencer's scale degree menu as a grid of octave rows and degree columns, with
 * one value per pair. Each value's payload is the octave number and the degree index. Octaves 0 to
 * 8 come first in rising order, followed by a row meaning any octave, which is encoded as octave
 * -1. The setting applies per step only, not globally.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Specifies which scale degree (with octave) the step sequencer
    /// should use to trigger notes or chords.
    /// </summary>
    public class TsStepDegreeParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;

        public TsStepDegreeParameterDomain(TsController controller)
            : base(controller)
        {
            string[] degrees = { "I", "II", "III", "IV", "V", "VI", "VII","VIII","IX","X","XI","XII" };

            // Create a menu for scale degrees, grading from lower to higher, with octave indication

            values = new List<TsParameterValue>();

            // Ten passes times twelve degrees gives 120 values. The pass i = 9 is the any-octave
            // row, so i = 9, j = 0 yields "any-I" with payload {-1, 0}.
            for (int i = 0; i <=9; i++) // octave
            {
                for (int j = 0; j < degrees.Length; j++) // scale degree
                {

                    string octaveName = null;
                    int octave = 0;

                    if (i < 9)
                    {
                        octaveName = i.ToString();
                        octave = i;
                    }
                    else if (i == 9) // any
                    {
                        octaveName = "any";
                        octave = -1;
                    }


                    string degree = degrees[j];

                    // The display text is the octave, then the degree; for example, i = 3, j = 4
                    // gives "3-V".
                    string value = String.Format("{0}-{1}", octaveName, degree);
                    
                    string tip = "";

                    if (octave >= 0)
                    {
                        tip = "select degree " + degree + " of octave " + octaveName + " for step action";
                    }
                    else if (octave == -1)
                    {
                        tip = "select degree " + degree + " of any octave for step action";
                    }
                    
                    TsParameterValue v = new TsParameterValue(
                        this,
                        0, // no effect
                        value,
                        value,
                        tip,
                        new Object[] { octave, j } // e.g. -1, 0 (any octave, degree I)
                        );
                    values.Add(v);
                }
            }


            // The first value, "0-I" with payload {0, 0}, becomes the default.
            this.Default = values[0];
            this.InitializeValues();
            this.InitializeIndexes();
        }

        public override ParameterTypes Type { get { return ParameterTypes.StepDegree; } }
        public override string Name { get { return "St Degr"; } }
        public override string LongName { get { return "Step Degree"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "The scale degree that should be triggered upon entering a step"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }
   }
}
