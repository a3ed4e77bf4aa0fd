// Stand-in for the host program's Mercury instrument framework: procedure segments.
namespace CalroVex.InstrumentMercuryTypes.Segments
{
    public interface IInstrumentItemSegmentFactory
    {
    }

    /// <summary>
    /// The factory the host uses to create segments for the instrument in use.
    /// </summary>
    public static class InstrumentItemSegmentFactorySingleton
    {
        public static IInstrumentItemSegmentFactory SegmentFactory { get; set; }
    }

    public abstract class InstrumentItemSegment
    {
    }

    public enum OnOffEnum
    {
        OffOption,
        OnOption
    }

    public class MercuryEquilibrateSegment : InstrumentItemSegment
    {
        public float EquilibrateTemperature { get; set; }
    }

    public class MercuryRampSegment : InstrumentItemSegment
    {
        public float DegreesPerMinute { get; set; }
        public float FinalTemperature { get; set; }
    }

    public class MercuryIsothermalSegment : InstrumentItemSegment
    {
        public float IsothermTime { get; set; }
    }

    public class MercuryAbortSegment : InstrumentItemSegment
    {
        public int SignalToMonitor { get; set; }
        public bool AbortWhenLessThan { get; set; }
        public float Threshold { get; set; }
    }

    public class MercuryRepeatSegment : InstrumentItemSegment
    {
        public int RepeatIndex { get; set; }
        public uint Count { get; set; }
    }

    public class MercuryRepeatUntilSegment : InstrumentItemSegment
    {
        public int RepeatIndex { get; set; }
        public float ThresholdTemperature { get; set; }
    }

    public class MercuryHiResSegment : InstrumentItemSegment
    {
        public float Resolution { get; set; }
        public float Sensitivity { get; set; }
        public float RampRate { get; set; }
        public float FinalTemperature { get; set; }
    }

    public class MercuryDataOnOffSegment : InstrumentItemSegment
    {
        public OnOffEnum OnOff { get; set; }
    }

    public class MercuryModulateTemperatureSegment : InstrumentItemSegment
    {
        public float ModulationAmplitude { get; set; }
        public float ModulationPeriod { get; set; }
    }

    public class MercuryIncrementSegment : InstrumentItemSegment
    {
        public float IncrementAmount { get; set; }
    }
}
