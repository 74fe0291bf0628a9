// Stand-in for the card maker's library and its hardware (see README): the TTL lines, each
// reading its own state.
using System.Collections.Generic;
using System.Linq;

namespace Goldammer
{
    public class MAIChannelsTTL : MAIChannelList<MAIChannelTTL, MAIMeasurementChannelTTL>
    {
        /// <summary>The state of all lines as one word, bit n for line n.</summary>
        internal readonly Timeline Lines = new Timeline();

        internal MAIChannelsTTL(IEnumerable<MAIChannelTTL> channels) : base(channels) { }

        public uint MeasurementChannelsCount => (uint)Measurements.Count;

        public uint GetNumberOfBursts() => (uint)Clock.Unread();

        public uint[] ReadData(uint count) => Measurements.FirstOrDefault()?.ReadData(count);

        public uint ReadPort(uint port) => (uint)PortLines(port).Sum(l => (int)l.ReadBit() << (l.Index % 8));

        public void WritePort(uint port, uint state)
        {
            foreach (MAIChannelTTL line in PortLines(port))
            {
                line.WriteBit((IOBitState)((state >> (line.Index % 8)) & 1));
            }
        }

        private IEnumerable<MAIChannelTTL> PortLines(uint port) => Channels.Where(l => l.Index / 8 == port);
    }

    public class MAIChannelTTL
    {
        private readonly MAIDevice device;
        private IODirection direction = IODirection.Input;

        internal MAIChannelTTL(MAIDevice device, int index) => (this.device, Index) = (device, index);

        internal int Index { get; }

        public TTLDigitalType DigitalType { get; private set; }

        public IODirection GetChannelDirection() => direction;

        public void SetChannelDirection(IODirection direction) => this.direction = direction;

        public IOBitState ReadBit() => (IOBitState)((device.TTLChannels.Lines.Current >> Index) & 1);

        public void WriteBit(IOBitState state)
        {
            Timeline lines = device.TTLChannels.Lines;
            if (direction == IODirection.Output)
            {
                lines.Set(lines.Current & ~(1L << Index) | ((long)state << Index));
            }
        }

        public void CreateMeasurementChannel(MeasurementChannelSyncMode mode, TTLDigitalType digitalType)
        {
            MAIChannelsTTL list = device.TTLChannels;
            DigitalType = digitalType;
            SampleClock clock = mode == MeasurementChannelSyncMode.ADSynchronous ? device.ADChannels.Clock : list.Clock;
            list.Measurements.Add(new MAIMeasurementChannelTTL(list.Lines, clock));
        }
    }

    public class MAIMeasurementChannelTTL
    {
        private readonly Timeline lines;
        private readonly SampleClock clock;

        internal MAIMeasurementChannelTTL(Timeline lines, SampleClock clock) => (this.lines, this.clock) = (lines, clock);

        internal uint[] ReadData(uint count) => clock.Read(this, count, t => (uint)lines.At(clock.StartTime + t));
    }
}
