// Stands in for the plug-in host: a small Windows Forms program that creates the plug-in through
// PluginFactory, gives it a HostBridge over a stand-in native object (see Module1.cs), embeds
// its editor in a form, feeds it the transport (120 bpm, 4/4, 44100 Hz) from a timer, and
// reads commands from standard input, one per line; "?" lists them. Everything the plug-in
// sends back to the host is printed by Module1, one line per call.
//
// Start (from the repository root, with an X display; stubs/bin on PATH catches the browser):
//   dotnet build stubs/VstHost/VstHost.csproj
//   PATH="$PWD/stubs/bin:$PATH" xvfb-run -a -s "-screen 0 1280x800x24" mono stubs/VstHost/bin/Debug/net48/VstHost.exe
//
// The end of standard input does not quit: the program keeps running until "quit" or until
// its window is closed.

using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pelretix.Ts.Core;

namespace TonespaceRemoteVst
{
    internal static class Program
    {
        [STAThread]
        static unsafe int Main(string[] args)
        {
            // Every line shows at once, also when standard output is a pipe. SetOut makes the
            // writer safe to use from several threads.
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });

            // Under Mono two threads run Windows Forms message loops here (the host's and the
            // editor's), and Mono's X input method support is not safe with that: once in a while
            // one thread crashed in XFilterEvent while the other was in XCreateIC. Without an
            // input method Mono reads keys directly. Must be set before Windows Forms starts.
            if (Environment.GetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE") == null)
            {
                Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
            }

            // The dashboards are laid out for the Windows dialog font; fonts.conf gives one of
            // the same size. Must be set before the first font is made.
            if (Environment.GetEnvironmentVariable("FONTCONFIG_FILE") == null)
            {
                Environment.SetEnvironmentVariable("FONTCONFIG_FILE",
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fonts.conf"));
            }

            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => Report("error (UI thread): ", e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Report("error (unhandled): ", e.ExceptionObject);

            IPlugin plugin = new PluginFactory().Create();

            // The stand-in native object. It is never freed: the plug-in may call the host from
            // its own threads until the process ends.
            eo* native = (eo*)Marshal.AllocHGlobal(sizeof(eo));
            native->Id = 1;
            plugin.SetHost(new HostBridge(native));

            using (HostForm form = new HostForm(plugin))
            {
                Application.Run(form);
            }

            // Disposing the editor ends its thread; left to the finalizer, its Dispose would
            // call into a thread that is gone.
            TsController controller = plugin as TsController;
            if (controller != null && controller.Editor != null)
            {
                controller.Editor.Dispose();
            }

            // The editor runs its own message loop on a foreground thread; end the process
            // even if the plug-in leaves that thread running.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Prints an exception that reached the top of a thread.</summary>
        static void Report(string what, object exception)
        {
            try
            {
                Console.WriteLine(what + exception);
            }
            catch (Exception)
            {
                // Standard output may already be closed while the process ends.
            }
        }
    }

    /// <summary>
    /// The host window: its client area holds the plug-in editor. It owns the transport and
    /// passes it to the plug-in from a timer.
    /// </summary>
    internal class HostForm : Form
    {
        public const double Tempo = 120.0;
        public const int Numerator = 4;
        public const int Denominator = 4;
        public const double SampleRate = 44100.0;

        readonly IPlugin plugin;
        readonly System.Windows.Forms.Timer transportTimer = new System.Windows.Forms.Timer();
        readonly Stopwatch clock = Stopwatch.StartNew();
        double lastTickSeconds;
        double transportSeconds;
        volatile bool playing;
        bool timeInfoErrorShown;
        CommandReader reader;

        public HostForm(IPlugin plugin)
        {
            this.plugin = plugin;

            Text = "Plug-in host stand-in";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(10, 10);

            int x = 0, y = 0, w = 0, h = 0;
            plugin.GetEditorWindowPos(ref x, ref y, ref w, ref h);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "editor rect {0} {1} {2} {3}", x, y, w, h));
            ClientSize = new Size(w > 0 ? w : 640, h > 0 ? h : 480);

            transportTimer.Interval = 10;
            transportTimer.Tick += (s, e) => SendTimeInfo();
        }

        /// <summary>Whether the host transport plays. Set from any thread.</summary>
        public bool Playing
        {
            get { return playing; }
            set { playing = value; }
        }

        /// <summary>The transport position in quarter notes.</summary>
        public double PpqPos
        {
            get { return transportSeconds * Tempo / 60.0; }
        }

        /// <summary>The transport position in samples.</summary>
        public long SamplePos
        {
            get { return (long)(transportSeconds * SampleRate); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lastTickSeconds = clock.Elapsed.TotalSeconds;
            SendTimeInfo();
            transportTimer.Start();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                plugin.OpenEditor(Handle);
                Console.WriteLine("editor opened");
            }
            catch (Exception x)
            {
                Console.WriteLine("error: OpenEditor: " + x);
            }

            // Commands are read only once the editor is in place.
            reader = new CommandReader(plugin, this);
            reader.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            transportTimer.Stop();
            try
            {
                plugin.CloseEditor();
                Console.WriteLine("editor closed");
            }
            catch (Exception x)
            {
                Console.WriteLine("error: CloseEditor: " + x);
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                transportTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Advances the transport by the real time passed since the last tick (only while
        /// playing) and passes it to the plug-in.
        /// </summary>
        void SendTimeInfo()
        {
            double now = clock.Elapsed.TotalSeconds;
            if (playing)
            {
                transportSeconds += now - lastTickSeconds;
            }
            lastTickSeconds = now;

            try
            {
                plugin.SetTimeInfo(SamplePos, Tempo, Numerator, Denominator, PpqPos, playing);
                // The host's idle call: the editor redraws, showing the new position.
                plugin.Ping();
            }
            catch (Exception x)
            {
                // Once only: this runs a hundred times a second.
                if (!timeInfoErrorShown)
                {
                    timeInfoErrorShown = true;
                    Console.WriteLine("error: SetTimeInfo: " + x);
                }
            }
        }
    }

    /// <summary>
    /// Reads commands from standard input on a background thread, one per line. Plug-in calls
    /// are made directly from this thread (the plug-in locks itself); opening and closing the
    /// editor is done on the form's thread.
    /// </summary>
    internal class CommandReader
    {
        const int MaxPrograms = 1024;

        const string Help =
            "commands:\n" +
            "  on <note> [velocity] [channel]   note on to the plug-in (velocity 100, channel 0)\n" +
            "  off <note> [channel]             note off to the plug-in\n" +
            "  set <index> <value>              set a parameter (0..1)\n" +
            "  get <index>                      value, display, name and label of a parameter\n" +
            "  program <index>                  select a program\n" +
            "  rename <name>                    rename the current program\n" +
            "  programs                         list the programs (* marks the current one)\n" +
            "  save <file>                      write the state chunk to a file\n" +
            "  load <file>                      read the state chunk from a file\n" +
            "  play | stop                      start or stop the host transport\n" +
            "  open | close                     open or close the editor\n" +
            "  quit                             close the editor and exit";

        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        readonly IPlugin plugin;
        readonly HostForm form;

        public CommandReader(IPlugin plugin, HostForm form)
        {
            this.plugin = plugin;
            this.form = form;
        }

        public void Start()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "stdin commands";
            thread.Start();
        }

        void Run()
        {
            while (true)
            {
                string line;
                try
                {
                    line = Console.In.ReadLine();
                }
                catch (Exception)
                {
                    line = null;
                }

                if (line == null)
                {
                    // No (more) input: keep running, just stop reading.
                    Console.WriteLine("end of input (the host keeps running)");
                    return;
                }

                if (line.IndexOf('\0') >= 0)
                {
                    // Not text: when the program is started with standard input closed, the
                    // runtime may reuse descriptor 0 for a file of its own (an assembly).
                    Console.WriteLine("standard input is not text (the host keeps running)");
                    return;
                }

                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                try
                {
                    if (!Execute(line))
                    {
                        return;
                    }
                }
                catch (Exception x)
                {
                    Console.WriteLine("error: " + line + ": " + x.GetType().Name + ": " + x.Message);
                }
            }
        }

        /// <summary>Runs one command; false after quit.</summary>
        bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string command = words[0].ToLowerInvariant();
            // The rest of the line, for names and file names that may hold spaces.
            string rest = line.Substring(words[0].Length).Trim();
            int number, velocity, channel;
            float parameterValue;

            switch (command)
            {
                case "on":
                    if (words.Length < 2 || words.Length > 4 || !Int(words, 1, 0, out number) || !Int(words, 2, 100, out velocity) || !Int(words, 3, 0, out channel))
                    {
                        return Usage("on <note> [velocity] [channel]");
                    }
                    plugin.SendMidiToPlugin(channel, 0x90, number, velocity, 0, 0, -1);
                    Console.WriteLine(string.Format(Invariant, "on {0} {1} ch={2}", number, velocity, channel));
                    return true;

                case "off":
                    if (words.Length < 2 || words.Length > 3 || !Int(words, 1, 0, out number) || !Int(words, 2, 0, out channel))
                    {
                        return Usage("off <note> [channel]");
                    }
                    plugin.SendMidiToPlugin(channel, 0x80, number, 0, 0, 0, -1);
                    Console.WriteLine(string.Format(Invariant, "off {0} ch={1}", number, channel));
                    return true;

                case "set":
                    if (words.Length != 3 || !Int(words, 1, 0, out number) || !float.TryParse(words[2], NumberStyles.Float, Invariant, out parameterValue))
                    {
                        return Usage("set <index> <value>");
                    }
                    plugin.SetParameterValue(number, parameterValue);
                    {
                        string display;
                        float value = plugin.GetParameterValue(number, out display);
                        Console.WriteLine(string.Format(Invariant, "set {0} -> {1} \"{2}\"", number, value, display));
                    }
                    return true;

                case "get":
                    if (words.Length != 2 || !Int(words, 1, 0, out number))
                    {
                        return Usage("get <index>");
                    }
                    {
                        string display;
                        float value = plugin.GetParameterValue(number, out display);
                        Console.WriteLine(string.Format(Invariant, "get {0}: value={1} display=\"{2}\" name=\"{3}\" label=\"{4}\"",
                            number, value, display, plugin.GetParameterName(number), plugin.GetParameterLabel(number)));
                    }
                    return true;

                case "program":
                    if (words.Length != 2 || !Int(words, 1, 0, out number))
                    {
                        return Usage("program <index>");
                    }
                    plugin.SetProgram(number);
                    Console.WriteLine(string.Format(Invariant, "program {0}", number));
                    return true;

                case "rename":
                    if (rest.Length == 0)
                    {
                        return Usage("rename <name>");
                    }
                    plugin.SetProgramName(rest);
                    Console.WriteLine("rename \"" + rest + "\"");
                    return true;

                case "programs":
                    {
                        int current = plugin.GetProgram();
                        int count = 0;
                        for (; count < MaxPrograms; count++)
                        {
                            string name = plugin.GetProgramNameIndexed(-1, count);
                            if (string.IsNullOrEmpty(name))
                            {
                                break;
                            }
                            Console.WriteLine(string.Format(Invariant, "{0}{1} {2}", count == current ? "*" : " ", count, name));
                        }
                        Console.WriteLine(string.Format(Invariant, "programs: {0}, current {1}{2}",
                            count, current, count == MaxPrograms ? " (listing stopped)" : ""));
                    }
                    return true;

                case "save":
                    if (rest.Length == 0)
                    {
                        return Usage("save <file>");
                    }
                    {
                        string chunk = plugin.GetChunk(false);
                        File.WriteAllText(rest, chunk ?? "", new UTF8Encoding(false));
                        Console.WriteLine(string.Format(Invariant, "save {0}: {1} chars", rest, chunk == null ? 0 : chunk.Length));
                    }
                    return true;

                case "load":
                    if (rest.Length == 0)
                    {
                        return Usage("load <file>");
                    }
                    {
                        string text = File.ReadAllText(rest);
                        bool accepted = plugin.SetChunk(text, false);
                        Console.WriteLine(string.Format(Invariant, "load {0}: {1}", rest, accepted));
                    }
                    return true;

                case "play":
                    form.Playing = true;
                    Console.WriteLine(string.Format(Invariant, "play at ppq {0:0.###}", form.PpqPos));
                    return true;

                case "stop":
                    form.Playing = false;
                    Console.WriteLine(string.Format(Invariant, "stop at ppq {0:0.###}", form.PpqPos));
                    return true;

                case "open":
                    OnForm(() => plugin.OpenEditor(form.Handle));
                    Console.WriteLine("editor opened");
                    return true;

                case "close":
                    OnForm(() => plugin.CloseEditor());
                    Console.WriteLine("editor closed");
                    return true;

                case "quit":
                    Console.WriteLine("quit");
                    // Closing the form closes the editor (OnFormClosing) and ends the program.
                    OnForm(() => form.Close());
                    return false;

                default:
                    Console.WriteLine(command == "?" ? Help : "unknown command: " + line + "\n" + Help);
                    return true;
            }
        }

        /// <summary>Runs an action on the form's thread and waits for it.</summary>
        void OnForm(Action action)
        {
            form.Invoke(action);
        }

        static bool Usage(string usage)
        {
            Console.WriteLine("usage: " + usage);
            return true;
        }

        /// <summary>Parses words[index] as an int, or gives the default when it is missing.</summary>
        static bool Int(string[] words, int index, int missing, out int value)
        {
            if (index >= words.Length)
            {
                value = missing;
                return true;
            }
            return int.TryParse(words[index], NumberStyles.Integer, Invariant, out value);
        }
    }
}
