using System.Collections.Generic;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentSupport.TrayAndPans;

namespace CalroVex.InstrumentMercuryTypesSdt.Statuses
{
    /// <summary>
    /// The tray locations as the transducer knows them for taring.
    /// </summary>
    public class SDTTransducerTareStatus : MercuryStatus
    {
        public SDTTransducerTareStatus() : base(0x03021003)
        {
        }

        public List<MercuryTareStatusItem> TareItems { get; set; } = new List<MercuryTareStatusItem>();
    }

    /// <summary>
    /// The pans being tared and the tare cycles left; all zero when the tare has ended.
    /// </summary>
    public class SDTTransducerTareStateChangeStatus : MercuryStatus
    {
        public SDTTransducerTareStateChangeStatus() : base(0x03021004)
        {
        }

        public uint TareCyclesRemaining { get; set; }
        public uint SamplePanId { get; set; }
        public uint ReferencePanId { get; set; }
    }

    public class SDTTransducerPreWeighStatus : MercuryStatus
    {
        public SDTTransducerPreWeighStatus() : base(0x0302100D)
        {
        }

        public PreWeightState PreWeightState { get; set; }
        public int CurrentSamplePanPreWeighing { get; set; }
        public int CurrentReferencePanPreWeighing { get; set; }
        public int CyclesRemaining { get; set; }
    }

    /// <summary>
    /// The pre-weigh result of every tray location.
    /// </summary>
    public class SDTTransducerPreWeighDataStatus : MercuryStatus
    {
        public SDTTransducerPreWeighDataStatus() : base(0x0302100E)
        {
        }

        public List<IPreWeighPan> PreWeighItems { get; set; } = new List<IPreWeighPan>();
    }
}
