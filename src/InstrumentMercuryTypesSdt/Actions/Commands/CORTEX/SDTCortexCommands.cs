using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    public class SDTCmdGetExothermDownCommand : MercuryCommand
    {
        public SDTCmdGetExothermDownCommand() : base((uint)AddressIdSquid.CbGetExothermDownId)
        {
        }
    }

    public class SDTCmdGetExothermDownResponse : MercuryCommand
    {
        public SDTCmdGetExothermDownResponse() : base((uint)AddressIdSquid.CbGetExothermDownId)
        {
        }

        public MercuryExothermDirectionEnum ExothermDirection { get; set; }
    }

    public class SDTCmdSetExothermDownCommand : MercuryCommand
    {
        public SDTCmdSetExothermDownCommand() : base((uint)AddressIdSquid.CbSetExothermDownId)
        {
        }

        public MercuryExothermDirectionEnum ExothermDirection { get; set; }
    }

    public class SDTCmdGetThermocoupleTypeCommand : MercuryCommand
    {
        public SDTCmdGetThermocoupleTypeCommand() : base((uint)AddressIdSquid.CbGetThermocoupleTypeId)
        {
        }
    }

    public class SDTCmdGetThermocoupleTypeResponse : MercuryCommand
    {
        public SDTCmdGetThermocoupleTypeResponse() : base((uint)AddressIdSquid.CbGetThermocoupleTypeId)
        {
        }

        public MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }
    }

    public class SDTCmdSetThermocoupleTypeCommand : MercuryCommand
    {
        public SDTCmdSetThermocoupleTypeCommand() : base((uint)AddressIdSquid.CbSetThermocoupleTypeId)
        {
        }

        public MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }
    }

    public class SDTCmdIsHiResEnabledCommand : MercuryCommand
    {
        public SDTCmdIsHiResEnabledCommand() : base((uint)AddressIdSquid.CbIsHiResEnabledId)
        {
        }
    }

    public class SDTCmdIsHiResEnabledCommandResponse : MercuryCommand
    {
        public SDTCmdIsHiResEnabledCommandResponse() : base((uint)AddressIdSquid.CbIsHiResEnabledId)
        {
        }

        public bool IsEnabled { get; set; }
    }

    public class SDTCmdGetSampleModeCommand : MercuryCommand
    {
        public SDTCmdGetSampleModeCommand() : base((uint)AddressIdSquid.CbGetSampleModeId)
        {
        }
    }

    public class SDTCmdGetSampleModeResponse : MercuryCommand
    {
        public SDTCmdGetSampleModeResponse() : base((uint)AddressIdSquid.CbGetSampleModeId)
        {
        }

        public SampleModeEnum Mode { get; set; }
    }

    public class SDTCmdSetSampleModeCommand : MercuryCommand
    {
        public SDTCmdSetSampleModeCommand() : base((uint)AddressIdSquid.CbSetSampleModeId)
        {
        }

        public SampleModeEnum Mode { get; set; }
    }

    /// <summary>
    /// Reads the soft temperature limits; the instrument answers 1.01E+37 for a limit that was never set.
    /// </summary>
    public class SDTCmdGetSoftTempLimits : MercuryCommand
    {
        public SDTCmdGetSoftTempLimits() : base((uint)AddressIdSquid.CbGetSoftTempLimitsId)
        {
        }
    }

    public class SDTCmdGetSoftTempLimitsResponse : MercuryCommand
    {
        public SDTCmdGetSoftTempLimitsResponse() : base((uint)AddressIdSquid.CbGetSoftTempLimitsId)
        {
        }

        public float Low { get; set; }
        public float High { get; set; }
    }

    public class SDTCmdSetSoftTempLimits : MercuryCommand
    {
        public SDTCmdSetSoftTempLimits() : base((uint)AddressIdSquid.CbSetSoftTempLimitsId)
        {
        }

        public float Low { get; set; }
        public float High { get; set; }
    }
}
