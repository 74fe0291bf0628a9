/*
 * Registers where the card library lies, then drives COMObject once: it prints each installed
 * card's ID, serial and name, writes 2.5 V to DA 0 and reads AD 0 on the first card with the loop
 * test on, and runs a 100-sample measurement on AD 0.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using MAI_Simple;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            // The card library lies in cardlib/; it must be registered before any call into COMObject.
            DynamicAssemblyPath.DynamicAssemblyPath.Set("MAI", Path.Combine(AppContext.BaseDirectory, "cardlib", "MAI.dll"));
            Run();
        }

        /// <summary>
        /// Keeps Run out of Main, so the JIT resolves the types Run uses only when Run is first
        /// called, after Main has registered the library path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Run()
        {
            COMObject com = new COMObject();
            foreach (string serial in com.Device_GetInstalledDevicesSerialNumbers())
            {
                int cardID = com.Device_GetCardIDBySerial(serial);
                Console.WriteLine("Card " + cardID + ": " + serial + ", " + com.Device_GetCardName(cardID));
            }

            int card = com.Device_GetFirstDevice();
            com.Device_Audio_DAToggleLoopbackMode(card, true);
            com.DA_WriteChannelVoltage(card, 0, 2.5);
            Console.WriteLine("DA 0 written: 2.5 V, AD 0 read: "
                + com.AD_ReadSingleVoltage(card, 0, COMObject.OversamplingMode.Disabled, COMObject.GainFactor.Disabled, true) + " V");

            com.Device_ClearAllChannelLists(card);
            com.AD_AddChannelToList(card, 0, COMObject.OversamplingMode.Disabled, COMObject.GainFactor.Disabled, true);
            double[,] ad = null;
            int[,] ct = null;
            int[] ttl = null;
            // The result arrays start null and come back through ref; the print below reads ad as
            // [channel, sample].
            com.AD_PerformMeasurement(card, 100, ref ad, ref ct, ref ttl);
            Console.WriteLine("AD_PerformMeasurement, AD 0: " + ad.GetLength(1) + " values, first " + ad[0, 0] + " V, last " + ad[0, 99] + " V");
        }
    }
}
