/*
 * Defines the messages for several instrument-wide SDT settings: exotherm direction, thermocouple
 * type, the hi-res flag, sample mode and soft temperature limits. Each setting has a get request
 * with no payload and a get response built with the same Get id. Settable settings also have a set
 * command under the Set id, and it holds the same typed property as the response. The hi-res flag
 * has only a query and a response, because SdtAddressId has no Set id for it.
 */
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    public class SDTCmdGetExothermDownCommand : MercuryCommand
    {
        public SDTCmdGetExothermDownCommand() : base((uint)SdtAddressId.CbGetExothermDownId)
        {
        }
    }

    /// <summary>
    /// The response carries the direction read back. SDTCmdSetExothermDownCommand holds the same
    /// enum type for writing, so a value read here can be assigned straight into the set command.
    /// </summary>
    public class SDTCmdGetExothermDownResponse : MercuryCommand
    {
        public SDTCmdGetExothermDownResponse() : base((uint)SdtAddressId.CbGetExothermDownId)
        {
        }

        public MercuryExothermDirectionEnum ExothermDirection { get; set; }
    }

    public class SDTCmdSetExothermDownCommand : MercuryCommand
    {
        public SDTCmdSetExothermDownCommand() : base((uint)SdtAddressId.CbSetExothermDownId)
        {
        }

        public MercuryExothermDirectionEnum ExothermDirection { get; set; }
    }

    public class SDTCmdGetThermocoupleTypeCommand : MercuryCommand
    {
        public SDTCmdGetThermocoupleTypeCommand() : base((uint)SdtAddressId.CbGetThermocoupleTypeId)
        {
        }
    }

    /// <summary>
    /// The response and the set command both use MercuryThermocoupleTypeEnum, under ids 0x03000011
    /// and 0x03030011.
    /// </summary>
    public class SDTCmdGetThermocoupleTypeResponse : MercuryCommand
    {
        public SDTCmdGetThermocoupleTypeResponse() : base((uint)SdtAddressId.CbGetThermocoupleTypeId)
        {
        }

        public MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }
    }

    public class SDTCmdSetThermocoupleTypeCommand : MercuryCommand
    {
        public SDTCmdSetThermocoupleTypeCommand() : base((uint)SdtAddressId.CbSetThermocoupleTypeId)
        {
        }

        public MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }
    }

    /// <summary>
    /// This is a query only: CbIsHiResEnabledId (0x03000012) has no Set partner, so this flag
    /// cannot be changed through these messages.
    /// </summary>
    public class SDTCmdIsHiResEnabledCommand : MercuryCommand
    {
        public SDTCmdIsHiResEnabledCommand() : base((uint)SdtAddressId.CbIsHiResEnabledId)
        {
        }
    }

    public class SDTCmdIsHiResEnabledCommandResponse : MercuryCommand
    {
        public SDTCmdIsHiResEnabledCommandResponse() : base((uint)SdtAddressId.CbIsHiResEnabledId)
        {
        }

        /// <summary>
        /// The answer arrives as a plain bool; on a new instance it defaults to false.
        /// </summary>
        public bool IsEnabled { get; set; }
    }

    public class SDTCmdGetSampleModeCommand : MercuryCommand
    {
        public SDTCmdGetSampleModeCommand() : base((uint)SdtAddressId.CbGetSampleModeId)
        {
        }
    }

    public class SDTCmdGetSampleModeResponse : MercuryCommand
    {
        public SDTCmdGetSampleModeResponse() : base((uint)SdtAddressId.CbGetSampleModeId)
        {
        }

        /// <summary>
        /// Holds SingleSample or DualSample. The set command below uses the same enum, under id
        /// 0x03030013.
        /// </summary>
        public SampleModeEnum Mode { get; set; }
    }

    public class SDTCmdSetSampleModeCommand : MercuryCommand
    {
        public SDTCmdSetSampleModeCommand() : base((uint)SdtAddressId.CbSetSampleModeId)
        {
        }

        public SampleModeEnum Mode { get; set; }
    }

    /// <summary>
    /// Reads the soft temperature limits; the instrument answers 1.01E+37 for a limit that was never set.
    /// </summary>
    public class SDTCmdGetSoftTempLimits : MercuryCommand
    {
        public SDTCmdGetSoftTempLimits() : base((uint)SdtAddressId.CbGetSoftTempLimitsId)
        {
        }
    }

    public class SDTCmdGetSoftTempLimitsResponse : MercuryCommand
    {
        public SDTCmdGetSoftTempLimitsResponse() : base((uint)SdtAddressId.CbGetSoftTempLimitsId)
        {
        }

        /// <summary>
        /// The limits arrive as two separate floats with no check here that Low is below High. A
        /// limit that was never set holds the value noted in the summary above, not a real
        /// temperature.
        /// </summary>
        public float Low { get; set; }
        public float High { get; set; }
    }

    public class SDTCmdSetSoftTempLimits : MercuryCommand
    {
        public SDTCmdSetSoftTempLimits() : base((uint)SdtAddressId.CbSetSoftTempLimitsId)
        {
        }

        /// <summary>
        /// Both limits are written together in one command, so changing one means sending the other
        /// as well. Nothing in this class checks their order or range.
        /// </summary>
        public float Low { get; set; }
        public float High { get; set; }
    }
}
