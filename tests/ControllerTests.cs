/*
 * Exercises the controller end to end through TestHost, which records the parameters, display
 * updates and MIDI messages the controller sends back. Each test builds a fresh controller with
 * TestHost.Create. It then drives the controller through the plugin interface, parameter setters,
 * program and chunk calls, time info or editor mouse events, and checks what the host recorded.
 * Where an earlier step has already sent output, host.Clear runs before the step under test so
 * only that step's output is checked.
 */
using System.Linq;
using System.Windows.Forms;
using Pelretix.Ts.Core;
using Xunit;

namespace Pelretix.Ts.Core.Tests
{
    public class ControllerTests
    {
        /// <summary>
        /// Status bytes used to pick entries out of host.Midi, where each entry holds channel,
        /// status, note and velocity in that order.
        /// </summary>
        const int NoteOn = 0x90;
        const int NoteOff = 0x80;

        [Fact]
        public void ParametersSetThroughThePluginReadBackAndComboChangesReachTheHost()
        {
            TestHost host;
            IPlugin plugin = TestHost.Create(out host);
            TsController controller = (TsController)plugin;
            int chord = (int)ParameterTypes.Chord;

            plugin.SetParameterValue(chord, TestHost.Value(controller.Domains.Chord, "Maj7").Value);
            string display;
            plugin.GetParameterValue(chord, out display);
            Assert.Equal("Maj7", display);
            Assert.Equal("Maj7", plugin.GetParameterDisplayValue(chord));
            Assert.Equal("Chord", plugin.GetParameterName(chord));
            Assert.Equal("", plugin.GetParameterLabel(chord));
            // A value set through the IPlugin interface must not be echoed back to the host. Only
            // the set made through TestHost.Set below is expected to show up in host.Parameters.
            Assert.Empty(host.Parameters);

            TsParameterValue minor = TestHost.Value(controller.Domains.Chord, "Min");
            TestHost.Set(controller, ParameterTypes.Chord, minor);
            Assert.Contains(host.Parameters, p => p.Key == chord && p.Value == minor.Value);
            Assert.Equal(minor.Value, plugin.GetParameterValue(chord));
        }

        [Fact]
        public void ProgramsKeepTheirOwnSettings()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            int scale = (int)ParameterTypes.Scale;

            controller.SetParameterValue(scale, TestHost.Value(controller.Domains.Scale, "Major").Value);
            controller.SetProgram(1);
            controller.SetParameterValue(scale, TestHost.Value(controller.Domains.Scale, "Minor").Value);
            controller.SetProgramName("Second");

            // Once the controller is back on program 0, the host is expected to have seen exactly
            // two display updates over the whole test.
            controller.SetProgram(0, true, true);
            Assert.Equal(0, controller.GetProgram());
            Assert.Equal("Major", controller.GetParameterDisplayValue(scale));
            Assert.Equal(2, host.DisplayUpdates);
            controller.SetProgram(1);
            Assert.Equal("Minor", controller.GetParameterDisplayValue(scale));
            Assert.Equal("Second", controller.GetProgramNameIndexed(0, 1));
            // An index equal to Programs.Count is one past the last program and must give null
            // rather than a name.
            Assert.Null(controller.GetProgramNameIndexed(0, controller.Programs.Count));
        }

        [Fact]
        public void BankAndPresetChunksRoundTripAndMalformedXmlChangesNothing()
        {
            TestHost host;
            TsController source = TestHost.Create(out host);
            int scale = (int)ParameterTypes.Scale;
            source.SetProgram(2);
            source.SetProgramName("Mine");
            source.SetParameterValue(scale, TestHost.Value(source.Domains.Scale, "Lydian").Value);

            TsController bank = TestHost.Create(out host);
            // GetChunk(false) carries the whole bank, so loading it also restores the current
            // program index 2, and the host sees one display update.
            Assert.True(bank.SetChunk(source.GetChunk(false), false));
            Assert.Equal(2, bank.GetProgram());
            Assert.Equal("Mine", bank.GetProgramName());
            Assert.Equal("Lydian", bank.GetParameterDisplayValue(scale));
            Assert.Equal(1, host.DisplayUpdates);

            TsController preset = TestHost.Create(out host);
            preset.SetProgram(5);
            // GetChunk(true) carries one program, which is loaded into the current program 5
            // without moving the program index.
            Assert.True(preset.SetChunk(source.GetChunk(true), true));
            Assert.Equal(5, preset.GetProgram());
            Assert.Equal("Mine", preset.GetProgramName());
            Assert.Equal("Lydian", preset.GetParameterDisplayValue(scale));

            string before = preset.GetChunk(false);
            // A truncated document and a lone pgm element both return false, and the bank chunk
            // taken before these calls must match the one taken after them.
            Assert.False(preset.SetChunk("<bnk><id>0</id><pgms><pgm><nm>Broken</nm><prs><pr>", false));
            Assert.False(preset.SetChunk("<pgm>", false));
            Assert.Equal(before, preset.GetChunk(false));
            // Raw value 0 selects the first scale entry, Chromatic.
            preset.SetParameterValue(scale, 0);
            Assert.Equal("Chromatic", preset.GetParameterDisplayValue(scale));
        }

        [Fact]
        public void TimeInfoGivesBarAndBeat()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);

            // In 3/4, 7.5 quarters are two full bars of 3 plus 1.5 quarters, so the zero-based
            // counters read bar 2, beat 1. The transport was never armed, so it is expected to
            // stay Stopped even with the last argument true.
            controller.SetTimeInfo(0, 96, 3, 4, 7.5, true);
            Assert.Equal(2, controller.Bar);
            Assert.Equal(1, controller.Beat);
            Assert.Equal(96, controller.Bpm);

            // In 6/8 a beat is an eighth: 4 quarters are 8 eighths, bar 1 beat 2.
            controller.SetTimeInfo(0, 120, 6, 8, 4, true);
            Assert.Equal(1, controller.Bar);
            Assert.Equal(2, controller.Beat);
            Assert.Equal(TransportModes.Stopped, controller.TransportMode);
        }

        [Fact]
        public void EditorOpensInHostWindowAndMouseAndWheelPlayChords()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            TestHost.Set(controller, ParameterTypes.ChordAssist, controller.Domains.ChordAssist.Manual);
            TestHost.Set(controller, ParameterTypes.Chord, TestHost.Value(controller.Domains.Chord, "Maj"));

            using (TestHost.OpenEditor(controller))
            {
                TsSpaceView matrix = controller.Editor.Views[0];
                TsSpaceView piano = controller.Editor.Views[1];
                Assert.NotNull(matrix.Space);
                Assert.NotNull(piano.Space);
                Assert.Equal((int)piano.Space.Width, piano.Width);
                Assert.Contains(matrix.Space.PlayerSpaces, ps => ps.Space == matrix.Space);

                // host.Clear drops the records left by the two TestHost.Set calls above, so the
                // assertions see only what the click sends.
                host.Clear();
                lock (controller)
                {
                    controller.OnMouseDown(matrix, matrix.Space.GetCellForMidiNote(60), MouseButtons.Left);
                }
                // Under Manual assist with Maj, root 60 plus 4 and 7 semitones gives 60, 64, 67,
                // each sent on channel 0 at velocity 100.
                Assert.Equal(new[] { 60, 64, 67 }, host.Notes(NoteOn));
                Assert.All(host.Midi, m => Assert.Equal(new[] { 0, NoteOn, m[2], 100 }, m));
                TsCell e = piano.Space.GetCellForMidiNote(64);
                // The piano view shows the same sounding chord: its cell for note 64 is lit as
                // well.
                Assert.Contains(piano.Space.PlayerSpaces, ps => ps.IsPlaying(e));

                controller.OnMouseUp(matrix, null, MouseButtons.Left);
                // Note offs may arrive in any order, so they are sorted before the comparison.
                Assert.Equal(new[] { 60, 64, 67 }, host.Notes(NoteOff).OrderBy(n => n).ToArray());
                Assert.DoesNotContain(piano.Space.PlayerSpaces, ps => ps.IsPlaying(e));

                // Each wheel step of 120 moves Chord one entry through its list. Maj goes up to
                // Aug, one step down returns to Maj, and the next step down reaches -5.
                controller.OnMouseWheel(matrix, 120);
                Assert.Equal("Aug", controller.GetParameterDisplayValue((int)ParameterTypes.Chord));
                controller.OnMouseWheel(matrix, -120);
                controller.OnMouseWheel(matrix, -120);
                Assert.Equal("-5", controller.GetParameterDisplayValue((int)ParameterTypes.Chord));
            }
        }

        [Fact]
        public void PanicMutesAndSendsAllNotesOffOnEveryChannel()
        {
            TestHost host;
            TsController controller = TestHost.Create(out host);
            // With ChordsOff, input note 60 on channel 3 sounds alone, so Panic has exactly one
            // sounding note to release.
            TestHost.Set(controller, ParameterTypes.ChordAssist, controller.Domains.ChordAssist.ChordsOff);
            controller.SendMidiToPlugin(3, NoteOn, 60, 90, 0, 0, 1);
            host.Clear();

            controller.Panic();
            // Panic first releases each sounding note with its own note off at velocity 0.
            Assert.Equal(new[] { 3, NoteOff, 60, 0 }, host.Midi[0]);
            // Control change 0xB0 with controller 123 is MIDI All Notes Off. Exactly one must go
            // out on each of channels 0 to 15, in ascending order.
            var allNotesOff = host.Midi.Where(m => m[1] == 0xB0 && m[2] == 123).Select(m => m[0]);
            Assert.Equal(Enumerable.Range(0, 16), allNotesOff);
        }
    }
}
