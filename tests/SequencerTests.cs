/*
 * Covers how incoming MIDI and host time turn into chords. The last argument to SendMidiToPlugin
 * selects the input mode, and SetTimeInfo moves the transport and steps through the progression.
 * ManualMajor prepares a controller that turns a root into a major triad, and Lit checks whether
 * any player space shows a note's cell as playing. Where an earlier phase has already sent output,
 * host.Clear runs first so each assertion sees only that phase's output.
 */
using System.Linq;
using System.Windows.Forms;
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class SequencerTests
    {
        const int NoteOn = 0x90;
        const int NoteOff = 0x80;

        static TsController ManualMajor(out TestHost host)
        {
            TsController controller = TestHost.Create(out host);
            TestHost.Set(controller, ParameterTypes.ChordAssist, controller.Domains.ChordAssist.Manual);
            TestHost.Set(controller, ParameterTypes.Chord, TestHost.Value(controller.Domains.Chord, "Maj"));
            return controller;
        }

        /// <summary>
        /// A cell counts as lit when any player space of the same space reports it as playing.
        /// </summary>
        static bool Lit(TsSpace space, int note)
        {
            TsCell cell = space.GetCellForMidiNote(note);
            return space.PlayerSpaces.Any(ps => ps.IsPlaying(cell));
        }

        [Fact]
        public void InputModesPassTriggerAndHighlight()
        {
            TestHost host;
            TsController controller = ManualMajor(out host);
            using (TestHost.OpenEditor(controller))
            {
                TsSpaceView view = controller.Editor.Views[0];
                TsSpace space = view.Space;

                // Pass-through: lights and goes on unaltered.
                controller.SendMidiToPlugin(2, NoteOn, 60, 90, 0, 0, -1);
                Assert.Equal(new[] { 2, NoteOn, 60, 90 }, host.Midi.Single());
                Assert.True(Lit(space, 60));
                // A note on with velocity 0 clears the light, as a note off would, and still goes
                // through unaltered.
                controller.SendMidiToPlugin(2, NoteOn, 60, 0, 0, 0, -1);
                Assert.Equal(new[] { 2, NoteOn, 60, 0 }, host.Midi.Last());
                Assert.False(Lit(space, 60));

                // Trigger chord at note: the chord, not the input note itself.
                host.Clear();
                controller.SendMidiToPlugin(1, NoteOn, 62, 80, 0, 0, 1);
                // Root 62 plus 4 and 7 semitones gives 62, 66, 69, each sent on the input's
                // channel 1 at its velocity 80.
                Assert.Equal(new[] { 62, 66, 69 }, host.Notes(NoteOn));
                Assert.All(host.Midi, m => Assert.Equal(new[] { 1, NoteOn, m[2], 80 }, m));
                Assert.True(Lit(space, 66));
                // The note off for the root alone releases every note of the chord.
                controller.SendMidiToPlugin(1, NoteOff, 62, 0, 0, 0, 1);
                Assert.Equal(new[] { 62, 66, 69 }, host.Notes(NoteOff).OrderBy(n => n).ToArray());

                // Trigger chord at cursor: nothing without a cursor, then the chord at the cursor.
                host.Clear();
                controller.SendMidiToPlugin(0, NoteOn, 40, 70, 0, 0, 2);
                Assert.Empty(host.Midi);
                lock (controller)
                {
                    // Hovering the cell for note 50 sets the cursor. The input pitch 40 is then
                    // ignored and the triad is built on 50: 50, 54, 57.
                    controller.OnMouseMove(view, space.GetCellForMidiNote(50), MouseButtons.None, false);
                }
                controller.SendMidiToPlugin(0, NoteOn, 40, 70, 0, 0, 2);
                Assert.Equal(new[] { 50, 54, 57 }, host.Notes(NoteOn));

                // Highlight: lights, nothing reaches the host; other messages always go on.
                host.Clear();
                controller.SendMidiToPlugin(0, NoteOn, 48, 70, 0, 0, 3);
                Assert.Empty(host.Midi);
                Assert.True(Lit(space, 48));
                controller.SendMidiToPlugin(0, 0xB0, 7, 100, 0, 0, 3);
                Assert.Equal(new[] { 0, 0xB0, 7, 100 }, host.Midi.Single());
            }
        }

        [Fact]
        public void FitThreeSkipsTriadsOutsideTheScale()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            TestHost.Set(controller, ParameterTypes.Scale, TestHost.Value(controller.Domains.Scale, "Major"));
            // Without ManualMajor, the test expects chord assist to read SpaceFit3.
            Assert.Same(controller.Domains.ChordAssist.SpaceFit3, controller.Program.GetParameter(ParameterTypes.ChordAssist));

            // The first triad, 0 1 5, needs C#: the first that fits C major is Sus2, 0 2 7.
            controller.SendMidiToPlugin(0, NoteOn, 60, 100, 0, 0, 1);
            Assert.Equal(new[] { 60, 62, 67 }, host.Notes(NoteOn));

            // A root outside the scale plays alone.
            host.Clear();
            controller.SendMidiToPlugin(0, NoteOn, 61, 100, 0, 0, 1);
            Assert.Equal(new[] { 61 }, host.Notes(NoteOn));
        }

        [Fact]
        public void ArmedTransportPlaysEachStepActionInTurn()
        {
            TestHost host;
            TsController controller = ManualMajor(out host);
            TsParameterDomains d = controller.Domains;
            // Step 0 triggers its own note. Step 1 lasts half a bar and triggers a chord at
            // StepNote entry 62 - 12, which sounds on root 62.
            TestHost.Set(controller, ParameterTypes.StepEnterAction, d.StepEnterAction.TriggerNote);
            controller.Program.Progression.InsertStep(false, false);
            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[1]);
            TestHost.Set(controller, ParameterTypes.StepDuration, TestHost.Value(d.StepDuration, "1/2"));
            TestHost.Set(controller, ParameterTypes.StepEnterAction, d.StepEnterAction.TriggerChordAtNote);
            TestHost.Set(controller, ParameterTypes.StepNote, d.StepNote.Values[62 - 12]);
            // Armed waits for the host: the first time info with the last argument true is
            // expected to switch to Playing and enter step 0.
            controller.TransportMode = TransportModes.Armed;
            host.Clear();

            controller.SetTimeInfo(0, 120, 4, 4, 0, true);
            Assert.Equal(TransportModes.Playing, controller.TransportMode);
            // Step 0's note is never set in this test and is expected to sound as 60.
            Assert.Equal(new[] { 60 }, host.Notes(NoteOn));
            // Position 2 still lies inside step 0 (0 to 4), so nothing new is sent and the single
            // note on remains the only message.
            controller.SetTimeInfo(0, 120, 4, 4, 2, true);
            Assert.Single(host.Midi);

            host.Clear();
            // At 4 quarters step 1 begins. Step 0's note is released, the chord on 62 starts, and
            // the progression index moves to 1.
            controller.SetTimeInfo(0, 120, 4, 4, 4, true);
            Assert.Equal(new[] { 60 }, host.Notes(NoteOff));
            Assert.Equal(new[] { 62, 66, 69 }, host.Notes(NoteOn));
            Assert.Equal(1, controller.Program.Progression.StepIndex);

            // The loop comes round to the first step again.
            host.Clear();
            // The steps total 4 + 2 = 6 quarters, so position 6 is the start of step 0 again.
            controller.SetTimeInfo(0, 120, 4, 4, 6, true);
            Assert.Equal(new[] { 62, 66, 69 }, host.Notes(NoteOff).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { 60 }, host.Notes(NoteOn));

            host.Clear();
            // With the last argument false, the transport drops back to Armed and the sounding
            // note is released.
            controller.SetTimeInfo(0, 120, 4, 4, 7, false);
            Assert.Equal(TransportModes.Armed, controller.TransportMode);
            Assert.Equal(new[] { 60 }, host.Notes(NoteOff));
        }

        [Fact]
        public void StepIndexFromTheHostEntersTheStep()
        {
            TestHost host;
            TsController controller = ManualMajor(out host);
            TsParameterDomains d = controller.Domains;
            controller.Program.Progression.InsertStep(false, false);
            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[1]);
            TestHost.Set(controller, ParameterTypes.StepEnterAction, d.StepEnterAction.TriggerChordAtDegree);
            // Step 1 triggers a chord at a degree with the last, highest StepVelocity entry.
            TestHost.Set(controller, ParameterTypes.StepDegree, d.StepDegree.Values[4 * 12 + 4]);
            TestHost.Set(controller, ParameterTypes.StepVelocity, d.StepVelocity.Values.Last());
            // Step 0 is made current again, so the host call below is what enters step 1.
            TestHost.Set(controller, ParameterTypes.StepIndex, d.StepIndex.Values[0]);
            host.Clear();

            // Degree V of the chromatic scale lies 4 semitones above C: in octave 4, note 64.
            controller.SetParameterValue((int)ParameterTypes.StepIndex, d.StepIndex.Values[1].Value);
            Assert.Equal(1, controller.Program.Progression.StepIndex);
            Assert.Equal(new[] { 64, 68, 71 }, host.Notes(NoteOn));
            // Every note goes out at velocity 127, the value of the last StepVelocity entry.
            Assert.All(host.Midi, m => Assert.Equal(127, m[3]));
            // A StepIndex change that came from the host is not sent back to it.
            Assert.DoesNotContain(host.Parameters, p => p.Key == (int)ParameterTypes.StepIndex);
        }
    }
}
