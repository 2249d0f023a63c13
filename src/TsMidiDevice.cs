namespace Pelretix.Ts.Core
{
	/// <summary>
	/// The MIDI output the players play through: each note goes to the controller's host.
	/// </summary>
	public class TsMidiDevice
	{
		public const int NoteOnCommand = 0x90;
		public const int NoteOffCommand = 0x80;
		public const int ControlChangeCommand = 0xB0;

		TsController controller;

		public TsMidiDevice(TsController controller)
		{
			this.controller = controller;
		}

		public void NoteOn(int deltaFrames, int note, int velocity, int blockAddress, int channel, float delaySecs)
		{
			Send(channel, NoteOnCommand, note, velocity, blockAddress, deltaFrames, delaySecs);
		}

		public void NoteOff(int deltaFrames, int note, int blockAddress, int channel, float delaySecs)
		{
			Send(channel, NoteOffCommand, note, 0, blockAddress, deltaFrames, delaySecs);
		}

		/// <summary>
		/// Sends one message in MidiEvent's field order; nothing is sent before a host is set.
		/// </summary>
		public void Send(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, float delaySecs)
		{
			if (controller.Host != null)
				controller.Host.SendMidiToHost(channel, command, data1, data2, blockAddress, deltaFrames, delaySecs);
		}
	}
}
