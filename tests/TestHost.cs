using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelretix.Ts.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelretix.Ts.Core.Tests
{
    /// <summary>
    /// Records what the plug-in sends to its host.
    /// </summary>
    public class TestHost : IHost
    {
        public readonly List<int[]> Midi = new List<int[]>();
        public readonly List<KeyValuePair<int, float>> Parameters = new List<KeyValuePair<int, float>>();
        public int DisplayUpdates;

        public void SendMidiToHost(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, float delaySecs)
        {
            Midi.Add(new int[] { channel, command, data1, data2 });
        }

        public void SetHostParameterValue(int index, float value)
        {
            Parameters.Add(new KeyValuePair<int, float>(index, value));
        }

        public void SetHostParameterValue(int index, float value, string displayValue)
        {
            SetHostParameterValue(index, value);
        }

        public void UpdateHostDisplay()
        {
            DisplayUpdates++;
        }

        /// <summary>
        /// The notes of the messages with that command, in the order sent.
        /// </summary>
        public int[] Notes(int command)
        {
            return Midi.Where(m => m[1] == command).Select(m => m[2]).ToArray();
        }

        public void Clear()
        {
            Midi.Clear();
            Parameters.Clear();
            DisplayUpdates = 0;
        }

        /// <summary>
        /// A plug-in made the way the host makes it, with this host set.
        /// </summary>
        public static TsController Create(out TestHost host)
        {
            TsController controller = (TsController)new PluginFactory().Create();
            host = new TestHost();
            controller.SetHost(host);
            return controller;
        }

        /// <summary>
        /// Opens the editor in a host window; dispose the result to close both.
        /// </summary>
        public static IDisposable OpenEditor(TsController controller)
        {
            int x = 0, y = 0, width = 0, height = 0;
            controller.GetEditorWindowPos(ref x, ref y, ref width, ref height);
            Form form = new Form();
            form.ClientSize = new System.Drawing.Size(width, height);
            controller.OpenEditor(form.Handle);
            return new EditorWindow(controller, form);
        }

        class EditorWindow : IDisposable
        {
            TsController controller;
            Form form;

            public EditorWindow(TsController controller, Form form)
            {
                this.controller = controller;
                this.form = form;
            }

            public void Dispose()
            {
                controller.CloseEditor();
                // Ends the editor's thread.
                controller.Editor.Dispose();
                form.Dispose();
            }
        }

        /// <summary>
        /// Sets a parameter as the editor's combos do.
        /// </summary>
        public static void Set(TsController controller, ParameterTypes type, TsParameterValue value)
        {
            controller.Program.SetParameter((int)type, value);
        }

        public static TsParameterValue Value(TsParameterDomain domain, string displayValue)
        {
            return domain.Values.First(v => v.DisplayValue == displayValue);
        }
    }
}
