using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections.Generic;

#pragma warning disable 1591

//Hier sind nur die Funktionen für den COM-Datenaustausch abgelegt.
//Die ausführlichen Erläuterungen befinden sich in den Quellcodes der Embedded MAI Lib! 

namespace MAI_Simple
{
    /// <summary>
    /// AutoDual exposes this class to COM with both late-bound and early-bound interfaces. The
    /// member order is part of that interface, so adding, removing or reordering public members
    /// changes the layout that early-bound clients use.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMObject
    {
        #region Properties

        #region COMProperties

        /// <summary>
        /// Enumeration für den Zähler-Modus.
        /// </summary>
        public enum CounterMode
        {
            /// <summary>
            /// -1 marks a channel with no mode set. The counter modes count up from 0 in
            /// declaration order.
            /// </summary>
            UNDEFINED = -1,
            IMPULSECOUNTER = 0,
            /// <summary>
            /// The values after IMPULSECOUNTER are implicit: 1, 2 and so on in order. Inserting a
            /// member shifts every later value.
            /// </summary>
            FREQUENCYCOUNTER,
            PERIODCOUNTER,
            PULSEWIDTHCOUNTER,
            INCREMENTALCOUNTER,
            UPDOWNCOUNTER,
            INCEEXTTIMESTAMP,
            INCEEXTFLOWRATE,
        }
        /// <summary>
        /// Enumeration für die Auflösung der Zähler.
        /// </summary>
        public enum CounterResolution
        {
            /// <summary>
            /// These values are passed to the library by number, so they must match the library's
            /// resolution values.
            /// </summary>
            Default100ns = 0,
            LessOrEqual20ns = 1,
        }
        /// <summary>
        /// Enumeration für den Filter-Typ.
        /// </summary>
        public enum DFFilterResponse
        {
            /// <summary>
            /// This enum is cast straight to the library enum, so the numbers must match.
            /// </summary>
            Classic = 0,
            LowGroupDelay = 1
        }
        /// <summary>
        /// Enumeration für den optionalen Externen Trigger.
        /// </summary>
        public enum ExternTriggerMode
        {
            /// <summary>
            /// The trigger modes are passed to ConfigCard, so their numbers must match the library.
            /// </summary>
            Disabled = 0,
            Start = 1,
            Clock = 2,
        }
        /// <summary>
        /// Enumeration für die Frequenz-Auflösung.
        /// </summary>
        public enum FrequencyCTResolution
        {
            /// <summary>
            /// Implicit values run 0 to 3, from 1 Hz up to 1000 Hz. The order matters because of
            /// the integer cast.
            /// </summary>
            _1Hz = 0,
            _10Hz,
            _100Hz,
            _1000Hz
        }
        /// <summary>
        /// Enumeration für den Verstärkungsfaktor.
        /// </summary>
        public enum GainFactor
        {
            /// <summary>
            /// Implicit values: Disabled 0, x2 1, x4 2, x8 3.
            /// </summary>
            Disabled = 0,
            x2,
            x4,
            x8
        }
        public enum HWResetMode
        {

            /// <summary>
            /// These are mapped by integer value to the library's hardware reset mode.
            /// </summary>
            Disabled = 0,
            Level = 1,
            LevelExtended = 2,
            Edge = 3,
        }

        /// <summary>
        /// Enumeration für den IEPE-Modus.
        /// </summary>
        public enum IEPEMode
        {

            /// <summary>
            /// These are mapped by integer value to the library's IEPE mode.
            /// </summary>
            DC_SE_IEPE_off = 0,
            DC_Diff_IEPE_off = 1,
            AC_SE_IEPE_off = 2,
            AC_SE_IEPE_on = 3,
        }
        /// <summary>
        /// Enumeration für den Setzen der Ausgabewerte.
        /// </summary>
        public enum IOBitState
        {
            /// <summary>
            /// Low is 0 and High is 1. Library bit states are cast both ways through these numbers.
            /// </summary>
            Low,
            High,
        }

        /// <summary>
        /// Enumeration für die Digitalen Ein- und Ausgänge.
        /// </summary>
        public enum IODirection
        {
            /// <summary>
            /// Library directions are cast to and from this enum by number.
            /// </summary>
            Input = 0,
            Output = 1,
        }
        /// <summary>
        /// Enumeration für die Zählrichtung des Impulszählers.
        /// </summary>
        public enum ImpulseDirection
        {
            /// <summary>
            /// The counting direction is cast by value to the library enum.
            /// </summary>
            Up = 0,
            Down = 1,
        }

        public enum IncCtrHWResetEdge
        {
            /// <summary>
            /// The reset edge is mapped by value to the library enum.
            /// </summary>
            EdgeLevel = 0,
            Level = 1
        }
        /// <summary>
        /// Enumeration für die Inkrementalzähler-Interpolation.
        /// </summary>
        public enum InterpolationMode
        {
            /// <summary>
            /// The interpolation mode is cast directly to the library enum by value.
            /// </summary>
            Single = 0,
            Double = 1,
            Quad = 2,
        }
        /// <summary>
        /// Enumeration für den Überabtastfaktor.
        /// </summary>
        public enum OversamplingMode
        {
            /// <summary>
            /// Implicit values: Disabled 0 to x16 4.
            /// </summary>
            Disabled = 0,
            x2,
            x4,
            x8,
            x16,
        }
        /// <summary>
        /// Enumeration für den Multicard-Betrieb per optionalen Kabeln.
        /// </summary>
        public enum RunningMode
        {
            /// <summary>
            /// Implicit values: Standalone 0, Master 1, Slave 2.
            /// </summary>
            Standalone,
            Master,
            Slave
        }
        /// <summary>
        /// Enumeration für den SSI-Modus.
        /// </summary>
        public enum SSIMode
        {
            /// <summary>
            /// Passive is 0 and Active 1. The mode is cast by number for SSI_Config.
            /// </summary>
            Passive,
            Active
        }
        /// <summary>
        /// Enumeration für die Signal-Triggerflanke.
        /// </summary>
        public enum SignalEdge
        {
            /// <summary>
            /// Every edge parameter in this class is converted by this integer value.
            /// </summary>
            Rising = 0,
            Falling = 1,
        }
        /// <summary>
        /// Enumeration für den TTL Digitalen Typen Bit,Byte,Word.
        /// </summary>
        public enum TTLDigitalType
        {

            /// <summary>
            /// Bit 0, Byte 1 and Word 2 are passed by value to the TTL measurement channel.
            /// </summary>
            Bit = 0,
            Byte = 1,
            Word = 2,
        }
        #endregion
        #endregion
        #region Counter

        #region Common
        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Startet eine vorbereitete Messung auf den Zähler- oder BDIO-Kanälen.
        /// </summary>
        /// <param name="CardID"></param>
        public void CT_StartMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).CTChannels.StartMeasurement();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Stoppt die Messung auf den Zähler- oder BDIO-Kanälen.
        /// </summary>
        /// <param name="CardID"></param>
        public void CT_StopMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).CTChannels.StopMeasurement();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Auflösung des angegebenen Zählerkanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Resolution"></param>
        public void CT_SetResolution(int CardID, int Channel, CounterResolution Resolution)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).CTChannels[Channel].SetResolution((Goldammer.CounterResolution)((int)Resolution));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Abtastrate der Zählerkanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double CT_GetFrequency(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return CommonInternal.GetDevice(CardID).CTChannels.GetSampleRate();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Abtastrate der Zählerkanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="SampleRate"></param>
        public void CT_SetFrequency(int CardID, double SampleRate)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).CTChannels.SetSampleRate(SampleRate);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest einen einzelnen Zähler-/BDIO-Kanal.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <returns></returns>
        public int CT_ReadSingleValue(int CardID, int ChannelListEntry)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return (int)CommonInternal.GetDevice(CardID).CTChannels.GetMeasurementChannel((uint)ChannelListEntry).ReadSingleValue();
            }
            catch (Exception ex) { throw ex; }

        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest den Modus des angegebenen Messkanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="MeasurementChannelIndex"></param>
        /// <returns></returns>
        public CounterMode CT_GetMeasurementChannelMode(int CardID, int MeasurementChannelIndex)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                Goldammer.MAIDevice Device = CommonInternal.GetDevice(CardID);
                // The measurement list index is translated to its hardware channel number, because
                // the mode is stored on the hardware channel.
                uint HardwareChannelIndex = Device.CTChannels.GetMeasurementChannel((uint)MeasurementChannelIndex).HardwareChannelNumber;
                return (CounterMode)Device.CTChannels.GetChannel(HardwareChannelIndex).Mode;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Zähler-/BDIO-Kanäle vom Start.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="NumberOfValuesToRead"></param>
        /// <returns></returns>
        public int[] CT_ReadData(int CardID, int ChannelListEntry, int NumberOfValuesToRead)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                uint[] RetVal = CommonInternal.GetDevice(CardID).CTChannels.GetMeasurementChannel((uint)ChannelListEntry).ReadData((uint)NumberOfValuesToRead);
                //Da sich COM nicht mit uint verträgt als int zurückgeben
                if (RetVal != null)
                {
                    int[] RetCopy = new int[RetVal.Length];
                    // BlockCopy keeps the bits, so any uint above int.MaxValue comes out negative.
                    // For example, 4294967295 becomes -1. COM callers get int because uint is
                    // poorly supported there.
                    Buffer.BlockCopy(RetVal, 0, RetCopy, 0, RetVal.Length * sizeof(uint));
                    return RetCopy;
                }
                // A null result from the library is passed on as null, not as an empty array.
                return null;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region Counter Modes

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen vorbereiteten Pulswidthcounter für Zähler-BDIO-Port.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Edge"></param>
        /// <param name="SyncToAD"></param>
        /// <param name="Resolution"></param>
        public void CT_PlusewidthCounter(int CardID, int Channel, SignalEdge Edge, bool SyncToAD, CounterResolution Resolution)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();

                // Basic-USB devices always get AD synchronisation, whatever SyncToAD says; the two
                // are ORed below.
                bool LocalForceSyncToAD = CommonInternal.GetDevice(CardID).IsUSBBasicDevice; //Für Basic-USB wird die AD-Synchronität erzwungen.
                Goldammer.MAIChannelCT CTChannel = CommonInternal.GetDevice(CardID).CTChannels[Channel];
                // The COM enum is passed to the library by its integer value, so the numbers of
                // both enums must stay in step.
                Goldammer.SignalEdge Eg = (Goldammer.SignalEdge)((int)Edge);
                // The resolution is mapped by integer value: 0 is the default 100 ns and 1 is 20
                // ns or finer.
                Goldammer.CounterResolution Res = (Goldammer.CounterResolution)((int)Resolution);

                //für den Pulswidth-Counter eigene Methode aufrufen
                CTChannel.CreatePulswidthCounter(Eg, Res, SyncToAD || LocalForceSyncToAD);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen vorbereiteten Periodencounter für Zähler-BDIO-Port.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Edge"></param>
        /// <param name="SyncToAD"></param>
        /// <param name="Resolution"></param>
        public void CT_PeriodCounter(int CardID, int Channel, SignalEdge Edge, bool SyncToAD, CounterResolution Resolution)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // Basic-USB devices always get AD synchronisation, whatever SyncToAD says.
                bool LocalForceSyncToAD = CommonInternal.GetDevice(CardID).IsUSBBasicDevice; //Für Basic-USB wird die AD-Synchronität erzwungen.
                Goldammer.MAIChannelCT CTChannel = CommonInternal.GetDevice(CardID).CTChannels[Channel];
                Goldammer.SignalEdge Eg = (Goldammer.SignalEdge)((int)Edge);
                Goldammer.CounterResolution Res = (Goldammer.CounterResolution)((int)Resolution);

                //für den Periodencounter eigene Methode aufrufen
                CTChannel.CreatePeriodCounter(Eg, Res, SyncToAD || LocalForceSyncToAD);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen vorbereiteten Inkremental-Counter für Zähler-BDIO-Port.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Edge"></param>
        /// <param name="SoftwareReset"></param>
        /// <param name="HWResetMode"></param>
        /// <param name="HWResetEdge"></param>
        /// <param name="InterpolationMode"></param>
        /// <param name="SyncToAD"></param>
        public void CT_IncrementCounter(int CardID, int Channel, SignalEdge Edge,
            bool SoftwareReset, HWResetMode HWResetMode, IncCtrHWResetEdge HWResetEdge,
            InterpolationMode InterpolationMode, bool SyncToAD)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();

                // Basic-USB devices always get AD synchronisation, whatever SyncToAD says.
                bool LocalForceSyncToAD = CommonInternal.GetDevice(CardID).IsUSBBasicDevice; //Für Basic-USB wird die AD-Synchronität erzwungen.
                Goldammer.MAIChannelCT CTChannel = CommonInternal.GetDevice(CardID).CTChannels[Channel];
                Goldammer.SignalEdge Eg = (Goldammer.SignalEdge)((int)Edge);
                // The reset mode and reset edge are mapped by their integer values to the library
                // enums.
                Goldammer.HWResetMode hwResetMode = (Goldammer.HWResetMode)((int)HWResetMode);
                Goldammer.IncCtrHWResetEdge hwIncResetEdge = (Goldammer.IncCtrHWResetEdge)((int)HWResetEdge);
                // This is a direct enum cast, which also maps by integer value: Single 0, Double
                // 1, Quad 2.
                Goldammer.InterpolationMode Interp = (Goldammer.InterpolationMode)InterpolationMode;

                //für den Inkremental-Counter eigene Methode aufrufen
                CTChannel.CreateIncrementalCounter(Eg, SoftwareReset, hwResetMode, hwIncResetEdge, Interp, SyncToAD || LocalForceSyncToAD);

            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen vorbereiteten Impulsencounter für Zähler-BDIO-Port.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="PresetValue"></param>
        /// <param name="UpDown"></param>
        /// <param name="Edge"></param>
        /// <param name="SyncToAD"></param>
        public void CT_ImpulsConter(int CardID, int Channel, int PresetValue, ImpulseDirection UpDown, SignalEdge Edge, bool SyncToAD)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();

                // Basic-USB devices always get AD synchronisation, whatever SyncToAD says.
                bool LocalForceSyncToAD = CommonInternal.GetDevice(CardID).IsUSBBasicDevice; //Für Basic-USB wird die AD-Synchronität erzwungen.
                Goldammer.MAIChannelCT CTChannel = CommonInternal.GetDevice(CardID).CTChannels[Channel];
                // A negative preset wraps around in the uint cast. For example, -1 becomes
                // 4294967295.
                uint Prst = (uint)PresetValue;
                // The direction is mapped by value: Up 0, Down 1.
                Goldammer.ImpulseDirection Impulse = (Goldammer.ImpulseDirection)UpDown;
                Goldammer.SignalEdge Eg = (Goldammer.SignalEdge)((int)Edge);

                //für den Impulsencounter eigene Methode aufrufen
                CTChannel.CreateImpulseCounter(Prst, Impulse, Eg, SyncToAD || LocalForceSyncToAD);
            }
            catch (Exception ex) { throw ex; }
        }
        #region Statistics

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest den Füllstand des Messstroms.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double CT_GetStreamPipeLevel(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return CommonInternal.GetDevice(CardID).CTChannels.GetStreamPipeLevel();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die enthaltenen Bursts im Messstrom.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int CT_GetNumberOfValues(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return (int)CommonInternal.GetDevice(CardID).CTChannels.GetNumberOfBursts();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Anzahl der bereitstehenden Werte im angegeben Messkanal über Index
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="MeasurementChannelIndex"></param>
        /// <returns></returns>
        public int CT_GetNumberOfValuesForChannel(int CardID, int MeasurementChannelIndex)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return (int)CommonInternal.GetDevice(CardID).CTChannels.GetMeasurementChannel((uint)MeasurementChannelIndex).NumberOfValues;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der Kanäle für die Liste.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int CT_GetChannelListSize(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                return (int)CommonInternal.GetDevice(CardID).CTChannels.GetActiveChannelListSize();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der vorhanden Zählerkanäle/Digitalen I/O-Kanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int CT_GetNumberOfHWChannels(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                return Info.CTChannels;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region Frequency Counter

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen vorbereiteten Frequenzcounter für Zähler-BDIO-Port.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Edge"></param>
        /// <param name="Resolution"></param>
        /// <param name="SyncToAD"></param>
        public void CT_FrequencyCounter(int CardID, int Channel, SignalEdge Edge, FrequencyCTResolution Resolution, bool SyncToAD)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();

                // Basic-USB devices always get AD synchronisation, whatever SyncToAD says.
                bool LocalForceSyncToAD = CommonInternal.GetDevice(CardID).IsUSBBasicDevice; //Für Basic-USB wird die AD-Synchronität erzwungen.
                Goldammer.MAIChannelCT CTChannel = CommonInternal.GetDevice(CardID).CTChannels[Channel];
                Goldammer.SignalEdge Eg = (Goldammer.SignalEdge)((int)Edge);
                // The resolution is mapped by value: 0 is 1 Hz up to 3 for 1000 Hz.
                Goldammer.FrequencyCTResolution Res = (Goldammer.FrequencyCTResolution)((int)Resolution);

                //für den Frequenzcounter eigene Methode aufrufen
                CTChannel.CreateFrequencyCounter(Eg, Res, SyncToAD || LocalForceSyncToAD);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht die Zählerkanal-Liste.
        /// </summary>
        /// <param name="CardID"></param>
        public void CT_ClearChannelList(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).CTChannels.DeleteMeasurementChannels();
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #endregion
        #endregion
        #region Common

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht alle Kanallisten.
        /// </summary>
        /// <param name="CardID"></param>
        public void Device_ClearAllChannelLists(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).ClearAllChannelLists();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Startet die erstellte Messung.
        /// </summary>
        /// <param name="CardID"></param>
        public void Device_StartMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).StartMeasure();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Stoppt die erstellte Messung.
        /// </summary>
        /// <param name="CardID"></param>
        public void Device_StopMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).StopMeasure();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt den Arbeitsmodus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="MasterSlave"></param>
        public void Device_SetRunningMode(int CardID, RunningMode MasterSlave)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).SetRunningMode((Goldammer.RunningMode)((int)MasterSlave));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt den Streaming-Modus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="StreamingModeON"></param>
        public void Device_SetStreamingMode(int CardID, bool StreamingModeON)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).SetStreamingMode(StreamingModeON);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest den Privat-Flash.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="FlashDataContent"></param>
        public void Device_PrivateFlashDataRead(int CardID, ref byte[] FlashDataContent)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).PrivateFlashDataRead(ref FlashDataContent);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt den Privat-Flash.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="FlashDataContent"></param>
        public void Device_PrivateFlashDataWrite(int CardID, byte[] FlashDataContent)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).PrivateFlashDataWrite(FlashDataContent);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht den Privat-Flash.
        /// </summary>
        /// <param name="CardID"></param>
        public void Device_PrivateFlashDataClear(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).PrivateFlashDataClear();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Konfiguriert die Karte.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="TriggerExtern"></param>
        /// <param name="ExternEdge"></param>
        /// <param name="DifferentialMeasurement"></param>
        public void Device_ConfigCard(int CardID, ExternTriggerMode TriggerExtern, SignalEdge ExternEdge, bool DifferentialMeasurement)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).ConfigCard((Goldammer.ExternTriggerMode)((int)TriggerExtern), (Goldammer.SignalEdge)((int)ExternEdge), DifferentialMeasurement);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Überträgt die erstellten Kanallisten auf das Device.
        /// </summary>
        /// <param name="CardID"></param>
        public void Device_ConfigMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den CardCounter von einem speziellen Device zurückgeben
                CommonInternal.GetDevice(CardID).ConfigMeasure();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Cardfunktionen des angegebenen Device zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ADSampleWidth"></param>
        /// <param name="ADSampleRate"></param>
        /// <param name="ADChannels"></param>
        /// <param name="DASampleWidth"></param>
        /// <param name="DASampleRate"></param>
        /// <param name="DAChannels"></param>
        /// <param name="CTSampleWidth"></param>
        /// <param name="CTSampleRate"></param>
        /// <param name="CTChannels"></param>
        /// <param name="TTLSampleWidth"></param>
        /// <param name="TTLSampleRate"></param>
        /// <param name="TTLChannels"></param>
        public void Device_GetCardAttributeInfos(int CardID,
            ref int ADSampleWidth,
            ref int ADSampleRate,
            ref int ADChannels,
            ref int DASampleWidth,
            ref int DASampleRate,
            ref int DAChannels,
            ref int CTSampleWidth,
            ref int CTSampleRate,
            ref int CTChannels,
            ref int TTLSampleWidth,
            ref int TTLSampleRate,
            ref int TTLChannels)
        {
            //Wert Vordefinieren
            ADSampleWidth = 0;
            // All outputs are set to 0 first, so any field the Info copy does not reach stays 0.
            ADSampleRate = 0;
            ADChannels = 0;
            DASampleWidth = 0;
            DASampleRate = 0;
            DAChannels = 0;
            CTSampleWidth = 0;
            CTSampleRate = 0;
            CTChannels = 0;
            TTLSampleWidth = 0;
            TTLSampleRate = 0;
            TTLChannels = 0;
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Geräteinfos vom aktuellen Device
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;

                #region AD

                ADSampleWidth = Info.ADSampleWidth;
                ADSampleRate = Info.ADSampleRate;
                ADChannels = Info.ADChannels;

                #endregion

                #region DA

                DASampleWidth = Info.DASampleWidth;
                DASampleRate = Info.DASampleRate;
                DAChannels = Info.DAChannels;

                #endregion

                #region CT

                CTSampleWidth = Info.CTSampleWidth;
                CTSampleRate = Info.CTSampleRate;
                CTChannels = Info.CTChannels;

                #endregion

                #region TTL

                TTLSampleWidth = Info.TTLSampleWidth;
                TTLSampleRate = Info.TTLSampleRate;
                TTLChannels = Info.TTLChannels;

                #endregion
            }
            catch (Exception ex) { throw ex; }

        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die CardID anhand der Serial zurück: -1 wenn die Serial nicht gefunden wird.
        /// </summary>
        /// <param name="SerialNumber"></param>
        /// <returns></returns>
        public int Device_GetCardIDBySerial(string SerialNumber)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Den Index an der Stelle in der Serienliste zurückgeben von dem Device mit der gesuchten Serial
                return Goldammer.MAI.GetIndexOfDevice(SerialNumber);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Seriennummer des angegebenen Device zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public string Device_GetSerialNumber(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die SerienNummer vom aktuellen Device
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                return Info.SerialNumber;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Device-Bezeichnung zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public string Device_GetCardName(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Kartenname ermitteln
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                return Info.CardName;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die aktuelle MAI-Lib Version zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public string Device_GetMAILibVersion(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe der aktuelle MAI-Lib Version zurück.
                return Goldammer.MAI.MAILibVersion;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die verfügbare Driver-Version zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public string Device_GetWDMDriverVersion(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe der verfügbare Driver-Version zurück.
                return CommonInternal.GetDevice(CardID).GetWDMDriverVersion();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Versionsinfos für den Controller des ausgewählten Device zurück  
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="MeasurementProcessorVersion"></param>
        /// <param name="Controller"></param>
        public void Device_GetCardVersionInfos(int CardID, ref int MeasurementProcessorVersion, ref int Controller)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                //Versionen der FPGAs zurückgeben
                MeasurementProcessorVersion = Info.MeasureProcessorVersion;
                Controller = Info.ControllerVersion;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die CardID des ersten Device zurück.
        /// </summary>
        /// <returns></returns>
        public int Device_GetFirstDevice()
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // Device indices start at 0, so the first device is 0 whenever at least one
                // exists; -1 means none is installed.
                if (Goldammer.MAI.NumberOfDevices > 0)
                    return 0;
                // -1 is the value for no device found, the same as the serial lookup uses.
                return -1;
            }
            catch (Exception ex) { throw ex; }

        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Hardware und Softwareerweiterung der angegeben Device über CardID zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="HardwareExtension"></param>
        /// <param name="SoftwareExtension"></param>
        public void Device_GetHW_SW_Extensions(int CardID, ref int HardwareExtension, ref int SoftwareExtension)
        {
            // Both outputs start at 0 before the device is queried.
            HardwareExtension = 0;
            SoftwareExtension = 0;

            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // The extension values are cast to int for COM, so a value above int.MaxValue
                // would appear negative.
                HardwareExtension = (int)CommonInternal.GetDevice(CardID).GetHardwareExtensions();

                SoftwareExtension = (int)CommonInternal.GetDevice(CardID).GetSoftwareExtensions();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die Seriennummern der installierten Device als String-Array zurück.
        /// </summary>
        /// <returns></returns>
        public string[] Device_GetInstalledDevicesSerialNumbers()
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe der Seriennummern als String-Array zurück.
                return Goldammer.MAI.GetSerialNumbersOfAllInstalledDevices().ToArray();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt zurück, ob das Device über USB High Speed angebunden ist.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public bool Device_IsUSBHighSpeed(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe ob USB High Speed möglich ist.
                return CommonInternal.GetDevice(CardID).IsHighSpeedUSB;
            }
            catch (Exception ex) { throw ex; }
        }


        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schaltet bzw. setzt das Default-Hochpassfilter an bzw. aus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="AudioChannelIndex"></param>
        /// <param name="HPFilterIsOn"></param>
        public void Device_Audio_ADToggleHPFilter(int CardID, int AudioChannelIndex, bool HPFilterIsOn)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Hochpassfilter des angegebenen Kanals setzen
                CommonInternal.GetDevice(CardID).ADChannels[AudioChannelIndex].SetAudioHighPassFilter(HPFilterIsOn);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt den Filter-Typ der Audio-Kanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="AudioControllerIndex"></param>
        /// <param name="FilterResponseType"></param>
        public void Device_Audio_ADToggleHPFilterResponse(int CardID, int AudioControllerIndex, DFFilterResponse FilterResponseType)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Filter-Typ des angegebenen Controllers setzen
                CommonInternal.GetDevice(CardID).ADChannels.SetDFFilterResponse((uint)AudioControllerIndex, (Goldammer.DFFilterResponse)FilterResponseType);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schaltet bzw. setzt AD/DA-Looptest an bzw. aus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="LoopbackModeIsOn"></param>
        public void Device_Audio_DAToggleLoopbackMode(int CardID, bool LoopbackModeIsOn)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Loopback-Modus setzen
                CommonInternal.GetDevice(CardID).DAChannels.SetADLoopBackMode(LoopbackModeIsOn);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schaltet den Monaural-Modus an bzw. aus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="MonauralModeIsOn"></param>
        public void Device_Audio_DAToggleMonauralMode(int CardID, bool MonauralModeIsOn)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Monaural-Modus setzen
                CommonInternal.GetDevice(CardID).DAChannels.SetMonauralAudio(MonauralModeIsOn);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion
        #region SSI 

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Konfiguriert das SSI-Interface.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Reset"></param>
        /// <param name="ResetEdge"></param>
        /// <param name="ActivePassiveMode"></param>
        /// <param name="ClockFrequency"></param>
        /// <param name="Edge"></param>
        public void SSI_Config(int CardID, bool Reset, SignalEdge ResetEdge, SSIMode ActivePassiveMode, int ClockFrequency, SignalEdge Edge)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //SSI-Interface konfigurieren
                CommonInternal.GetDevice(CardID).SSIControl.Configure(Reset, (Goldammer.SignalEdge)((int)ResetEdge), (Goldammer.SSIMode)((int)ActivePassiveMode), (uint)ClockFrequency, (Goldammer.SignalEdge)((int)Edge));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Bitbreite des SSI-Interfaces.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="BitWidth"></param>
        public void SSI_SetBitWidth(int CardID, int BitWidth)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Bitbreite des SSI-Interfaces setzen
                CommonInternal.GetDevice(CardID).SSIControl.SetBitWidth((uint)BitWidth);

            }
            catch (Exception ex) { throw ex; }
        }

        #endregion
        #region DA-Functions

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen Ausgabekanal.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        public void DA_AddChannelToList(int CardID, int Channel)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom DAChanel erstellt.
                CommonInternal.GetDevice(CardID).DAChannels[Channel].CreateOutputChannel();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht alle Ausgabekanäle.
        /// </summary>
        /// <param name="CardID"></param>
        public void DA_ClearChannelList(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanalliste wird vom DAChanel gelöscht.
                CommonInternal.GetDevice(CardID).DAChannels.DeleteMeasurementChannels();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der DA-Hardwarekanäle. 
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int DA_GetNumberOfHWChannels(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Gerätekonfigurationsinfos
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                //Anzahl der Kanäle zurückgeben
                return Info.DAChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der Kanäle für die Liste der DA-Channels/Ausgabekanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int DA_GetChannelListSize(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Liste der AktivenMesskanäle wird übermittelt.
                return (int)CommonInternal.GetDevice(CardID).NumberOfCreatedDAOutputChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt den freien Platz im Puffer zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public int DA_GetFifoState(int CardID, int Channel)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //MAIDevice Instanz wird abgfolagen und der Füllstand übermittelt
                return (int)CommonInternal.GetDevice(CardID).DAChannels.GetOutputChannel((uint)Channel).GetFifoSpace();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibe skalierte Werte in den Pufferspeicher nach vorhandenem Platz!
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="ScaledValues"></param>
        /// <param name="PartBlock"></param>
        /// <returns></returns>
        public int DA_WriteScaledData(int CardID, int ChannelListEntry, double[] ScaledValues, bool PartBlock)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird nach Index und CardID aus der Instanz zurückgegeben, Daten geschrieben.
                return (int)CommonInternal.GetDevice(CardID).DAChannels.GetOutputChannel((uint)ChannelListEntry).WriteScaledData(ScaledValues, PartBlock);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt rohe Einheiten in den Puffer nach verfügbarem Platz!
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="RawValues"></param>
        /// <param name="PartBlock"></param>
        /// <returns></returns>
        public int DA_WriteRawData(int CardID, int ChannelListEntry, int[] RawValues, bool PartBlock)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird nach Index und CardID aus der Instanz zurückgegeben, Daten geschrieben.
                return (int)CommonInternal.GetDevice(CardID).DAChannels.GetOutputChannel((uint)ChannelListEntry).WriteRawData(RawValues, PartBlock);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt einen Wert in rohen Einheiten auf einen Ausgabekanal.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelIndex"></param>
        /// <param name="RawValue"></param>
        public void DA_WriteChannelRaw(int CardID, int ChannelIndex, int RawValue)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabekanal wird beschrieben.
                CommonInternal.GetDevice(CardID).DAChannels[ChannelIndex].WriteChannelRaw(RawValue);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt einen Wert in Volt auf einen Ausgabekanal.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelIndex"></param>
        /// <param name="VoltValue"></param>
        public void DA_WriteChannelVoltage(int CardID, int ChannelIndex, double VoltValue)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabekanal wird beschrieben.
                CommonInternal.GetDevice(CardID).DAChannels[ChannelIndex].WriteChannelVoltage(VoltValue);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Abtastrate der Ausgabekanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double DA_GetFrequency(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Frequenzwert zurück.
                return CommonInternal.GetDevice(CardID).DAChannels.GetSampleRate();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Geschwindigkeit für die Kanalliste!
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="SampleRate"></param>
        public void DA_SetFrequency(int CardID, double SampleRate)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Frequenzwert übergeben
                CommonInternal.GetDevice(CardID).DAChannels.SetSampleRate(SampleRate);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schaltet den Ausgang ein!
        /// </summary>
        /// <param name="CardID"></param>
        public void DA_StartOutput(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe starten
                CommonInternal.GetDevice(CardID).DAChannels.StartOutput();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schaltet den Ausgang aus!
        /// </summary>
        /// <param name="CardID"></param>
        public void DA_StopOutput(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Ausgabe stoppen
                CommonInternal.GetDevice(CardID).DAChannels.StopOutput();
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion
        #region PWM
        #region Common

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Freigabe des PWM-Ausgangs
        /// </summary>
        /// <param name="CardID"></param>
        public void PWM_Enable(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                CommonInternal.GetDevice(CardID).PWMChannels.StartOutput();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der TTLChannels
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int TTL_GetNumberOfHWChannels(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Gerätekonfigurationsinfos
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                //Anzahl der Kanäle zurückgeben
                return Info.TTLChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Sperre des PWM-Ausgangs
        /// </summary>
        /// <param name="CardID"></param>
        public void PWM_Disable(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                CommonInternal.GetDevice(CardID).PWMChannels.StopOutput();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Vorbereitung des FM-Kanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="StartFrequency"></param>
        /// <param name="StartRatio"></param>
        public void PWM_PrepareFMOutput(int CardID, int Channel, int StartFrequency, int StartRatio)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // Negative frequency or ratio values wrap around in the uint casts.
                CommonInternal.GetDevice(CardID).PWMChannels[Channel].PrepareFM((uint)StartFrequency, (uint)StartRatio);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Vorbereitung des PWM-Kanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="StartFrequency"></param>
        /// <param name="StartRatio"></param>
        public void PWM_PreparePWMOutput(int CardID, int Channel, int StartFrequency, int StartRatio)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                CommonInternal.GetDevice(CardID).PWMChannels[Channel].PreparePWM((uint)StartFrequency, (uint)StartRatio);
                // The ratio is written again right after preparing the channel, so the start ratio
                // is applied as the current ratio too.
                CommonInternal.GetDevice(CardID).PWMChannels[Channel].SetNewPWMRatio((uint)StartRatio);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt die Ratio des PWM-Kanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Ratio"></param>
        public void PWM_WriteNewPWMRatio(int CardID, int Channel, int Ratio)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // A negative ratio wraps around in the uint cast.
                CommonInternal.GetDevice(CardID).PWMChannels[Channel].SetNewPWMRatio((uint)Ratio);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt die Frequenz des FM-Kanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Frequency"></param>
        public void PWM_WriteNewFMRatio(int CardID, int Channel, int Frequency)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                // A negative frequency wraps around in the uint cast.
                CommonInternal.GetDevice(CardID).PWMChannels[Channel].SetNewFMFrequency((uint)Frequency);
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #endregion
        #region AD-Channels

        #region Common

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen Messkanal in der gewünschten Liste.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Oversampling"></param>
        /// <param name="Gain"></param>
        /// <param name="Bipolar"></param>
        public void AD_AddChannelToList(int CardID, int Channel, OversamplingMode Oversampling, GainFactor Gain, bool Bipolar)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom ADChanel erstellt.
                CommonInternal.GetDevice(CardID).GetADChannel((uint)Channel).CreateMeasurementChannel((Goldammer.OversamplingMode)((int)Oversampling), (Goldammer.GainFactor)((int)Gain), Bipolar);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht die Messkanallisten.
        /// </summary>
        /// <param name="CardID"></param>
        public void AD_ClearChannelList(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanalliste wird vom ADChanel gelöscht.
                CommonInternal.GetDevice(CardID).ADChannels.DeleteMeasurementChannels();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt ein FFT-Array zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <returns></returns>
        public double[] FFT_ReadData_ByReference(int CardID, int ChannelListEntry)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird nach Index und CardID aus der Instanz zurückgegeben
                Goldammer.MAIMeasurementChannelAD Channel = CommonInternal.GetDevice(CardID).ADChannels.GetMeasurementChannel((uint)ChannelListEntry);
                // A missing channel is reported with an explicit exception, not left to fail when
                // ReadData_RealTime_FFT is called.
                if (Channel == null)
                {
                    throw new Exception("MesskanalReferenz invalid");
                }

                //FFT zurück geben!
                return Channel.ReadData_RealTime_FFT();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der AD-Hardwarekanäle. 
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int AD_GetNumberOfHWChannels(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Gerätekonfigurationsinfos
                Goldammer.DeviceInfo Info = CommonInternal.GetDevice(CardID).Info;
                //Anzahl der Kanäle zurückgeben
                return Info.ADChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der Kanäle für die Liste der AD-Channels. 
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int AD_GetChannelListSize(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Liste der AktivenMesskanäle wird übermittelt.
                return (int)CommonInternal.GetDevice(CardID).NumberOfCreatedADMeasurementChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der zurückzugebenden Werte für die ausgewählte Liste. 
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int AD_GetNumberOfValues(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Anzahl der bereitstehenden Werte wird übermittelt.
                return (int)CommonInternal.GetDevice(CardID).ADChannels.GetNumberOfValues();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Abtastrate der AD-Kanäle.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double AD_GetFrequency(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Liefert den eingestellten Frequenzwert zurück.
                return CommonInternal.GetDevice(CardID).ADChannels.GetSampleRate();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt zurück, wie viele Einträge im Puffer zur Verfügung stehen
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double AD_GetStreamPipeLevel(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Liefert den Füllstand zurück.
                return CommonInternal.GetDevice(CardID).ADChannels.GetStreamPipeLevel();
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Alle Messkanäle können gemeinsam aufgenommen werden.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="NumberOfValues"></param>
        /// <param name="ADValues"></param>
        /// <param name="CTValues"></param>
        /// <param name="TTLValues"></param>
        public void AD_PerformMeasurement(int CardID, int NumberOfValues, ref double[,] ADValues, ref int[,] CTValues, ref int[] TTLValues)
        {
            // These flags record which result arrays were allocated. They decide whether a
            // measurement is needed at all.
            bool bADMeasurementChannelActive = false;
            bool bCTMeasurementChannelActive = false;
            bool bTTLMeasurementChannelActive = false;
            try
            {
                //Die benötigten Referenzen erstellen. Die eingesetzten Device sind nach dem LoadDevices verfügbar.
                CommonInternal.LoadMAIv2();

                //MAIDevice Instanz holen.
                Goldammer.MAIDevice Device = CommonInternal.GetDevice(CardID);
                try
                {
                    // If the count is 0, no AD array is created and ADMeasureChannels gives no
                    // rows to read.
                    int AllADChannels = ((int)Device.ADChannels.MeasurementChannelsCount);
                    List<Goldammer.MAIMeasurementChannelAD> ADMeasureChannels = Device.ADChannels.GetMeasurementChannels();
                    if (AllADChannels > 0)
                    {
                        // The array is replaced only when AD channels exist; otherwise the
                        // caller's ADValues is kept. Rows are measurement channels and columns are
                        // sample indices.
                        ADValues = new double[Device.ADChannels.MeasurementChannelsCount, NumberOfValues];
                        bADMeasurementChannelActive = true;
                    }

                    //active Channels listen vorbereiten
                    int itemCount = 0;
                    // Channels are removed from this list while a separate GetMeasurementChannels
                    // result is enumerated. Only AD-synchronous CT channels remain, in their
                    // original order.
                    List<Goldammer.MAIMeasurementChannelCT> ActiveCTMeasurementChannels = Device.CTChannels.GetMeasurementChannels();
                    foreach (Goldammer.MAIMeasurementChannelCT ch in Device.CTChannels.GetMeasurementChannels())
                    {
                        if (ch.IsADSync)
                        {
                            itemCount += 1;
                        }
                        else
                        {
                            ActiveCTMeasurementChannels.Remove(ch);
                        }
                    }

                    // The CTValues rows match the number of AD-synchronous CT channels, not the
                    // full CT channel list.
                    if (itemCount > 0)
                    {
                        CTValues = new int[itemCount, NumberOfValues];
                        bCTMeasurementChannelActive = true;
                    }

                    // TTL values form one flat array of NumberOfValues entries.
                    if (Device.TTLChannels.MeasurementChannelsCount > 0)
                    {
                        bTTLMeasurementChannelActive = true;
                        TTLValues = new int[NumberOfValues];
                    }

                    // With no active channel of any kind, the method returns and every ref array
                    // is left exactly as the caller passed it.
                    if (!bADMeasurementChannelActive && !bCTMeasurementChannelActive && !bTTLMeasurementChannelActive)
                    {
                        return;
                    }
                    // Only the AD measurement is started here. The CT and TTL values are read
                    // alongside it, as AD-synchronous channels.
                    Device.ADChannels.StartMeasurement();

                    //Messwerte abholen
                    int valuesCaptured = 0;

                    // The loop only ends once NumberOfValues values have been counted or a library
                    // call throws.
                    while (valuesCaptured < NumberOfValues)
                    {
                        // The buffer is polled every 250 ms. A pass that finds no values does
                        // nothing and waits again.
                        Thread.Sleep(250); //Puffer periodisch abholen
                        UInt32 valuesToRead = Device.ADChannels.GetNumberOfValues();
                        if (valuesToRead >= 1)
                        {
                            int RowIndex = 0;
                            // The clamped count is used only for copying; reading still uses the
                            // full available count.
                            UInt32 valuesToCopy = valuesToRead;
                            // This clamps the copy so it never writes past the end of a row. For
                            // example, with NumberOfValues 1000, 900 captured and 250 available,
                            // only 100 values are copied.
                            if (valuesToCopy + valuesCaptured > NumberOfValues)
                            {
                                valuesToCopy = (uint)(NumberOfValues - valuesCaptured); //Überlauf verhindern ggf die Schleife beenden
                            }
                            foreach (Goldammer.MAIMeasurementChannelAD adc in ADMeasureChannels)
                            {
                                // Every channel is asked for the same valuesToRead, so all rows
                                // advance by the same amount and stay aligned by sample index.
                                double[] dataAD = adc.ReadData(valuesToRead);
                                if (dataAD != null)
                                {
                                    // The byte offset lands in the row-major 2D array as 8 bytes
                                    // per double times (row * NumberOfValues + valuesCaptured).
                                    // For example, with NumberOfValues 1000, row 2 and 250 values
                                    // already captured, the copy starts at element 2250, which is
                                    // byte 18000.
                                    System.Buffer.BlockCopy(dataAD, 0, ADValues, sizeof(double) * ((RowIndex * NumberOfValues) + valuesCaptured), (int)valuesToCopy * sizeof(double));
                                }
                                RowIndex += 1;
                            }
                            RowIndex = 0;
                            foreach (Goldammer.MAIMeasurementChannelCT ctc in ActiveCTMeasurementChannels)
                            {
                                uint[] dataCT = ctc.ReadData(valuesToRead);
                                if (dataCT != null)
                                {
                                    // Works like the AD copy but with 4 bytes per value. The row
                                    // is the position within ActiveCTMeasurementChannels, so only
                                    // AD-synchronous channels take up rows. The uint bits land
                                    // unchanged in the int array.
                                    System.Buffer.BlockCopy(dataCT, 0, CTValues, sizeof(uint) * ((RowIndex * NumberOfValues) + valuesCaptured), (int)valuesToCopy * sizeof(uint));
                                }
                                RowIndex += 1;
                            }

                            if (bTTLMeasurementChannelActive)
                            {
                                uint[] dataTTL = Device.TTLChannels.ReadData(valuesToRead);
                                if (dataTTL != null)
                                {
                                    // TTL data has a single row, so the offset is just 4 bytes
                                    // times valuesCaptured.
                                    System.Buffer.BlockCopy(dataTTL, 0, TTLValues, sizeof(uint) * valuesCaptured, (int)valuesToCopy * sizeof(uint));
                                }
                            }
                            // This adds the full count read, not the clamped copy count. On the
                            // last pass valuesCaptured can go beyond NumberOfValues, and that ends
                            // the loop.
                            valuesCaptured += (int)valuesToRead;
                        }
                    }
                }
                finally
                {
                    // This runs on every exit from the inner try: a normal end, an exception, or
                    // the early return when nothing is active.
                    Device.ADChannels.StopMeasurement();
                }
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die AD-Kanäle - Spannungswerte.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="NumberOfValues"></param>
        /// <returns></returns>
        public double[] AD_ReadDataAsVoltage(int CardID, int ChannelListEntry, int NumberOfValues)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //MAIDevice Instanz wird abgfolagen.
                Goldammer.MAIDevice Device = CommonInternal.GetDevice(CardID);
                //Daten zurück.
                return Device.ADChannels.GetMeasurementChannel((uint)ChannelListEntry).ReadData((uint)NumberOfValues);

            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die AD-Kanäle - rohe Einheiten.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="NumberOfValues"></param>
        /// <returns></returns>
        public int[] AD_ReadDataAsRawValues(int CardID, int ChannelListEntry, int NumberOfValues)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //MAIDevice Instanz wird abgfolagen.
                Goldammer.MAIDevice Device = CommonInternal.GetDevice(CardID);

                //Messkanal wird über die MessKanalListe mit CardID angewählt.
                uint valuesRead = (uint)NumberOfValues;
                // The caller gets an array of exactly NumberOfValues entries, whatever count the
                // read reports back in valuesRead.
                int[] data = new int[NumberOfValues];
                // Only raw data is requested here, so the scaled buffer stays null.
                double[] dataScaled = null;
                Device.ADChannels.GetMeasurementChannel((uint)ChannelListEntry).ReadData(ref data, ref dataScaled, ref valuesRead, false);

                return data;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die AD-Kanäle - skaliert und in rohen Einheiten.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="ChannelListEntry"></param>
        /// <param name="NumberOfValues"></param>
        /// <param name="ScaledValues"></param>
        /// <param name="RawValues"></param>
        /// <returns></returns>
        public int AD_ReadDataBoth(int CardID, int ChannelListEntry, int NumberOfValues, ref double[] ScaledValues, ref int[] RawValues)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //MAIDevice Instanz wird abgfolagen.
                Goldammer.MAIDevice Device = CommonInternal.GetDevice(CardID);

                //Messkanal wird über die MessKanalListe mit CardID angewählt.
                uint valuesRead = (uint)NumberOfValues;
                // Both buffers are filled through ref. The count actually read is what valuesRead
                // holds after the call.
                Device.ADChannels.GetMeasurementChannel((uint)ChannelListEntry).ReadData(ref RawValues, ref ScaledValues, ref valuesRead, false);
                // The caller should use this count, not the array length, to know how many entries
                // are valid.
                return (int)valuesRead;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die AD-Kanäle - Einzelwert - skaliert in Volt.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Oversampling"></param>
        /// <param name="Gain"></param>
        /// <param name="Bipolar"></param>
        /// <returns></returns>
        public double AD_ReadSingleVoltage(int CardID, int Channel, OversamplingMode Oversampling, GainFactor Gain, bool Bipolar)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messwert skaliert in Volt zurückgeben.
                Goldammer.MAIChannelAD ADChannel = CommonInternal.GetDevice(CardID).ADChannels[Channel];
                Goldammer.OversamplingMode OS = (Goldammer.OversamplingMode)((int)Oversampling);
                Goldammer.GainFactor gFactor = (Goldammer.GainFactor)((int)Gain);
                return ADChannel.ReadSingleVoltage(OS, gFactor, Bipolar);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die AD-Kanäle - rohe Einheiten - Einzelwert.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Oversampling"></param>
        /// <param name="Gain"></param>
        /// <param name="Bipolar"></param>
        /// <returns></returns>
        public int AD_ReadSingleValue(int CardID, int Channel, OversamplingMode Oversampling, GainFactor Gain, bool Bipolar)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messwert in raw zurückgeben.
                Goldammer.MAIChannelAD ADChannel = CommonInternal.GetDevice(CardID).ADChannels[Channel];
                Goldammer.OversamplingMode OS = (Goldammer.OversamplingMode)((int)Oversampling);
                Goldammer.GainFactor gFactor = (Goldammer.GainFactor)((int)Gain);
                return ADChannel.ReadSingleValue(OS, gFactor, Bipolar);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Abtastrate der AD-Messungen.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="SampleRate"></param>
        public void AD_SetFrequency(int CardID, double SampleRate)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird von der CardID aus der Instanz zurückgegeben.
                CommonInternal.GetDevice(CardID).ADChannels.SetSampleRate(SampleRate);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Starte die angegebene AD-Kanalliste.
        /// </summary>
        /// <param name="CardID"></param>
        public void AD_StartMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messung der AD-Kanäle starten.
                CommonInternal.GetDevice(CardID).ADChannels.StartMeasurement();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Stoppt die angegebene AD-Kanalliste.
        /// </summary>
        /// <param name="CardID"></param>
        public void AD_StopMeasure(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messung der AD-Kanäle stoppen.
                CommonInternal.GetDevice(CardID).ADChannels.StopMeasurement();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Deaktiviert die IEPE-Speisung für alle Eingänge.
        /// </summary>
        /// <param name="CardID"></param>
        public void AD_Reset_ALL_IEPE(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //IEPE-Speisung zurücksetzen.
                CommonInternal.GetDevice(CardID).ADChannels.ResetIEPE();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt den IEPE-Modus eines Hardwarekanals, optional mit 20 dB Verstärkung.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="HardwareChannelIndex"></param>
        /// <param name="IEPEMode"></param>
        /// <param name="Apply20dBGain"></param>
        public void AD_SetIEPE(int CardID, int HardwareChannelIndex, IEPEMode IEPEMode, bool Apply20dBGain)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Setze den IEPE-Modus.
                CommonInternal.GetDevice(CardID).ADChannels[HardwareChannelIndex].SetIEPEMode((Goldammer.IEPEMode)((int)IEPEMode), Apply20dBGain);
            }
            catch (Exception ex) { throw ex; }
        }

        #endregion
        #endregion
        #region TTL-Channels

        #region Common


        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Erstellt einen TTL-Messkanal.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="SyncToAD"></param>
        /// <param name="TTLWortbreite"></param>
        public void TTL_AddChannelToList(int CardID, int Channel, bool SyncToAD, TTLDigitalType TTLWortbreite)
        {
            try
            {
                //Standardmäßig AD-Sync
                Goldammer.MeasurementChannelSyncMode Mode = 0;
                //Ohne AD-Sync wird asynchron gewählt.
                if (!SyncToAD)
                {
                    // Value 1 selects asynchronous sampling; 0, set just above, is AD-synchronous.
                    Mode = (Goldammer.MeasurementChannelSyncMode)1;
                }

                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();

                //Messkanal wird vom TTLChanel erstellt.
                CommonInternal.GetDevice(CardID).GetTTLChannel((uint)Channel).CreateMeasurementChannel(Mode, (Goldammer.TTLDigitalType)((int)TTLWortbreite));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Löscht die TTL-Messkanalliste.
        /// </summary>
        /// <param name="CardID"></param>
        public void TTL_ClearChannelList(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanalliste wird vom TTLChanel gelöscht.
                CommonInternal.GetDevice(CardID).TTLChannels.DeleteMeasurementChannels();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt die derzeitige Richtung zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public IODirection TTL_GetChannelDirection(int CardID, int Channel)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Richtung wird vom TTLChanel gelesen.
                return (IODirection)CommonInternal.GetDevice(CardID).GetTTLChannel((uint)Channel).GetChannelDirection();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der Kanäle für die Liste der TTL-Channels.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int TTL_GetChannelListSize(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Liste der AktivenMesskanäle wird übermittelt.
                return (int)CommonInternal.GetDevice(CardID).NumberOfCreatedTTLMeasurementChannels;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Anzahl der bereitstehenden TTL-Werte.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public int TTL_GetNumberOfValues(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Die Anzahl der nutzbaren Messwerten als Ergebnis dieser Funktion übermitteln
                return (int)CommonInternal.GetDevice(CardID).TTLChannels.GetNumberOfBursts();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Abtastrate für die TTL-Kanalliste.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="SampleRate"></param>
        public void TTL_SetFrequency(int CardID, double SampleRate)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Abtastrate der TTLChannels setzen.
                CommonInternal.GetDevice(CardID).TTLChannels.SetSampleRate(SampleRate);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Abtastrate der TTL-Kanalliste.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double TTL_GetFrequency(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Frequenz der TTLChannels zurückgeben über die TTLChannels-Instanz.
                return CommonInternal.GetDevice(CardID).TTLChannels.GetSampleRate();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Gibt den Füllstand des Messstroms zurück.
        /// </summary>
        /// <param name="CardID"></param>
        /// <returns></returns>
        public double TTL_GetStreamPipeLevel(int CardID)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Gibt den Füllstand des Messstroms zurück.
                return CommonInternal.GetDevice(CardID).TTLChannels.GetStreamPipeLevel();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest den Status eines Eingang ein.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public IOBitState TTL_ReadBit(int CardID, int Channel)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom TTLChanel gelesen.
                return (IOBitState)CommonInternal.GetDevice(CardID).GetTTLChannel((uint)Channel).ReadBit();
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest die angeforderte Anzahl TTL-Werte.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="NumberOfValues"></param>
        /// <returns></returns>
        public int[] TTL_ReadData(int CardID, int NumberOfValues)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom TTLChanel gelesen.
                uint[] RetVal = CommonInternal.GetDevice(CardID).TTLChannels.ReadData((uint)NumberOfValues);
                //Da sich COM nicht mit uint verträgt als int zurückgegeben
                if (RetVal != null)
                {
                    int[] retCopy = new int[RetVal.Length];
                    // As with the CT read, the uint bits are copied unchanged into ints, so values
                    // above int.MaxValue appear negative.
                    Buffer.BlockCopy(RetVal, 0, retCopy, 0, RetVal.Length * sizeof(uint));
                    return retCopy;
                }
                // A null result from the library is returned as null.
                return null;
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Liest einen Eingangsblock aus.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Port"></param>
        /// <returns></returns>
        public int TTL_ReadPort(int CardID, uint Port)
        {
            // Port is a uint here and the result is cast to int for COM, so a value above
            // int.MaxValue would appear negative.
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom TTLChanel gelesen.
                return (int)CommonInternal.GetDevice(CardID).TTLChannels.ReadPort(Port);
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Setzt die Richtung eines TTL Kanals.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="Direction"></param>
        public void TTL_SetChannelDirection(int CardID, int Channel, IODirection Direction)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom TTLChanel gesetzt.
                CommonInternal.GetDevice(CardID).GetTTLChannel((uint)Channel).SetChannelDirection((Goldammer.IODirection)((int)Direction));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreibt einen Ausgang.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Channel"></param>
        /// <param name="BitState"></param>
        public void TTL_WriteBit(int CardID, int Channel, IOBitState BitState)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Messkanal wird vom TTLChanel beschrieben.
                CommonInternal.GetDevice(CardID).GetTTLChannel((uint)Channel).WriteBit((Goldammer.IOBitState)((int)BitState));
            }
            catch (Exception ex) { throw ex; }
        }

        // -------------------------------------------------------------------------------------------
        /// <summary>
        /// Schreib einen Ausgabeblock.
        /// </summary>
        /// <param name="CardID"></param>
        /// <param name="Port"></param>
        /// <param name="PortState"></param>
        public void TTL_WritePort(int CardID, int Port, int PortState)
        {
            try
            {
                //Die benötigten Referenzen erstellen.
                CommonInternal.LoadMAIv2();
                //Instanz der TTlChannels ansprechen und den Port beschreiben.
                CommonInternal.GetDevice(CardID).TTLChannels.WritePort((uint)Port, (uint)PortState);
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #endregion
    }
}
