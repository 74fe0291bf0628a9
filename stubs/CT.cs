// Stand-in for the card maker's library and its hardware (see README): the counters, each
// counting the output of the PWM channel of the same number.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Goldammer
{
    public class MAIChannelsCT : MAIMeasuredChannelList<MAIChannelCT, MAIMeasurementChannelCT>
    {
        internal MAIChannelsCT(IEnumerable<MAIChannelCT> channels) : base(channels) { }

        public MAIChannelCT GetChannel(uint index) => Channels[(int)index];

        public uint GetActiveChannelListSize() => (uint)Measurements.Count;

        public uint GetNumberOfBursts() => (uint)Clock.Unread();
    }

    public class MAIChannelCT
    {
        private readonly MAIDevice device;
        private readonly int index;
        private uint preset;
        private ImpulseDirection direction;
        private FrequencyCTResolution frequencyResolution;
        private InterpolationMode interpolation;
        private SignalEdge edge;
        private CounterResolution resolution;

        internal MAIChannelCT(MAIDevice device, int index) => (this.device, this.index) = (device, index);

        public CounterMode Mode { get; private set; } = CounterMode.UNDEFINED;

        public void SetResolution(CounterResolution resolution) => this.resolution = resolution;

        public void CreateImpulseCounter(uint presetValue, ImpulseDirection direction, SignalEdge edge, bool syncToAD)
        {
            (preset, this.direction) = (presetValue, direction);
            Create(CounterMode.IMPULSECOUNTER, edge, syncToAD);
        }

        public void CreateFrequencyCounter(SignalEdge edge, FrequencyCTResolution resolution, bool syncToAD)
        {
            frequencyResolution = resolution;
            Create(CounterMode.FREQUENCYCOUNTER, edge, syncToAD);
        }

        public void CreatePeriodCounter(SignalEdge edge, CounterResolution resolution, bool syncToAD)
        {
            this.resolution = resolution;
            Create(CounterMode.PERIODCOUNTER, edge, syncToAD);
        }

        public void CreatePulswidthCounter(SignalEdge edge, CounterResolution resolution, bool syncToAD)
        {
            this.resolution = resolution;
            Create(CounterMode.PULSEWIDTHCOUNTER, edge, syncToAD);
        }

        public void CreateIncrementalCounter(SignalEdge edge, bool softwareReset, HWResetMode resetMode, IncCtrHWResetEdge resetEdge,
            InterpolationMode interpolation, bool syncToAD)
        {
            this.interpolation = interpolation;
            Create(CounterMode.INCREMENTALCOUNTER, edge, syncToAD);
        }

        private void Create(CounterMode mode, SignalEdge edge, bool syncToAD)
        {
            (Mode, this.edge) = (mode, edge);
            SampleClock clock = syncToAD ? device.ADChannels.Clock : device.CTChannels.Clock;
            device.CTChannels.Measurements.Add(new MAIMeasurementChannelCT(this, (uint)index, syncToAD, clock));
        }

        /// <summary>The reading t seconds after the clock started, from the PWM output wired to this counter.</summary>
        internal uint ValueAt(double t)
        {
            MAIChannelPWM pwm = device.PWMChannels[index];
            double f = device.PWMChannels.Running ? pwm.Frequency : 0;
            double period = f == 0 ? 0 : (resolution == CounterResolution.LessOrEqual20ns ? 5e7 : 1e7) / f;
            long impulses = (long)(f * t);
            switch (Mode)
            {
                case CounterMode.IMPULSECOUNTER:
                    return unchecked((uint)(preset + (direction == ImpulseDirection.Up ? impulses : -impulses)));
                case CounterMode.INCREMENTALCOUNTER:
                    return (uint)(impulses << (int)interpolation);
                case CounterMode.FREQUENCYCOUNTER:
                    long step = (long)Math.Pow(10, (int)frequencyResolution);
                    return (uint)((long)f / step * step);
                case CounterMode.PERIODCOUNTER:
                    return (uint)period;
                case CounterMode.PULSEWIDTHCOUNTER:
                    return (uint)(period * (edge == SignalEdge.Rising ? pwm.Ratio : 100.0 - pwm.Ratio) / 100);
                default:
                    return 0;
            }
        }
    }

    public class MAIMeasurementChannelCT
    {
        private readonly MAIChannelCT channel;
        private readonly SampleClock clock;

        internal MAIMeasurementChannelCT(MAIChannelCT channel, uint hardwareChannelNumber, bool isADSync, SampleClock clock)
        {
            (this.channel, HardwareChannelNumber, IsADSync, this.clock) = (channel, hardwareChannelNumber, isADSync, clock);
        }

        public uint HardwareChannelNumber { get; }
        public bool IsADSync { get; }
        public uint NumberOfValues => (uint)clock.Unread(this);

        public uint[] ReadData(uint count) => clock.Read(this, count, channel.ValueAt);

        public uint ReadSingleValue() => channel.ValueAt(clock.Elapsed);
    }

    public class MAIChannelsPWM
    {
        private readonly List<MAIChannelPWM> channels;

        internal MAIChannelsPWM(int count) => channels = Enumerable.Range(0, count).Select(i => new MAIChannelPWM()).ToList();

        internal bool Running { get; private set; }

        public MAIChannelPWM this[int index] => channels[index];

        public void StartOutput() => Running = true;

        public void StopOutput() => Running = false;
    }

    public class MAIChannelPWM
    {
        internal uint Frequency { get; private set; }
        internal uint Ratio { get; private set; }

        public void PreparePWM(uint frequency, uint ratio) => (Frequency, Ratio) = (frequency, ratio);

        public void PrepareFM(uint frequency, uint ratio) => Frequency = frequency;

        public void SetNewPWMRatio(uint ratio) => Ratio = ratio;

        public void SetNewFMFrequency(uint frequency) => Frequency = frequency;
    }
}
