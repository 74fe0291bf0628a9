// Stand-in for the card maker's library (see README): its enums, numbered as COMObject's enums of
// the same name are.
namespace Goldammer
{
    public enum CounterMode { UNDEFINED = -1, IMPULSECOUNTER = 0, FREQUENCYCOUNTER, PERIODCOUNTER, PULSEWIDTHCOUNTER, INCREMENTALCOUNTER, UPDOWNCOUNTER, INCEEXTTIMESTAMP, INCEEXTFLOWRATE }
    public enum CounterResolution { Default100ns = 0, LessOrEqual20ns = 1 }
    public enum DFFilterResponse { Classic = 0, LowGroupDelay = 1 }
    public enum ExternTriggerMode { Disabled = 0, Start = 1, Clock = 2 }
    public enum FrequencyCTResolution { _1Hz = 0, _10Hz, _100Hz, _1000Hz }
    public enum GainFactor { Disabled = 0, x2, x4, x8 }
    public enum HWResetMode { Disabled = 0, Level = 1, LevelExtended = 2, Edge = 3 }
    public enum IEPEMode { DC_SE_IEPE_off = 0, DC_Diff_IEPE_off = 1, AC_SE_IEPE_off = 2, AC_SE_IEPE_on = 3 }
    public enum IOBitState { Low, High }
    public enum IODirection { Input = 0, Output = 1 }
    public enum ImpulseDirection { Up = 0, Down = 1 }
    public enum IncCtrHWResetEdge { EdgeLevel = 0, Level = 1 }
    public enum InterpolationMode { Single = 0, Double = 1, Quad = 2 }
    public enum MeasurementChannelSyncMode { ADSynchronous = 0, Asynchronous = 1 }
    public enum OversamplingMode { Disabled = 0, x2, x4, x8, x16 }
    public enum RunningMode { Standalone, Master, Slave }
    public enum SSIMode { Passive, Active }
    public enum SignalEdge { Rising = 0, Falling = 1 }
    public enum TTLDigitalType { Bit = 0, Byte = 1, Word = 2 }
}
