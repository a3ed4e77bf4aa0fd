// Stand-in for the host program's Mercury instrument framework: statuses the instrument raises.
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypes.Statuses
{
    public class MercuryStatus : MercuryCommand, IMercuryStatus
    {
        public MercuryStatus(uint id) : base(id)
        {
        }
    }

    /// <summary>
    /// Raised when the instrument has carried out an action; routed by the action's Id.
    /// </summary>
    public class MercuryActionStatus : MercuryStatus
    {
        public MercuryActionStatus() : base(0x03020001)
        {
        }

        public IInstrumentItem Command { get; set; }
    }

    /// <summary>
    /// The real-time signals, indexed by signal id.
    /// </summary>
    public class MercuryRealTimeSignalsStatus : MercuryStatus
    {
        public const int SignalCount = 256;

        public MercuryRealTimeSignalsStatus() : base(0x03020100)
        {
        }

        public float[] SignalList { get; set; } = new float[SignalCount];
    }
}

namespace CalroVex.InstrumentMercuryTypes.Statuses.AutoSampler
{
    public class MercuryASStatus : MercuryStatus
    {
        public MercuryASStatus() : base(0x03022001)
        {
        }

        public int SampleReturnLocation { get; set; }
        public int ReferenceReturnLocation { get; set; }
    }
}
