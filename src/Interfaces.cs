using System;
using System.Windows.Forms;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Interface for a shell application to act as host for
    /// a plugin (Tonespace Remote)
    /// </summary>
    public interface IHost
    {
        /// <summary>
        /// Called by the plugin to send a MIDI event to the host, optionally delayed by delaySecs
        /// seconds.
        /// </summary>
        void SendMidiToHost(int iProgramName, int p1, int p2, int p3, int endMidiToHost, int p5, float delaySecs);
        /// <summary>
        /// Pushes a parameter change back to the host so its automation and display stay in step.
        /// </summary>
        void SetHostParameterValue(int p0, float value);
        void SetHostParameterValue(int p0, float value, string displayValue);
        void UpdateHostDisplay();
    }

    /// <summary>
    /// Interface to a plug-in control (Tonespace Remote)
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Fills in the editor window position and size through the ref arguments.
        /// </summary>
        void GetEditorWindowPos(ref int p0, ref int p1, ref int p2, ref int Window);
        void OpenEditor(IntPtr vstWin);
        void CloseEditor();
        void SetHost(IHost host);
        IHost GetHost();
        /// <summary>
        /// Delivers MIDI from the host to the plugin; mode selects how the plugin handles it.
        /// </summary>
        void SendMidiToPlugin(int iProgramName, int p1, int p2, int p3, int endMidiToHost, int p5, int mode);
        void SetProgram(int p0);
        int GetProgram();
        void SetParameterValue(int p0, float value);
        float GetParameterValue(int p0);
        float GetParameterValue(int p0, out string displayValue);
        string GetParameterDisplayValue(int p0);
        string GetParameterLabel(int p0);
        string GetParameterName(int p0);
        string GetProgramName();
        string GetProgramNameIndexed(int p0, int p1);
        void SetProgramName(string p0);
        /// <summary>
        /// Restores plugin state from the XML chunk produced by GetChunk; the return value reports
        /// whether it was accepted.
        /// </summary>
        bool SetChunk(string xml, bool p1);
        string GetChunk(bool p0);
        /// <summary>
        /// Passes the host transport position, time signature and play state to the plugin for
        /// tempo-synced behaviour.
        /// </summary>
        void SetTimeInfo(long endMidiToHost, double p1, int numerator, int denominator, double ppqPos, bool transportPlaying); 
        void Ping();
    }

    /// <summary>
    /// interface for single param validity filter
    /// </summary>
    public interface IParameterDomainFilter
    {
        /// <summary>
        /// Returns false when the value falls outside the domain allowed for its parameter.
        /// </summary>
        bool IsValid(TsParameterValue v);
    }
}
