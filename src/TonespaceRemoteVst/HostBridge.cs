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
		public unsafe virtual void SendMidiToHost(int  iEffectName,  int p1, int p2, int p3,  int p4,  int p5, float delaySecs)
		{
			Module1.rj(vstPlugin,iEffectName,p1,p2,p3,p4,p5,delaySecs);
		}

		/// <summary>
		/// Passes the parameter index and its new value through unchanged to the native plugin.
		/// </summary>
		public unsafe virtual void SetHostParameterValue(int p0, float value)
		{
			Module1.SetHostParameterValue(vstPlugin,p0,value);
		}

		/// <summary>
		/// Passes the parameter index, its new value and its display text through unchanged to the
		/// native plugin.
		/// </summary>
		public unsafe virtual void SetHostParameterValue(int p0, float value, string displayValue)
		{
			Module1.SetHostParameterValue(vstPlugin,p0,value,displayValue);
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
