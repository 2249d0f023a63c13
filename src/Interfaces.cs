/*
 * Declares three contracts: IHost offers MIDI output, parameter value updates and a display
 * refresh; IPlugin offers editor window control, MIDI input, program and parameter access, XML
 * state chunks and transport timing; IParameterDomainFilter judges a single parameter value.
 * SetHost and GetHost link a plugin to its host.
 */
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
        void SendMidiToHost(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, float delaySecs);
        void SetHostParameterValue(int index, float value);
        /// <summary>
        /// Same as the two-argument form but also passes the text to show for the value.
        /// </summary>
        void SetHostParameterValue(int index, float value, string displayValue);
        void UpdateHostDisplay();
    }

    /// <summary>
    /// Interface to a plug-in control (Tonespace Remote)
    /// </summary>
    public interface IPlugin
    {
        void GetEditorWindowPos(ref int x, ref int y, ref int width, ref int height);
        void OpenEditor(IntPtr vstWin);
        void CloseEditor();
        void SetHost(IHost host);
        IHost GetHost();
        void SendMidiToPlugin(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, int mode);
        void SetProgram(int index);
        int GetProgram();
        void SetParameterValue(int index, float value);
        float GetParameterValue(int index);
        /// <summary>
        /// Returns the value and hands back its display text through the out parameter.
        /// </summary>
        float GetParameterValue(int index, out string displayValue);
        string GetParameterDisplayValue(int index);
        string GetParameterLabel(int index);
        string GetParameterName(int index);
        string GetProgramName();
        string GetProgramNameIndexed(int category, int index);
        void SetProgramName(string name);
        /// <summary>
        /// Plugin state travels as an XML string in both directions, with the same isPreset flag
        /// passed to both calls.
        /// </summary>
        bool SetChunk(string xml, bool isPreset);
        string GetChunk(bool isPreset);
        void SetTimeInfo(long samplePosition, double tempo, int numerator, int denominator, double ppqPosition, bool transportPlaying); 
        void Ping();
    }

    /// <summary>
    /// interface for single param validity filter
    /// </summary>
    public interface IParameterDomainFilter
    {
        /// <summary>
        /// One filter tests one TsParameterValue and answers true when it is allowed.
        /// </summary>
        bool IsValid(TsParameterValue v);
    }
}
