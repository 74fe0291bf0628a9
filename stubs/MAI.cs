// Stand-in for the card maker's library and its hardware (see README): the list of the two
// simulated cards and what each card is.
using System.Collections.Generic;
using System.Linq;

namespace Goldammer
{
    public static class MAI
    {
        private static List<MAIDevice> devices;

        public static void LoadDevices()
        {
            devices ??= new List<MAIDevice>
            {
                new MAIDevice(new DeviceInfo("SIM-0001", "Simulated PCI card", 16, 4, 4, 16, 500000, 100000, 0x0102, 0x0203),
                    false, false, 0x0005, 0x0001, "2.4.0.0"),
                new MAIDevice(new DeviceInfo("SIM-0002", "Simulated USB basic card", 8, 2, 2, 8, 100000, 50000, 0x0101, 0x0110),
                    true, true, 0x0000, 0x0002, "2.4.0.0"),
            };
        }

        public static int NumberOfDevices => devices.Count;

        public static string MAILibVersion => typeof(MAI).Assembly.GetName().Version.ToString();

        public static List<string> GetSerialNumbersOfAllInstalledDevices() => devices.Select(d => d.Info.SerialNumber).ToList();

        public static int GetIndexOfDevice(string serialNumber) => devices.FindIndex(d => d.Info.SerialNumber == serialNumber);

        public static MAIDevice GetDevice(int index) => devices[index];
    }

    public class DeviceInfo
    {
        internal DeviceInfo(string serialNumber, string cardName, int ad, int da, int ct, int ttl, int adRate, int rate,
            int measureProcessorVersion, int controllerVersion)
        {
            SerialNumber = serialNumber;
            CardName = cardName;
            (ADChannels, DAChannels, CTChannels, TTLChannels) = (ad, da, ct, ttl);
            (ADSampleWidth, DASampleWidth, CTSampleWidth, TTLSampleWidth) = (16, 16, 32, ttl);
            (ADSampleRate, DASampleRate, CTSampleRate, TTLSampleRate) = (adRate, rate, rate, rate);
            (MeasureProcessorVersion, ControllerVersion) = (measureProcessorVersion, controllerVersion);
        }

        public string SerialNumber { get; }
        public string CardName { get; }
        public int ADSampleWidth { get; }
        public int ADSampleRate { get; }
        public int ADChannels { get; }
        public int DASampleWidth { get; }
        public int DASampleRate { get; }
        public int DAChannels { get; }
        public int CTSampleWidth { get; }
        public int CTSampleRate { get; }
        public int CTChannels { get; }
        public int TTLSampleWidth { get; }
        public int TTLSampleRate { get; }
        public int TTLChannels { get; }
        public int MeasureProcessorVersion { get; }
        public int ControllerVersion { get; }
    }
}
