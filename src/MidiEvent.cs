/*
 * Holds one MIDI message as public fields: channel, command, two data values, a block address and
 * a delta in frames, with DeltaSecs set to zero because the constructor takes no time in seconds.
 */
namespace Pelretix.Ts.Core
{
    public class MidiEvent
    {
        public int Channel;
        public int Command;
        public int Data1;
        public int Data2;
        public int BlockAddress;
        public int DeltaFrames;
        public float DeltaSecs;

        public MidiEvent(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames)
        {
            Channel = channel;
            Command = command;
            Data1 = data1;
            Data2 = data2;
            BlockAddress = blockAddress;
            DeltaFrames = deltaFrames;
            DeltaSecs = 0;
        }
    }
}
