// Stand-in for the card maker's library and its hardware (see README): one simulated card.
using System;
using System.Linq;

namespace Goldammer
{
    public class MAIDevice
    {
        private readonly byte[] flash = new byte[256];
        private readonly uint hardwareExtensions, softwareExtensions;
        private readonly string driverVersion;

        internal MAIDevice(DeviceInfo info, bool usbBasic, bool highSpeedUSB, uint hardwareExtensions, uint softwareExtensions, string driverVersion)
        {
            Info = info;
            IsUSBBasicDevice = usbBasic;
            IsHighSpeedUSB = highSpeedUSB;
            this.hardwareExtensions = hardwareExtensions;
            this.softwareExtensions = softwareExtensions;
            this.driverVersion = driverVersion;
            ADChannels = new MAIChannelsAD(Enumerable.Range(0, info.ADChannels).Select(i => new MAIChannelAD(this, i)));
            DAChannels = new MAIChannelsDA(Enumerable.Range(0, info.DAChannels).Select(i => new MAIChannelDA(this)));
            CTChannels = new MAIChannelsCT(Enumerable.Range(0, info.CTChannels).Select(i => new MAIChannelCT(this, i)));
            TTLChannels = new MAIChannelsTTL(Enumerable.Range(0, info.TTLChannels).Select(i => new MAIChannelTTL(this, i)));
            PWMChannels = new MAIChannelsPWM(info.CTChannels);
            PrivateFlashDataClear();
        }

        public DeviceInfo Info { get; }
        public bool IsUSBBasicDevice { get; }
        public bool IsHighSpeedUSB { get; }
        public MAIChannelsAD ADChannels { get; }
        public MAIChannelsDA DAChannels { get; }
        public MAIChannelsCT CTChannels { get; }
        public MAIChannelsTTL TTLChannels { get; }
        public MAIChannelsPWM PWMChannels { get; }
        public MAISSIControl SSIControl { get; } = new MAISSIControl();

        // Settings that nothing reads back on a simulated card.
        public ExternTriggerMode TriggerExtern { get; private set; }
        public SignalEdge ExternEdge { get; private set; }
        public bool DifferentialMeasurement { get; private set; }
        public bool IsMeasureConfigured { get; private set; }
        public RunningMode RunningMode { get; private set; }
        public bool StreamingMode { get; private set; }

        public uint NumberOfCreatedADMeasurementChannels => ADChannels.MeasurementChannelsCount;
        public uint NumberOfCreatedDAOutputChannels => (uint)DAChannels.Outputs.Count;
        public uint NumberOfCreatedTTLMeasurementChannels => TTLChannels.MeasurementChannelsCount;

        public MAIChannelAD GetADChannel(uint index) => ADChannels[(int)index];

        public MAIChannelTTL GetTTLChannel(uint index) => TTLChannels.Channels[(int)index];

        public void ConfigCard(ExternTriggerMode triggerExtern, SignalEdge externEdge, bool differentialMeasurement)
        {
            (TriggerExtern, ExternEdge, DifferentialMeasurement) = (triggerExtern, externEdge, differentialMeasurement);
        }

        public void ConfigMeasure() => IsMeasureConfigured = true;

        public void SetRunningMode(RunningMode mode) => RunningMode = mode;

        public void SetStreamingMode(bool on) => StreamingMode = on;

        public void ClearAllChannelLists()
        {
            ADChannels.DeleteMeasurementChannels();
            CTChannels.DeleteMeasurementChannels();
            TTLChannels.DeleteMeasurementChannels();
            DAChannels.DeleteMeasurementChannels();
        }

        public void StartMeasure()
        {
            ADChannels.Clock.Start();
            CTChannels.Clock.Start();
            TTLChannels.Clock.Start();
        }

        public void StopMeasure()
        {
            ADChannels.Clock.Stop();
            CTChannels.Clock.Stop();
            TTLChannels.Clock.Stop();
        }

        public void PrivateFlashDataRead(ref byte[] content) => content = (byte[])flash.Clone();

        public void PrivateFlashDataWrite(byte[] content)
        {
            if (content.Length > flash.Length)
            {
                throw new ArgumentException("The private flash holds " + flash.Length + " bytes.", nameof(content));
            }
            content.CopyTo(flash, 0);
        }

        public void PrivateFlashDataClear() => Array.Fill(flash, (byte)0xFF);

        public string GetWDMDriverVersion() => driverVersion;

        public uint GetHardwareExtensions() => hardwareExtensions;

        public uint GetSoftwareExtensions() => softwareExtensions;
    }

    public class MAISSIControl
    {
        public bool Reset { get; private set; }
        public SignalEdge ResetEdge { get; private set; }
        public SSIMode Mode { get; private set; }
        public uint ClockFrequency { get; private set; }
        public SignalEdge Edge { get; private set; }
        public uint BitWidth { get; private set; }

        public void Configure(bool reset, SignalEdge resetEdge, SSIMode mode, uint clockFrequency, SignalEdge edge)
        {
            (Reset, ResetEdge, Mode, ClockFrequency, Edge) = (reset, resetEdge, mode, clockFrequency, edge);
        }

        public void SetBitWidth(uint bitWidth) => BitWidth = bitWidth;
    }
}
