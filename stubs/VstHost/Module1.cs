// Stands in for the plug-in host and the native part of the bridge: the native plug-in object
// (eo) and the native functions (Module1) that HostBridge forwards to. Each function prints the
// call on standard output, one line per call, instead of passing it to a host.

using System.Globalization;
using System.Runtime.InteropServices;

namespace TonespaceRemoteVst
{
    /// <summary>
    /// Stands in for the native plug-in object that HostBridge holds a pointer to. The host
    /// stand-in allocates one with Marshal.AllocHGlobal; nothing reads it but its address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct eo
    {
        public int Id;
    }

    /// <summary>
    /// Stands in for the native functions called by HostBridge. Each prints one line.
    /// </summary>
    internal static unsafe class Module1
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// MIDI from the plug-in to the host (HostBridge.SendMidiToHost), in MidiEvent's field
        /// order. Prints e.g. <c>midi ch=0 cmd=0x90 60 100</c>; the block address, delta frames and
        /// delay follow only when one of them is not zero.
        /// </summary>
        public static void rj(eo* p, int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, float delaySecs)
        {
            string line = string.Format(Invariant, "midi ch={0} cmd=0x{1:X2} {2} {3}", channel, command, data1, data2);
            if (blockAddress != 0 || deltaFrames != 0 || delaySecs != 0)
            {
                line += string.Format(Invariant, " block={0} frames={1} delay={2}", blockAddress, deltaFrames, delaySecs);
            }
            System.Console.WriteLine(line);
        }

        /// <summary>
        /// A parameter change pushed to the host (HostBridge.SetHostParameterValue(int, float)).
        /// Prints e.g. <c>param 4 0.25</c>.
        /// </summary>
        public static void SetHostParameterValue(eo* p, int index, float value)
        {
            System.Console.WriteLine(string.Format(Invariant, "param {0} {1}", index, value));
        }

        /// <summary>
        /// A parameter change with its display text pushed to the host
        /// (HostBridge.SetHostParameterValue(int, float, string)). Prints e.g.
        /// <c>param 4 0.25 Maj7</c>.
        /// </summary>
        public static void SetHostParameterValue(eo* p, int index, float value, string displayValue)
        {
            System.Console.WriteLine(string.Format(Invariant, "param {0} {1} {2}", index, value, displayValue));
        }

        /// <summary>
        /// A request to refresh the host's display (HostBridge.UpdateHostDisplay). Prints
        /// <c>display</c>.
        /// </summary>
        public static void UpdateHostDisplay(eo* p)
        {
            System.Console.WriteLine("display");
        }
    }
}
