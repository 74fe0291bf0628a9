/*
 * Drives MAI_Simple.COMObject against two simulated cards and checks each call by the value it
 * returns or by the state it leaves on the library's MAIDevice, reached through Card. Most tests
 * switch on loopback, so AD reads give back the DA voltages just written, and the PWM outputs feed
 * the counters, which makes every expected value exact. Tests that run a stream sleep for a fixed
 * time and bound the number of values only from below. Tests that change a clock rate set it back
 * to 1000 Hz at the end, because card state carries over into the next test.
 */
using System;
using System.Linq;
using System.Threading;
using Goldammer;
using MAI_Simple;
using Xunit;
using C = MAI_Simple.COMObject;

namespace Tests
{
    // The simulated cards are shared by the whole process, so these tests run one after another,
    // and each sets what it reads.
    [Collection("Cards")]
    public class COMObjectTests
    {
        /// <summary>
        /// One COMObject serves every test, and its calls act on the same cards that Card hands
        /// out, so a setting made through Com can be checked on the MAIDevice.
        /// </summary>
        private static readonly COMObject Com = new COMObject();
        /// <summary>
        /// Tolerance of one raw step in volts, 10 V over 32768 steps or about 0.000305 V; on that
        /// scale 2.5 V is 8192 steps and 7.5 V is 24576.
        /// </summary>
        private const double Code = 10.0 / 32768;

        /// <summary>
        /// Looks the cards up through the COM object before taking the library's own device object,
        /// so a test can compare what the COM calls set with the card's state.
        /// </summary>
        private static MAIDevice Card(int CardID)
        {
            Com.Device_GetFirstDevice();
            return MAI.GetDevice(CardID);
        }

        /// <summary>
        /// Empties every list left over from earlier tests and turns on DA-to-AD loopback, so AD
        /// reads return what was written to the DA outputs.
        /// </summary>
        private static void Loopback(int CardID)
        {
            Com.Device_ClearAllChannelLists(CardID);
            Com.Device_Audio_DAToggleLoopbackMode(CardID, true);
        }

        [Fact]
        public void FindsTheCards()
        {
            // Card IDs follow the serial list, so SIM-0002 is card 1, and an unknown serial gives
            // -1 rather than throwing.
            Assert.Equal(0, Com.Device_GetFirstDevice());
            Assert.Equal(new[] { "SIM-0001", "SIM-0002" }, Com.Device_GetInstalledDevicesSerialNumbers());
            Assert.Equal(1, Com.Device_GetCardIDBySerial("SIM-0002"));
            Assert.Equal(-1, Com.Device_GetCardIDBySerial("SIM-9999"));
        }

        [Fact]
        public void CardIdentityAndCapabilities()
        {
            Assert.Equal("SIM-0002", Com.Device_GetSerialNumber(1));
            Assert.Equal("Simulated USB basic card", Com.Device_GetCardName(1));
            // Every value is passed by ref and filled in; the rate outputs are then compared with
            // the card's own Info rather than with fixed numbers.
            int adW = 0, adR = 0, ad = 0, daW = 0, daR = 0, da = 0, ctW = 0, ctR = 0, ct = 0, ttlW = 0, ttlR = 0, ttl = 0;
            Com.Device_GetCardAttributeInfos(1, ref adW, ref adR, ref ad, ref daW, ref daR, ref da, ref ctW, ref ctR, ref ct, ref ttlW, ref ttlR, ref ttl);
            // For card 1 the pairs read AD 16 and 8, DA 16 and 2, CT 32 and 2, and TTL 8 and 8.
            Assert.Equal(new[] { 16, 8, 16, 2, 32, 2, 8, 8 }, new[] { adW, ad, daW, da, ctW, ct, ttlW, ttl });
            Assert.Equal(new[] { Card(1).Info.ADSampleRate, Card(1).Info.DASampleRate, Card(1).Info.CTSampleRate, Card(1).Info.TTLSampleRate }, new[] { adR, daR, ctR, ttlR });
            int processor = 0, controller = 0, hardware = 0, software = 0;
            Com.Device_GetCardVersionInfos(0, ref processor, ref controller);
            Com.Device_GetHW_SW_Extensions(0, ref hardware, ref software);
            Assert.Equal((Card(0).Info.MeasureProcessorVersion, Card(0).Info.ControllerVersion), (processor, controller));
            Assert.Equal(((int)Card(0).GetHardwareExtensions(), (int)Card(0).GetSoftwareExtensions()), (hardware, software));
            // Only card 1 reports a high-speed USB link.
            Assert.True(Com.Device_IsUSBHighSpeed(1));
            Assert.False(Com.Device_IsUSBHighSpeed(0));
            Assert.Equal(typeof(MAI).Assembly.GetName().Version.ToString(), Com.Device_GetMAILibVersion(0));
            Assert.Equal(Card(0).GetWDMDriverVersion(), Com.Device_GetWDMDriverVersion(0));
            Assert.Equal((16, 4, 4, 16), (Com.AD_GetNumberOfHWChannels(0), Com.DA_GetNumberOfHWChannels(0), Com.CT_GetNumberOfHWChannels(0), Com.TTL_GetNumberOfHWChannels(0)));
            // Only IDs 0 and 1 exist, so card 2 throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => Com.Device_GetCardName(2));
        }

        [Fact]
        public void CardSetup()
        {
            // Each setting must show up on the MAIDevice, with the COM enums under C mapped to the
            // library enums of the same names.
            Com.Device_ConfigCard(0, C.ExternTriggerMode.Clock, C.SignalEdge.Falling, true);
            Com.Device_SetRunningMode(0, C.RunningMode.Slave);
            Com.Device_SetStreamingMode(0, true);
            Com.Device_ConfigMeasure(0);
            MAIDevice card = Card(0);
            Assert.Equal((ExternTriggerMode.Clock, SignalEdge.Falling, true), (card.TriggerExtern, card.ExternEdge, card.DifferentialMeasurement));
            Assert.Equal(RunningMode.Slave, card.RunningMode);
            Assert.True(card.StreamingMode && card.IsMeasureConfigured);

            Com.AD_AddChannelToList(0, 0, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true);
            Com.DA_AddChannelToList(0, 0);
            Com.TTL_AddChannelToList(0, 0, true, C.TTLDigitalType.Word);
            Com.CT_FrequencyCounter(0, 0, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
            // One entry of each kind goes in first, so that clearing all lists at once is seen to
            // empty each of the four.
            Com.Device_ClearAllChannelLists(0);
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Com.AD_GetChannelListSize(0), Com.DA_GetChannelListSize(0), Com.TTL_GetChannelListSize(0), Com.CT_GetChannelListSize(0) });
        }

        [Fact]
        public void WholeCardMeasurementStartsAndStopsEveryClock()
        {
            Com.Device_ClearAllChannelLists(0);
            // Even with every list empty, starting the whole card runs the AD, counter and TTL
            // clocks.
            Com.Device_StartMeasure(0);
            Thread.Sleep(50);
            Com.Device_StopMeasure(0);
            int[] counts = { Com.AD_GetNumberOfValues(0), Com.CT_GetNumberOfValues(0), Com.TTL_GetNumberOfValues(0) };
            // At 1000 Hz, 50 ms gives about 50 values, and the bound of 40 leaves room for timer
            // slack.
            Assert.All(counts, n => Assert.True(n >= 40));
            // After the stop the counts must no longer grow, so a second read 20 ms later must
            // match the first.
            Thread.Sleep(20);
            Assert.Equal(counts, new[] { Com.AD_GetNumberOfValues(0), Com.CT_GetNumberOfValues(0), Com.TTL_GetNumberOfValues(0) });
        }

        [Fact]
        public void PrivateFlash()
        {
            // Writing 3 bytes leaves the rest of the 256-byte area at 0xFF, and clearing sets
            // every byte back to 0xFF; content goes in as null and comes back filled.
            Com.Device_PrivateFlashDataWrite(1, new byte[] { 7, 8, 9 });
            byte[] content = null;
            Com.Device_PrivateFlashDataRead(1, ref content);
            Assert.Equal(256, content.Length);
            Assert.Equal(new byte[] { 7, 8, 9, 0xFF }, content.Take(4));
            Com.Device_PrivateFlashDataClear(1);
            Com.Device_PrivateFlashDataRead(1, ref content);
            Assert.All(content, b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void AudioAndLoopTestSettings()
        {
            // The high-pass filter is set per AD channel (here 2), while the filter response is
            // stored in DFFilterResponses under the index given (here 1).
            Com.Device_Audio_ADToggleHPFilter(0, 2, true);
            Com.Device_Audio_ADToggleHPFilterResponse(0, 1, C.DFFilterResponse.LowGroupDelay);
            Com.Device_Audio_DAToggleLoopbackMode(0, true);
            Com.Device_Audio_DAToggleMonauralMode(0, true);
            Assert.True(Card(0).ADChannels[2].AudioHighPassFilter);
            Assert.Equal(DFFilterResponse.LowGroupDelay, Card(0).ADChannels.DFFilterResponses[1]);
            Assert.True(Card(0).DAChannels.ADLoopBackMode && Card(0).DAChannels.MonauralAudio);
        }

        [Fact]
        public void SingleADReadsSeeTheDAVoltage()
        {
            Loopback(0);
            Com.DA_WriteChannelVoltage(0, 1, 2.5);
            // The 2.5 V written to DA 1 reads back on AD 1 within one step, and raw 8192 is 2.5 ×
            // 32768 / 10.
            Assert.Equal(2.5, Com.AD_ReadSingleVoltage(0, 1, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true), Code);
            Assert.Equal(8192, Com.AD_ReadSingleValue(0, 1, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true));
        }

        [Fact]
        public void ADChannelListAndStream()
        {
            Loopback(0);
            Com.DA_WriteChannelVoltage(0, 0, 1.25);
            Com.AD_AddChannelToList(0, 0, C.OversamplingMode.x16, C.GainFactor.x2, true);
            Assert.Equal(1, Com.AD_GetChannelListSize(0));
            // The x16 oversampling passed through the COM call must be stored on measurement
            // channel 0 of the library.
            Assert.Equal(OversamplingMode.x16, Card(0).ADChannels.GetMeasurementChannel(0).Oversampling);
            Com.AD_SetFrequency(0, 2000);
            Assert.Equal(2000, Com.AD_GetFrequency(0));
            Com.AD_StartMeasure(0);
            // 60 ms at 2000 Hz is about 120 values, and the bound of 100 allows for slack.
            Thread.Sleep(60);
            Com.AD_StopMeasure(0);
            int n = Com.AD_GetNumberOfValues(0);
            Assert.True(n >= 100);
            // Pipe level is the percentage of a 65536-value pipe that is filled; for example, 120
            // values give about 0.183 %, compared to 6 places.
            Assert.Equal(100.0 * n / 65536, Com.AD_GetStreamPipeLevel(0), 6);
            Assert.All(Com.AD_ReadDataAsVoltage(0, 0, 10), v => Assert.Equal(1.25, v, Code));
            // Gain x2 doubles the raw value, so 1.25 V × 2 × 3276.8 gives 8192 steps, while the
            // voltage read still gives 1.25 V.
            Assert.All(Com.AD_ReadDataAsRawValues(0, 0, 10), raw => Assert.Equal(8192, raw));
            double[] scaled = new double[5];
            int[] rawValues = null;
            // The return value is the number of values read; scaled arrives with room for 5, and
            // rawValues arrives null and comes back filled.
            Assert.Equal(5, Com.AD_ReadDataBoth(0, 0, 5, ref scaled, ref rawValues));
            Assert.Equal(Enumerable.Repeat(8192, 5), rawValues);
            Assert.All(scaled, v => Assert.Equal(1.25, v, Code));
            // Each read removes the values it returned, so 10 + 10 + 5 leaves 25 fewer.
            Assert.Equal(n - 25, Com.AD_GetNumberOfValues(0));
            Com.AD_ClearChannelList(0);
            Assert.Equal(0, Com.AD_GetChannelListSize(0));
            // Sets the AD clock back to 1000 Hz for the tests that follow.
            Com.AD_SetFrequency(0, 1000);
        }

        [Fact]
        public void PerformMeasurementFillsEveryRow()
        {
            Loopback(0);
            // AD 0 sees the -3 V on DA 0, and PWM 0 at 1000 Hz drives counter 0, so the last
            // sample of each row is known in advance.
            Com.DA_WriteChannelVoltage(0, 0, -3);
            Com.AD_AddChannelToList(0, 0, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true);
            Com.PWM_PreparePWMOutput(0, 0, 1000, 50);
            Com.PWM_Enable(0);
            Com.CT_FrequencyCounter(0, 0, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
            Com.TTL_AddChannelToList(0, 0, true, C.TTLDigitalType.Word);
            double[,] ad = null;
            int[,] ct = null;
            int[] ttl = null;
            // The arrays arrive null and come back with one row per listed channel and 500
            // columns; TTL comes back as a single row of 500.
            Com.AD_PerformMeasurement(0, 500, ref ad, ref ct, ref ttl);
            Assert.Equal((1, 500), (ad.GetLength(0), ad.GetLength(1)));
            Assert.Equal((1, 500), (ct.GetLength(0), ct.GetLength(1)));
            Assert.Equal(500, ttl.Length);
            Assert.Equal(-3, ad[0, 499], Code);
            Assert.Equal(1000, ct[0, 499]);
        }

        [Fact]
        public void PerformMeasurement_RowsOnlyForSynchronousCountersInListOrder_CopyStopsAtNumberOfValues()
        {
            Loopback(0);
            // In loopback AD 5 sees DA 1, just as AD 6 sees DA 2 in SingleDAOutput, so the 4 V on
            // DA 1 is read on AD 5.
            Com.DA_WriteChannelVoltage(0, 1, 4);
            Com.AD_AddChannelToList(0, 5, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true);
            Com.PWM_PreparePWMOutput(0, 2, 500, 50);
            Com.PWM_PreparePWMOutput(0, 3, 2000, 50);
            Com.PWM_Enable(0);
            // Counter 0 is not AD-synchronous, so it gets no row; the synchronous counters get
            // rows in the order they were added, counter 3 (2000 Hz) first and counter 2 (500 Hz)
            // second.
            Com.CT_FrequencyCounter(0, 0, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, false);
            Com.CT_FrequencyCounter(0, 3, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
            Com.CT_FrequencyCounter(0, 2, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
            double[,] ad = null;
            int[,] ct = null;
            // No TTL channel is listed, so the one-element array passed in must come back
            // unchanged.
            int[] ttl = { 42 };
            Com.AD_PerformMeasurement(0, 300, ref ad, ref ct, ref ttl);
            Assert.Equal(new[] { 2000, 500 }, new[] { ct[0, 0], ct[1, 299] });
            Assert.Equal(4, ad[0, 299], Code);
            Assert.Equal(new[] { 42 }, ttl);
        }

        [Fact]
        public void PerformMeasurement_CountersAloneAreReadOnTheADClock()
        {
            Loopback(0);
            // With only a counter listed, ad stays null but the counter row is still filled, and
            // its last value is the 250 Hz of PWM 1.
            Com.PWM_PreparePWMOutput(0, 1, 250, 50);
            Com.PWM_Enable(0);
            Com.CT_FrequencyCounter(0, 1, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
            double[,] ad = null;
            int[,] ct = null;
            int[] ttl = null;
            Com.AD_PerformMeasurement(0, 300, ref ad, ref ct, ref ttl);
            Assert.Null(ad);
            Assert.Equal(250, ct[0, 299]);
        }

        [Fact]
        public void PerformMeasurement_WithNoActiveChannelTheArraysStayAsPassed()
        {
            // With card 1's lists cleared, no array is replaced or created, so ad and ttl keep
            // their references and ct stays null.
            Com.Device_ClearAllChannelLists(1);
            double[,] ad = new double[1, 1];
            int[,] ct = null;
            int[] ttl = new int[3];
            double[,] adBefore = ad;
            int[] ttlBefore = ttl;
            Com.AD_PerformMeasurement(1, 100, ref ad, ref ct, ref ttl);
            Assert.Same(adBefore, ad);
            Assert.Null(ct);
            Assert.Same(ttlBefore, ttl);
        }

        [Fact]
        public void SpectrumOfTheStream()
        {
            Loopback(0);
            Com.DA_WriteChannelVoltage(0, 0, 1);
            Com.AD_AddChannelToList(0, 0, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true);
            Com.AD_StartMeasure(0);
            Thread.Sleep(100);
            Com.AD_StopMeasure(0);
            // The spectrum of AD list entry 0 has 33 bins; a constant 1 V puts 64 into bin 0 and
            // nothing into bin 1.
            double[] spectrum = Com.FFT_ReadData_ByReference(0, 0);
            Assert.Equal(33, spectrum.Length);
            Assert.Equal(64, spectrum[0], 0.01);
            Assert.Equal(0, spectrum[1], 0.01);
            // Only entry 0 exists, so asking for entry 1 throws a plain Exception, and its message
            // is checked exactly.
            Exception error = Assert.Throws<Exception>(() => Com.FFT_ReadData_ByReference(0, 1));
            Assert.Equal("MesskanalReferenz invalid", error.Message);
        }

        [Fact]
        public void IEPE()
        {
            Com.AD_SetIEPE(1, 3, C.IEPEMode.AC_SE_IEPE_on, true);
            Assert.Equal((IEPEMode.AC_SE_IEPE_on, true), (Card(1).ADChannels[3].IEPEMode, Card(1).ADChannels[3].IEPE20dBGain));
            // The reset returns channel 3 to DC_SE_IEPE_off and turns the 20 dB gain off.
            Com.AD_Reset_ALL_IEPE(1);
            Assert.Equal((IEPEMode.DC_SE_IEPE_off, false), (Card(1).ADChannels[3].IEPEMode, Card(1).ADChannels[3].IEPE20dBGain));
        }

        [Fact]
        public void SingleDAOutput()
        {
            Loopback(0);
            // Raw -16384 on DA 2 is -16384 × 10 / 32768 = -5 V, read on AD 6; then 7.5 V reads
            // back on AD 2 as 24576.
            Com.DA_WriteChannelRaw(0, 2, -16384);
            Assert.Equal(-5, Com.AD_ReadSingleVoltage(0, 6, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true), Code);
            Com.DA_WriteChannelVoltage(0, 2, 7.5);
            Assert.Equal(24576, Com.AD_ReadSingleValue(0, 2, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true));
        }

        [Fact]
        public void DAStream()
        {
            Loopback(0);
            Com.DA_AddChannelToList(0, 3);
            Assert.Equal(1, Com.DA_GetChannelListSize(0));
            // Entry 0 starts with 4096 free FIFO places, and the 4094 raw values leave 2 free.
            Assert.Equal(4096, Com.DA_GetFifoState(0, 0));
            Assert.Equal(4094, Com.DA_WriteRawData(0, 0, new int[4094], false));
            // With false, three values that do not all fit are refused and 0 is returned; with
            // true, the 2 that fit are taken, which leaves no free place.
            Assert.Equal(0, Com.DA_WriteScaledData(0, 0, new[] { 1.0, 2.0, 3.0 }, false));
            Assert.Equal(2, Com.DA_WriteScaledData(0, 0, new[] { 1.0, 2.0, 3.0 }, true));
            Assert.Equal(0, Com.DA_GetFifoState(0, 0));
            Com.DA_SetFrequency(0, 1e6);
            Assert.Equal(1e6, Com.DA_GetFrequency(0));
            // At 1 MHz, 50 ms empties the FIFO again, and the last value written, 2.0 V, stays on
            // DA 3 for AD 3 to read.
            Com.DA_StartOutput(0);
            Thread.Sleep(50);
            Com.DA_StopOutput(0);
            Assert.Equal(4096, Com.DA_GetFifoState(0, 0));
            Assert.Equal(2, Com.AD_ReadSingleVoltage(0, 3, C.OversamplingMode.Disabled, C.GainFactor.Disabled, true), Code);
            Com.DA_ClearChannelList(0);
            Assert.Equal(0, Com.DA_GetChannelListSize(0));
        }

        [Fact]
        public void CounterSetup_ModeComesFromTheEntrysHardwareChannel()
        {
            Com.Device_ClearAllChannelLists(0);
            // Entry 2 is an impulse counter on hardware channel 3, but the later increment counter
            // on the same channel sets its mode, so it reports INCREMENTALCOUNTER.
            Com.CT_PeriodCounter(0, 2, C.SignalEdge.Rising, false, C.CounterResolution.Default100ns);
            Com.CT_FrequencyCounter(0, 0, C.SignalEdge.Rising, C.FrequencyCTResolution._10Hz, false);
            Com.CT_ImpulsConter(0, 3, 5, C.ImpulseDirection.Down, C.SignalEdge.Rising, false);
            Com.CT_PlusewidthCounter(0, 1, C.SignalEdge.Falling, false, C.CounterResolution.Default100ns);
            Com.CT_IncrementCounter(0, 3, C.SignalEdge.Rising, false, C.HWResetMode.Disabled, C.IncCtrHWResetEdge.Level, C.InterpolationMode.Quad, false);
            Assert.Equal(5, Com.CT_GetChannelListSize(0));
            Assert.Equal(new[] { C.CounterMode.PERIODCOUNTER, C.CounterMode.FREQUENCYCOUNTER, C.CounterMode.INCREMENTALCOUNTER, C.CounterMode.PULSEWIDTHCOUNTER },
                new[] { 0, 1, 2, 3 }.Select(i => Com.CT_GetMeasurementChannelMode(0, i)));
            Com.PWM_PreparePWMOutput(0, 2, 500, 50);
            Com.PWM_Enable(0);
            // PWM 2 at 500 Hz has a 2 ms period: 20000 ticks of 100 ns, or 100000 ticks of 20 ns
            // once channel 2 is set to LessOrEqual20ns.
            Assert.Equal(20000, Com.CT_ReadSingleValue(0, 0));
            Com.CT_SetResolution(0, 2, C.CounterResolution.LessOrEqual20ns);
            Assert.Equal(100000, Com.CT_ReadSingleValue(0, 0));
            Com.CT_ClearChannelList(0);
            Assert.Equal(0, Com.CT_GetChannelListSize(0));
        }

        [Fact]
        public void CounterMeasurement()
        {
            Com.Device_ClearAllChannelLists(0);
            // 1234 Hz counted at 100 Hz resolution reads 1200 in every sample and in a single
            // read.
            Com.PWM_PreparePWMOutput(0, 1, 1234, 25);
            Com.PWM_Enable(0);
            Com.CT_FrequencyCounter(0, 1, C.SignalEdge.Rising, C.FrequencyCTResolution._100Hz, false);
            Com.CT_SetFrequency(0, 500);
            Assert.Equal(500, Com.CT_GetFrequency(0));
            Com.CT_StartMeasure(0);
            Thread.Sleep(60);
            Com.CT_StopMeasure(0);
            int n = Com.CT_GetNumberOfValues(0);
            // 60 ms at 500 Hz is about 30 values.
            Assert.True(n >= 25);
            Assert.Equal(n, Com.CT_GetNumberOfValuesForChannel(0, 0));
            Assert.Equal(100.0 * n / 65536, Com.CT_GetStreamPipeLevel(0), 6);
            Assert.Equal(Enumerable.Repeat(1200, 10), Com.CT_ReadData(0, 0, 10));
            // The channel's count drops by the 10 values read.
            Assert.Equal(n - 10, Com.CT_GetNumberOfValuesForChannel(0, 0));
            Assert.Equal(1200, Com.CT_ReadSingleValue(0, 0));
            // Sets the counter clock back to 1000 Hz for the tests that follow.
            Com.CT_SetFrequency(0, 1000);
        }

        [Fact]
        public void PWMAndFMOutputSeenByTheCounter()
        {
            Com.Device_ClearAllChannelLists(0);
            Com.PWM_PreparePWMOutput(0, 2, 1000, 25);
            Com.PWM_PrepareFMOutput(0, 3, 200, 50);
            Com.CT_PlusewidthCounter(0, 2, C.SignalEdge.Rising, false, C.CounterResolution.Default100ns);
            Com.CT_FrequencyCounter(0, 3, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, false);
            Com.PWM_Enable(0);
            // A pulse width of 25 % of 1 ms is 250 µs, or 2500 steps of 100 ns, and 40 % gives
            // 4000; the FM output reads as its frequency, first 200 Hz and then 300 Hz.
            Assert.Equal((2500, 200), (Com.CT_ReadSingleValue(0, 0), Com.CT_ReadSingleValue(0, 1)));
            Com.PWM_WriteNewPWMRatio(0, 2, 40);
            Com.PWM_WriteNewFMRatio(0, 3, 300);
            Assert.Equal((4000, 300), (Com.CT_ReadSingleValue(0, 0), Com.CT_ReadSingleValue(0, 1)));
            Com.PWM_Disable(0);
            // With PWM disabled both counters read 0.
            Assert.Equal((0, 0), (Com.CT_ReadSingleValue(0, 0), Com.CT_ReadSingleValue(0, 1)));
        }

        [Fact]
        public void SSI()
        {
            Com.SSI_Config(0, true, C.SignalEdge.Falling, C.SSIMode.Active, 250000, C.SignalEdge.Rising);
            Com.SSI_SetBitWidth(0, 25);
            MAISSIControl ssi = Card(0).SSIControl;
            // Every SSI argument must be stored on SSIControl, with the frequency and the bit
            // width as uint.
            Assert.Equal((true, SignalEdge.Falling, SSIMode.Active, 250000u, SignalEdge.Rising, 25u), (ssi.Reset, ssi.ResetEdge, ssi.Mode, ssi.ClockFrequency, ssi.Edge, ssi.BitWidth));
        }

        [Fact]
        public void SingleTTLLinesAndPorts()
        {
            Com.TTL_SetChannelDirection(1, 3, C.IODirection.Output);
            Com.TTL_SetChannelDirection(1, 4, C.IODirection.Input);
            Assert.Equal(C.IODirection.Output, Com.TTL_GetChannelDirection(1, 3));
            Com.TTL_WriteBit(1, 3, C.IOBitState.High);
            Com.TTL_WriteBit(1, 4, C.IOBitState.High);
            Assert.Equal((C.IOBitState.High, C.IOBitState.Low), (Com.TTL_ReadBit(1, 3), Com.TTL_ReadBit(1, 4)));
            Com.TTL_SetChannelDirection(1, 5, C.IODirection.Output);
            Com.TTL_WritePort(1, 0, 0xFF);
            Assert.Equal(0x28, Com.TTL_ReadPort(1, 0) & 0x38);
        }

        [Fact]
        public void TTLStream()
        {
            Com.Device_ClearAllChannelLists(0);
            Com.TTL_SetChannelDirection(0, 9, C.IODirection.Output);
            Com.TTL_WriteBit(0, 9, C.IOBitState.High);
            Com.TTL_AddChannelToList(0, 0, false, C.TTLDigitalType.Byte);
            Assert.Equal(1, Com.TTL_GetChannelListSize(0));
            Assert.Equal(TTLDigitalType.Byte, Card(0).GetTTLChannel(0).DigitalType);
            Com.TTL_SetFrequency(0, 2000);
            Assert.Equal(2000, Com.TTL_GetFrequency(0));
            Com.Device_StartMeasure(0);
            Thread.Sleep(50);
            Com.Device_StopMeasure(0);
            int n = Com.TTL_GetNumberOfValues(0);
            // 50 ms at 2000 Hz is about 100 values.
            Assert.True(n >= 80);
            Assert.Equal(100.0 * n / 65536, Com.TTL_GetStreamPipeLevel(0), 6);
            int word = Com.TTL_ReadPort(0, 0) | Com.TTL_ReadPort(0, 1) << 8;
            Assert.Equal(Enumerable.Repeat(word, 5), Com.TTL_ReadData(0, 5));
            Assert.Equal(0x200, word & 0x200);
            Com.TTL_ClearChannelList(0);
            Assert.Equal(0, Com.TTL_GetChannelListSize(0));
            Com.TTL_SetFrequency(0, 1000);
        }

        [Fact]
        public void CounterAndTTLReads_LargeValuesComeBackNegative_NullStaysNull()
        {
            Com.Device_ClearAllChannelLists(0);
            Com.PWM_Disable(0);
            // With PWM off the impulse counter stays at its start value of -2, and that value
            // comes back as -2 in the int array.
            Com.CT_ImpulsConter(0, 0, -2, C.ImpulseDirection.Up, C.SignalEdge.Rising, false);
            Com.TTL_AddChannelToList(0, 0, false, C.TTLDigitalType.Word);
            Com.CT_StartMeasure(0);
            Thread.Sleep(20);
            Com.CT_StopMeasure(0);
            Assert.Equal(new[] { -2, -2 }, Com.CT_ReadData(0, 0, 2));
            // Asking for more values than are held takes all of them, and a further read then
            // returns null, for the counters and for TTL alike.
            Com.CT_ReadData(0, 0, 100000);
            Assert.Null(Com.CT_ReadData(0, 0, 1));
            Com.Device_StartMeasure(0);
            Com.Device_StopMeasure(0);
            Com.TTL_ReadData(0, 100000);
            Assert.Null(Com.TTL_ReadData(0, 1));
        }

        [Fact]
        public void USBBasicCardMakesEveryCounterADSynchronous()
        {
            // Card 1 makes every counter AD-synchronous whatever flag is passed, while card 0
            // follows the flag, so on card 0 only the last entry is synchronous.
            foreach (int card in new[] { 0, 1 })
            {
                Com.Device_ClearAllChannelLists(card);
                Com.CT_ImpulsConter(card, 0, 0, C.ImpulseDirection.Up, C.SignalEdge.Rising, false);
                Com.CT_FrequencyCounter(card, 0, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, false);
                Com.CT_PeriodCounter(card, 0, C.SignalEdge.Rising, false, C.CounterResolution.Default100ns);
                Com.CT_PlusewidthCounter(card, 0, C.SignalEdge.Rising, false, C.CounterResolution.Default100ns);
                Com.CT_IncrementCounter(card, 0, C.SignalEdge.Rising, false, C.HWResetMode.Disabled, C.IncCtrHWResetEdge.Level, C.InterpolationMode.Single, false);
                Com.CT_FrequencyCounter(card, 1, C.SignalEdge.Rising, C.FrequencyCTResolution._1Hz, true);
                Assert.Equal(Enumerable.Repeat(card == 1, 5).Append(true), Card(card).CTChannels.GetMeasurementChannels().Select(c => c.IsADSync));
            }
        }
    }
}
