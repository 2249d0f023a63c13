/*
 * Covers the program and progression model: which parameter values are stored in each step and
 * which are shared across steps, how a program round-trips through its XML, and how step durations
 * map to song positions. Values are set with TestHost.Set, which goes through the controller. They
 * are read back from the steps with GetLocalParameter or from the program with GetParameter.
 */
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class ParameterModelTests
    {
        [Fact]
        public void ProgramXmlRoundTripKeepsStepValuesAndGlobalFlags()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            TsParameterDomains d = controller.Domains;
            TsProgram program = controller.Program;
            // Clearing IsGlobal for Scale, Key and Chord lets each step keep its own value, so the
            // two steps set below can differ.
            d.Scale.IsGlobal = false;
            d.Key.IsGlobal = false;
            d.Chord.IsGlobal = false;
            program.MouseWheelParameterIndex = (int)ParameterTypes.Key;

            TestHost.Set(controller, ParameterTypes.Scale, TestHost.Value(d.Scale, "Major"));
            TestHost.Set(controller, ParameterTypes.Key, TestHost.Value(d.Key, "D"));
            TestHost.Set(controller, ParameterTypes.Chord, TestHost.Value(d.Chord, "Maj"));
            // InsertStep(false, false) adds a second step. Setting StepIndex to entry 1 then makes
            // the following sets land in that step.
            program.Progression.InsertStep(false, false);
            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[1]);
            TestHost.Set(controller, ParameterTypes.Scale, TestHost.Value(d.Scale, "Minor"));
            TestHost.Set(controller, ParameterTypes.Key, TestHost.Value(d.Key, "Eb"));
            TestHost.Set(controller, ParameterTypes.Chord, TestHost.Value(d.Chord, "Min7"));
            // The name holds an ampersand and angle brackets, so the round trip also checks that
            // they are escaped in the XML.
            program.Name = "Rock & Roll <1>";
            string xml = program.GetXml();

            // The XML is loaded into a different program, so everything asserted below must have
            // come from the XML itself.
            controller.SetProgram(1);
            // Elements that are not parameter entries are passed over.
            controller.Program.SetXml(xml.Replace("<prsg>", "<prsg><extra/>").Replace("<prs>", "<prs><extra/>"));

            TsProgression loaded = controller.Program.Progression;
            Assert.Equal("Rock & Roll <1>", controller.Program.Name);
            Assert.Equal(2, loaded.Steps.Count);
            Assert.Equal("Major", loaded.Steps[0].GetLocalParameter((int)ParameterTypes.Scale).DisplayValue);
            Assert.Equal("D", loaded.Steps[0].GetLocalParameter((int)ParameterTypes.Key).DisplayValue);
            Assert.Equal("Maj", loaded.Steps[0].GetLocalParameter((int)ParameterTypes.Chord).DisplayValue);
            Assert.Equal("Minor", loaded.Steps[1].GetLocalParameter((int)ParameterTypes.Scale).DisplayValue);
            Assert.Equal("Eb", loaded.Steps[1].GetLocalParameter((int)ParameterTypes.Key).DisplayValue);
            Assert.Equal("Min7", loaded.Steps[1].GetLocalParameter((int)ParameterTypes.Chord).DisplayValue);
            // The global flags live on the shared domains. After the load, Scale and Chord are
            // still non-global as set above, and Space is still global.
            Assert.False(d.Scale.IsGlobal);
            Assert.False(d.Chord.IsGlobal);
            Assert.True(d.Space.IsGlobal);
            // The mouse wheel parameter index travels with the program XML.
            Assert.Equal((int)ParameterTypes.Key, controller.Program.MouseWheelParameterIndex);
        }

        [Fact]
        public void NonGlobalValueLandsInCurrentStepAndGlobalValueInEveryStep()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            TsParameterDomains d = controller.Domains;
            TsProgression progression = controller.Program.Progression;
            progression.InsertStep(false, false);

            TestHost.Set(controller, ParameterTypes.StepDuration, TestHost.Value(d.StepDuration, "1/2"));
            TestHost.Set(controller, ParameterTypes.Scale, TestHost.Value(d.Scale, "Dorian"));

            // StepDuration is kept per step here: only step 0 gets 1/2, and step 1 still holds the
            // very same default instance.
            Assert.Equal("1/2", progression.Steps[0].GetLocalParameter((int)ParameterTypes.StepDuration).DisplayValue);
            Assert.Same(d.StepDuration.Default, progression.Steps[1].GetLocalParameter((int)ParameterTypes.StepDuration));
            // Scale is global, so step 0's local slot stays at the domain default. Step 1's Scale
            // property still reports Dorian, so it reads the shared value rather than its own
            // slot.
            Assert.Same(d.Scale.Default, progression.Steps[0].GetLocalParameter((int)ParameterTypes.Scale));
            Assert.Equal(TestHost.Value(d.Scale, "Dorian").Index, progression.Steps[1].Scale.Index);

            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[1]);
            // Once step 1 is current, the program reports the shared Dorian and step 1's untouched
            // StepDuration default.
            Assert.Equal("Dorian", controller.Program.GetParameter(ParameterTypes.Scale).DisplayValue);
            Assert.Same(d.StepDuration.Default, controller.Program.GetParameter(ParameterTypes.StepDuration));
        }

        [Fact]
        public void DuplicatedStepAndFindStepAtWithDifferentDurations()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            TsParameterDomains d = controller.Domains;
            TsProgression progression = controller.Program.Progression;
            TestHost.Set(controller, ParameterTypes.StepNote, d.StepNote.Values[50]);

            // InsertStep(true, false) duplicates the current step. The copy at Index 1 holds the
            // same StepNote value instance as step 0.
            progression.InsertStep(true, false);
            Assert.Equal(2, progression.Steps.Count);
            Assert.Same(d.StepNote.Values[50], progression.Steps[1].GetLocalParameter((int)ParameterTypes.StepNote));
            Assert.Equal(1, progression.Steps[1].Index);

            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[1]);
            TestHost.Set(controller, ParameterTypes.StepDuration, TestHost.Value(d.StepDuration, "1/2"));

            // One bar of 4/4 is 4 quarter notes: the steps last 4 and 2.
            double duration, position;
            // With 4 as the argument, the total is 4 + 2 = 6. Position 1 lies in step 0 (0 to 4),
            // and 5 lies in step 1 (4 to 6), giving duration 2 and offset 1. Position 7 wraps to 7
            // - 6 = 1, back in step 0.
            Assert.Equal(6, progression.PpqDuration(4));
            Assert.Same(progression.Steps[0], progression.FindStepAt(1, 4, out duration, out position));
            Assert.Same(progression.Steps[1], progression.FindStepAt(5, 4, out duration, out position));
            Assert.Equal(2, duration);
            Assert.Equal(1, position);
            Assert.Same(progression.Steps[0], progression.FindStepAt(7, 4, out duration, out position));
            Assert.Equal(1, position);
        }
    }
}
