// Stand-in for the card maker's library and its hardware (see README): the AD inputs, wired to
// the DA outputs while the loop test is on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Goldammer
{
    public class MAIChannelsAD : MAIMeasuredChannelList<MAIChannelAD, MAIMeasurementChannelAD>
    {
        private readonly Dictionary<uint, DFFilterResponse> filterResponses = new Dictionary<uint, DFFilterResponse>();

        internal MAIChannelsAD(IEnumerable<MAIChannelAD> channels) : base(channels) { }

        public IReadOnlyDictionary<uint, DFFilterResponse> DFFilterResponses => filterResponses;

        public uint MeasurementChannelsCount => (uint)Measurements.Count;

        public uint GetNumberOfValues() => (uint)Clock.Unread();

        public void SetDFFilterResponse(uint controllerIndex, DFFilterResponse response) => filterResponses[controllerIndex] = response;

        public void ResetIEPE()
        {
            foreach (MAIChannelAD channel in Channels)
            {
                channel.SetIEPEMode(IEPEMode.DC_SE_IEPE_off, false);
            }
        }
    }

    public class MAIChannelAD
    {
        private readonly MAIDevice device;
        private readonly int index;

        internal MAIChannelAD(MAIDevice device, int index) => (this.device, this.index) = (device, index);

        public bool AudioHighPassFilter { get; private set; }
        public IEPEMode IEPEMode { get; private set; }
        public bool IEPE20dBGain { get; private set; }

        public void SetAudioHighPassFilter(bool on) => AudioHighPassFilter = on;

        public void SetIEPEMode(IEPEMode mode, bool apply20dBGain) => (IEPEMode, IEPE20dBGain) = (mode, apply20dBGain);

        public void CreateMeasurementChannel(OversamplingMode oversampling, GainFactor gain, bool bipolar)
        {
            device.ADChannels.Measurements.Add(new MAIMeasurementChannelAD(this, oversampling, gain, bipolar, device.ADChannels.Clock));
        }

        public int ReadSingleValue(OversamplingMode oversampling, GainFactor gain, bool bipolar) => ToCode(VoltageAt(SampleClock.Now), gain, bipolar);

        public double ReadSingleVoltage(OversamplingMode oversampling, GainFactor gain, bool bipolar) => ToVolts(ReadSingleValue(oversampling, gain, bipolar), gain, bipolar);

        /// <summary>The input at a time: DA output (index mod DA count) with the loop test on, else 0 V.</summary>
        internal double VoltageAt(double time)
        {
            MAIChannelsDA da = device.DAChannels;
            return da.ADLoopBackMode ? da[index % device.Info.DAChannels].VoltageAt(time) : 0;
        }

        // One code of the 16-bit range: +-10 V bipolar or 0..10 V unipolar, divided by the gain.
        private static double Step(GainFactor gain, bool bipolar) => 10.0 / (1 << (int)gain) / (bipolar ? 32768 : 65536);

        internal static int ToCode(double volts, GainFactor gain, bool bipolar)
        {
            return (int)Math.Clamp(Math.Round(volts / Step(gain, bipolar)), bipolar ? -32768 : 0, bipolar ? 32767 : 65535);
        }

        internal static double ToVolts(long code, GainFactor gain, bool bipolar) => code * Step(gain, bipolar);
    }

    public class MAIMeasurementChannelAD
    {
        private const int FFTLength = 64;
        private readonly MAIChannelAD channel;
        private readonly GainFactor gain;
        private readonly bool bipolar;
        private readonly SampleClock clock;

        internal MAIMeasurementChannelAD(MAIChannelAD channel, OversamplingMode oversampling, GainFactor gain, bool bipolar, SampleClock clock)
        {
            (this.channel, Oversampling, this.gain, this.bipolar, this.clock) = (channel, oversampling, gain, bipolar, clock);
        }

        public OversamplingMode Oversampling { get; }

        public double[] ReadData(uint count) => clock.Read(this, count, CodeAt)?.Select(Volts).ToArray();

        public void ReadData(ref int[] raw, ref double[] scaled, ref uint count, bool unused)
        {
            int[] codes = clock.Read(this, count, CodeAt) ?? new int[0];
            count = (uint)codes.Length;
            if (raw == null || raw.Length < codes.Length)
            {
                raw = new int[codes.Length];
            }
            codes.CopyTo(raw, 0);
            if (scaled != null)
            {
                if (scaled.Length < codes.Length)
                {
                    scaled = new double[codes.Length];
                }
                codes.Select(Volts).ToArray().CopyTo(scaled, 0);
            }
        }

        /// <summary>Magnitude spectrum of the last (up to) 64 samples the clock produced.</summary>
        public double[] ReadData_RealTime_FFT()
        {
            long produced = clock.Produced;
            int n = (int)Math.Min(FFTLength, produced);
            double[] samples = Enumerable.Range(0, n).Select(j => Volts(CodeAt((produced - n + j) / clock.Rate))).ToArray();
            double[] magnitudes = new double[n == 0 ? 0 : n / 2 + 1];
            for (int k = 0; k < magnitudes.Length; k++)
            {
                double re = 0, im = 0;
                for (int j = 0; j < n; j++)
                {
                    re += samples[j] * Math.Cos(2 * Math.PI * j * k / n);
                    im -= samples[j] * Math.Sin(2 * Math.PI * j * k / n);
                }
                magnitudes[k] = Math.Sqrt(re * re + im * im);
            }
            return magnitudes;
        }

        private int CodeAt(double secondsSinceStart) => MAIChannelAD.ToCode(channel.VoltageAt(clock.StartTime + secondsSinceStart), gain, bipolar);

        private double Volts(int code) => MAIChannelAD.ToVolts(code, gain, bipolar);
    }
}
