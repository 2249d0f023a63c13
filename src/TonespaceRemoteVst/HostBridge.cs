namespace TonespaceRemoteVst
{
	/// <summary>
	/// Implements IHost by forwarding calls to the native plugin object it wraps.
	/// </summary>
	internal class HostBridge : Pelretix.Ts.Core.IHost
	{
		unsafe eo* vstPlugin;

 
		public unsafe HostBridge (eo* p)
		{
			vstPlugin = p;
		}

		/// <summary>
		/// Passes all MIDI fields and the delay through unchanged to the native plugin.
		/// </summary>
		public unsafe virtual void SendMidiToHost(int  channel,  int command, int data1, int data2,  int blockAddress,  int deltaFrames, float delaySecs)
		{
			Module1.rj(vstPlugin,channel,command,data1,data2,blockAddress,deltaFrames,delaySecs);
		}

		/// <summary>
		/// Passes the parameter index and its new value through unchanged to the native plugin.
		/// </summary>
		public unsafe virtual void SetHostParameterValue(int index, float value)
		{
			Module1.SetHostParameterValue(vstPlugin,index,value);
		}

		/// <summary>
		/// Passes the parameter index, its new value and its display text through unchanged to the
		/// native plugin.
		/// </summary>
		public unsafe virtual void SetHostParameterValue(int index, float value, string displayValue)
		{
			Module1.SetHostParameterValue(vstPlugin,index,value,displayValue);
		}

		/// <summary>
		/// Asks the native plugin to have the host refresh its display.
		/// </summary>
		public unsafe virtual void UpdateHostDisplay()
		{
			Module1.UpdateHostDisplay(vstPlugin);
		}
	}

}
