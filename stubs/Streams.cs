// Stand-in for the card maker's library and its hardware (see README): sample clocks, the
// channel lists they feed and signals kept with their history.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Goldammer
{
    /// <summary>The sample clock of one subsystem and the read positions of the channels on it.</summary>
    internal class SampleClock
    {
        internal const long PipeSize = 65536;
        private static readonly Stopwatch Watch = Stopwatch.StartNew();
        private readonly Dictionary<object, long> positions = new Dictionary<object, long>();
        private double stopTime;
        private bool running, started;

        internal static double Now => Watch.Elapsed.TotalSeconds;
        internal double Rate = 1000;
        internal double StartTime { get; private set; }
        internal double Elapsed => started ? (running ? Now : stopTime) - StartTime : 0;
        internal long Produced => (long)(Elapsed * Rate);
        internal double PipeLevel => 100.0 * Unread() / PipeSize;

        internal void Start()
        {
            StartTime = Now;
            running = started = true;
            positions.Clear();
        }

        internal void Stop()
        {
            if (running)
            {
                stopTime = Now;
            }
            running = false;
        }

        /// <summary>Values not read yet by one channel, or by any channel on this clock; the pipe drops older ones.</summary>
        internal long Unread(object reader = null)
        {
            long produced = Produced;
            return produced - Position(reader, produced);
        }

        private long Position(object reader, long produced)
        {
            long read = reader == null ? positions.Values.DefaultIfEmpty().Max() : positions.GetValueOrDefault(reader);
            return Math.Max(read, produced - PipeSize);
        }

        /// <summary>Reads up to count samples at the channel's own position, null when none is unread; sampleAt takes seconds since the start.</summary>
        internal T[] Read<T>(object reader, uint count, Func<double, T> sampleAt)
        {
            long produced = Produced, position = Position(reader, produced);
            long n = Math.Min(count, produced - position);
            if (n <= 0)
            {
                return null;
            }
            positions[reader] = position + n;
            T[] values = new T[n];
            for (long i = 0; i < n; i++)
            {
                values[i] = sampleAt((position + i) / Rate);
            }
            return values;
        }
    }

    /// <summary>A signal with its history: the value set last at or before a given time.</summary>
    internal class Timeline
    {
        private readonly List<(double Time, long Value)> changes = new List<(double, long)>();

        internal long Current => At(double.MaxValue);

        internal void Set(long value) => Set(SampleClock.Now, value);

        internal void Set(double time, long value) => changes.Add((time, value));

        internal long At(double time)
        {
            int i = changes.FindLastIndex(c => c.Time <= time);
            return i < 0 ? 0 : changes[i].Value;
        }
    }

    /// <summary>The hardware channels of one subsystem, its list of measurement channels and its clock.</summary>
    public abstract class MAIChannelList<TChannel, TMeasurement> where TMeasurement : class
    {
        internal readonly List<TChannel> Channels;
        internal readonly List<TMeasurement> Measurements = new List<TMeasurement>();
        internal readonly SampleClock Clock = new SampleClock();

        internal MAIChannelList(IEnumerable<TChannel> channels) => Channels = channels.ToList();

        public void DeleteMeasurementChannels() => Measurements.Clear();

        public void SetSampleRate(double sampleRate) => Clock.Rate = sampleRate;

        public double GetSampleRate() => Clock.Rate;

        public double GetStreamPipeLevel() => Clock.PipeLevel;
    }

    /// <summary>A channel list that is started on its own and whose entries are read one by one (AD and CT).</summary>
    public abstract class MAIMeasuredChannelList<TChannel, TMeasurement> : MAIChannelList<TChannel, TMeasurement> where TMeasurement : class
    {
        internal MAIMeasuredChannelList(IEnumerable<TChannel> channels) : base(channels) { }

        public TChannel this[int index] => Channels[index];

        public TMeasurement GetMeasurementChannel(uint index) => index < Measurements.Count ? Measurements[(int)index] : null;

        public List<TMeasurement> GetMeasurementChannels() => new List<TMeasurement>(Measurements);

        public void StartMeasurement() => Clock.Start();

        public void StopMeasurement() => Clock.Stop();
    }
}
