/*
 * Message classes for the SDT transducer. Each one passes its own fixed id to the MercuryCommand
 * constructor and adds the data that message carries. The responses carry the tare status,
 * pre-weigh status, pre-weigh data and furnace hours. The commands carry a tray and sensor
 * location, or the lists of pan numbers to tare or pre-weigh. The pan-type-for-tare command reuses
 * the general transducer command with nothing added.
 */
using System.Collections.Generic;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.Transducer
{
    public class SDTTransducerGetTareStatusResponse : MercuryCommand
    {
        public SDTTransducerGetTareStatusResponse() : base(0x03001004)
        {
        }

        public SDTTransducerTareStatus TareStatus { get; set; }
    }

    public class SDTTransducerGetPreWeighStatusResponse : MercuryCommand
    {
        public SDTTransducerGetPreWeighStatusResponse() : base(0x0300102C)
        {
        }

        public SDTTransducerPreWeighStatus PreWeighStatus { get; set; }
    }

    public class SDTTransducerGetPreWeighDataResponse : MercuryCommand
    {
        public SDTTransducerGetPreWeighDataResponse() : base(0x0300102D)
        {
        }

        public SDTTransducerPreWeighDataStatus PreWeighData { get; set; }
    }

    /// <summary>
    /// The furnace life status: the hours the furnace has run.
    /// </summary>
    public class SDTTransducerGetFurnaceLifeParametersResponse : MercuryCommand
    {
        public SDTTransducerGetFurnaceLifeParametersResponse() : base(0x0300102E)
        {
        }

        public float FurnaceHours { get; set; }
    }

    public class SDTTransducerSetTrayLocationTareTypeCommand : MercuryCommand
    {
        public SDTTransducerSetTrayLocationTareTypeCommand() : base(0x03031001)
        {
        }

        /// <summary>
        /// TrayLocation and SensorLocation together say which sensor position on which tray
        /// location the tare type applies to.
        /// </summary>
        public uint TrayLocation { get; set; }
        public MercurySensorLocation SensorLocation { get; set; }
    }

    /// <summary>
    /// The SDT's form of the transducer's set-pan-type-for-tare command.
    /// </summary>
    public class SDTTransducerSetPanTypeForTareCommand : MercuryTransducerSetPanTypeForTareCommand
    {
    }

    public class SDTTransducerSelectTrayLocationForTareCommand : MercuryCommand
    {
        public SDTTransducerSelectTrayLocationForTareCommand() : base(0x03031003)
        {
        }

        /// <summary>
        /// The list starts empty rather than null, so a command sent without adding any pans
        /// carries an empty list.
        /// </summary>
        public List<uint> PansToTare { get; set; } = new List<uint>();
    }

    public class SDTTransducerSelectTrayLocationForPreweighCommand : MercuryCommand
    {
        public SDTTransducerSelectTrayLocationForPreweighCommand() : base(0x03031004)
        {
        }

        /// <summary>
        /// The list starts empty rather than null, so pan numbers can be added straight away.
        /// </summary>
        public List<uint> PansToPreWeigh { get; set; } = new List<uint>();
    }
}
