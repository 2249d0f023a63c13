/*
 * Builds the fixed list of step durations, ordered from longest to shortest. Each value has a
 * three-item payload: the length as a double, a flag set only on the whole-bar entries, and a flag
 * set only on the triplet entries. After the list is built, the default is picked by position and
 * every value's empty tooltip is replaced with text built from its long display value. The base
 * initializers run last. Durations apply per step only, not globally.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// This is the parameter domain, the value set for a step duration.
    /// </summary>
    public class TsStepDurationParameterDomain : TsParameterDomain
    {
        public readonly TsParameterValue Default;
        
        public TsStepDurationParameterDomain(TsController controller)
            : base(controller)
        {
            // Create parameter value items for each available duration.
            // The available are the same as for arpeggios
            // see TsArpeggioDurationParameterDomain

            values = new List<TsParameterValue>();

            // The first four entries are whole bars with the first flag true. Their lengths 8, 4,
            // 2 and 1 sit on the same scale as the fractions below, where 1 bar is 1.0.
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "8b", "8 bars",
                    "",
                    new object[] { 8.0, true, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "4b", "4 bars",
                    "",
                    new object[] { 4.0, true, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "2b", "2 bars",
                    "",
                    new object[] { 2.0, true, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1b", "1 bar",
                    "",
                    new object[] { 1.0, true, false }
                )
            );
            // Plain fractions store their numeric value with both flags false, so "1/2" is 0.5 and
            // "1/8" further down is 0.125.
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/2", "1/2",
                    "",
                    new object[] { 0.5, false, false }
                )
            );
            // A triplet length is two thirds of its plain note: 1/2 × 2/3 = 1/3, about 0.333.
            // Likewise 1/4T is 1/6, 1/8T is 1/12 and 1/16T is 1/24, all with the triplet flag
            // true.
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/2T", "1/2T",
                    "",
                    new object[] { 1.0 / 3.0, false, true }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/4", "1/4",
                    "",
                    new object[] { 0.25, false, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/4T", "1/4T",
                    "",
                    new object[] { 1.0 / 6.0, false, true }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/8", "1/8",
                    "",
                    new object[] { 1.0 / 8.0, false, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/8T", "1/8T",
                    "",
                    new object[] { 1.0 / 12.0, false, true }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/16", "1/16",
                    "",
                    new object[] { 1.0 / 16.0, false, false }
                )
            );
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/16T", "1/16T",
                    "",
                    new object[] { 1.0 / 24.0, false, true }
                )
            );
            // The list ends at 1/32, which has no triplet entry, giving thirteen values in total.
            // Index 3, used as the default below, is the 1 bar entry with payload {1.0, true,
            // false}.
            values.Add(
                new TsParameterValue(
                    this,
                    0,
                    "1/32", "1/32",
                    "",
                    new object[] { 1.0 / 32.0, false, false }
                )
            );
            // must match value of expression in TsStepSequencerPage NewStep method
            this.Default = values[3];


            // Every value above was built with an empty tooltip. This loop replaces each one with
            // text ending in that value's long display value, so the wording does not have to be
            // repeated per entry.
            foreach (TsParameterValue v in values)
            {
                // The following may be overkill
                v.ToolTip = "Set step duration to " + v.LongDisplayValue;
            }

            // The base initializers run only after the tooltips are final.
            this.InitializeValues();
            this.InitializeIndexes();
        }

        public override ParameterTypes Type { get { return ParameterTypes.StepDuration; } }
        public override string Name { get { return "St Dur"; } }
        public override string LongName { get { return "Step Duration"; } }
        public override string Label { get { return ""; } }
        public override string ToolTip { get { return "The duration of the step"; } }

        public override bool CanBeGlobal
        {
            get
            {
                return false;
            }
        }
   }
}
