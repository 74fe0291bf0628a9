// Stand-in for the card maker's library and its hardware (see README): the DA outputs, each with
// a FIFO that is played at the DA sample rate.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Goldammer
{
    public class MAIChannelsDA
    {
        private readonly List<MAIChannelDA> channels;
        internal readonly List<MAIChannelDA> Outputs = new List<MAIChannelDA>();
        internal double Rate = 1000;
        internal bool Running;

        internal MAIChannelsDA(IEnumerable<MAIChannelDA> channels) => this.channels = channels.ToList();

        public MAIChannelDA this[int index] => channels[index];

        public bool ADLoopBackMode { get; private set; }
        public bool MonauralAudio { get; private set; }

        public void SetADLoopBackMode(bool on) => ADLoopBackMode = on;

        public void SetMonauralAudio(bool on) => MonauralAudio = on;

        public MAIChannelDA GetOutputChannel(uint index) => index < Outputs.Count ? Outputs[(int)index] : null;

        public void DeleteMeasurementChannels() => Outputs.Clear();

        public void SetSampleRate(double sampleRate) => Rate = sampleRate;

        public double GetSampleRate() => Rate;

        public void StartOutput()
        {
            channels.ForEach(c => c.Play());
            Running = true;
        }

        public void StopOutput()
        {
            channels.ForEach(c => c.Play());
            Running = false;
        }
    }

    /// <summary>A DA output; its output channel is the same output with its FIFO.</summary>
    public class MAIChannelDA
    {
        private const int FifoSize = 4096;
        private readonly MAIDevice device;
        private readonly Queue<int> fifo = new Queue<int>();
        private readonly Timeline output = new Timeline();
        private double nextPlay;

        internal MAIChannelDA(MAIDevice device) => this.device = device;

        public void CreateOutputChannel() => device.DAChannels.Outputs.Add(this);

        public void WriteChannelVoltage(double volts) => WriteChannelRaw(ToCode(volts));

        public void WriteChannelRaw(int raw)
        {
            Play();
            output.Set(Math.Clamp(raw, -32768, 32767));
        }

        public uint GetFifoSpace()
        {
            Play();
            return (uint)(FifoSize - fifo.Count);
        }

        public uint WriteScaledData(double[] values, bool partBlock) => Queue(values.Select(ToCode), values.Length, partBlock);

        public uint WriteRawData(int[] values, bool partBlock) => Queue(values.Select(v => Math.Clamp(v, -32768, 32767)), values.Length, partBlock);

        internal double VoltageAt(double time)
        {
            Play();
            return MAIChannelAD.ToVolts(output.At(time), GainFactor.Disabled, true);
        }

        /// <summary>Moves the FIFO values that are due into the output, each at its own time.</summary>
        internal void Play()
        {
            MAIChannelsDA list = device.DAChannels;
            double now = SampleClock.Now;
            while (list.Running && fifo.Count > 0 && nextPlay <= now)
            {
                output.Set(nextPlay, fifo.Dequeue());
                nextPlay += 1 / list.Rate;
            }
            nextPlay = Math.Max(nextPlay, now);
        }

        // With PartBlock as many as fit, else all or none.
        private uint Queue(IEnumerable<int> codes, int count, bool partBlock)
        {
            int space = (int)GetFifoSpace();
            int n = partBlock ? Math.Min(count, space) : (count <= space ? count : 0);
            foreach (int code in codes.Take(n))
            {
                fifo.Enqueue(code);
            }
            return (uint)n;
        }

        private static int ToCode(double volts) => MAIChannelAD.ToCode(volts, GainFactor.Disabled, true);
    }
}
