/*
 * Defines the messages that read and write the SDT's calibration constants. Each calibration has
 * up to three classes: a get request, a get response and a set command. All of them derive from
 * SDTCmdCalibrationCommand, which supplies only an id from SdtAddressId and a list of float
 * constants. A get request and its response are built with the same Get id, and the set command
 * uses the matching Set id. The furnace room temperature has only a get request and a response
 * here, with no set command.
 */
using System.Collections.Generic;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    /// <summary>
    /// The constants of one calibration: a set command carries them to the instrument, a get response brings them back.
    /// </summary>
    public abstract class SDTCmdCalibrationCommand : MercuryCommand
    {
        /// <summary>
        /// The constructor is protected and takes an SdtAddressId, so each subclass takes its id
        /// from the enum rather than from a raw number; the cast to uint happens once, here, before
        /// MercuryCommand stores it.
        /// </summary>
        protected SDTCmdCalibrationCommand(SdtAddressId id) : base((uint)id)
        {
        }

        /// <summary>
        /// Starts as an empty list rather than null, so a set command that is sent before any
        /// values are added carries zero constants. Nothing in these classes fixes how many values
        /// a calibration holds or what order they come in.
        /// </summary>
        public List<float> Constants { get; set; } = new List<float>();
    }

    /// <summary>
    /// The request inherits Constants like every class in this file, but nothing here fills it. Its
    /// id, CbGetEcalId = 0x03000101, is the same one its response below uses.
    /// </summary>
    public class SDTCmdGetEcalCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetEcalCommand() : base(SdtAddressId.CbGetEcalId)
        {
        }
    }

    /// <summary>
    /// This is built with the same id as SDTCmdGetEcalCommand, so the id alone cannot tell a
    /// request from its response; only the class type differs.
    /// </summary>
    public class SDTCmdGetEcalResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetEcalResponse() : base(SdtAddressId.CbGetEcalId)
        {
        }
    }

    /// <summary>
    /// The Set id 0x03030101 differs from the Get id 0x03000101 only in the third byte, 0x00
    /// becoming 0x03. The low word 0x0101 is shared, as in every get/set pair in this file.
    /// </summary>
    public class SDTCmdSetEcalCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetEcalCommand() : base(SdtAddressId.CbSetEcalId)
        {
        }
    }

    /// <summary>
    /// The room temperature triple follows the Ecal pattern, with get id 0x03000102 and set id
    /// 0x03030102.
    /// </summary>
    public class SDTCmdGetRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRoomTempCommand() : base(SdtAddressId.CbGetRoomTempId)
        {
        }
    }

    public class SDTCmdGetRoomTempResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRoomTempResponse() : base(SdtAddressId.CbGetRoomTempId)
        {
        }
    }

    public class SDTCmdSetRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetRoomTempCommand() : base(SdtAddressId.CbSetRoomTempId)
        {
        }
    }

    /// <summary>
    /// Only a get request and a response exist for the furnace room temperature. SdtAddressId has
    /// CbGetFurnaceRoomTempId (0x0300010B) but no Set value for it.
    /// </summary>
    public class SDTCmdGetFurnaceRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetFurnaceRoomTempCommand() : base(SdtAddressId.CbGetFurnaceRoomTempId)
        {
        }
    }

    public class SDTCmdGetFurnaceRoomTempResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetFurnaceRoomTempResponse() : base(SdtAddressId.CbGetFurnaceRoomTempId)
        {
        }
    }

    /// <summary>
    /// The weight calibration pair uses CbGetWeightCalibrationId (0x03000103). Its set command uses
    /// 0x03030103.
    /// </summary>
    public class SDTCmdGetWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetWeightCalibrationCommand() : base(SdtAddressId.CbGetWeightCalibrationId)
        {
        }
    }

    public class SDTCmdGetWeightCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetWeightCalibrationResponse() : base(SdtAddressId.CbGetWeightCalibrationId)
        {
        }
    }

    public class SDTCmdSetWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetWeightCalibrationCommand() : base(SdtAddressId.CbSetWeightCalibrationId)
        {
        }
    }

    /// <summary>
    /// The heat flow triple shares low word 0x0104: get 0x03000104, set 0x03030104.
    /// </summary>
    public class SDTCmdGetHeatFlowCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetHeatFlowCalibrationCommand() : base(SdtAddressId.CbGetHeatFlowCalibrationId)
        {
        }
    }

    public class SDTCmdGetHeatFlowCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetHeatFlowCalibrationResponse() : base(SdtAddressId.CbGetHeatFlowCalibrationId)
        {
        }
    }

    public class SDTCmdSetHeatFlowCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetHeatFlowCalibrationCommand() : base(SdtAddressId.CbSetHeatFlowCalibrationId)
        {
        }
    }

    /// <summary>
    /// The delta-T baseline triple uses low word 0x0105 for both its get and set ids.
    /// </summary>
    public class SDTCmdGetDeltaTBaselineCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDeltaTBaselineCalibrationCommand() : base(SdtAddressId.CbGetDeltaTBaselineCalibrationId)
        {
        }
    }

    public class SDTCmdGetDeltaTBaselineCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDeltaTBaselineCalibrationResponse() : base(SdtAddressId.CbGetDeltaTBaselineCalibrationId)
        {
        }
    }

    public class SDTCmdSetDeltaTBaselineCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDeltaTBaselineCalibrationCommand() : base(SdtAddressId.CbSetDeltaTBaselineCalibrationId)
        {
        }
    }

    /// <summary>
    /// The temperature calibration triple uses low word 0x0106.
    /// </summary>
    public class SDTCmdGetTemperatureCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetTemperatureCalibrationCommand() : base(SdtAddressId.CbGetTemperatureCalibrationId)
        {
        }
    }

    public class SDTCmdGetTemperatureCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetTemperatureCalibrationResponse() : base(SdtAddressId.CbGetTemperatureCalibrationId)
        {
        }
    }

    public class SDTCmdSetTemperatureCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetTemperatureCalibrationCommand() : base(SdtAddressId.CbSetTemperatureCalibrationId)
        {
        }
    }

    /// <summary>
    /// The KCell triple uses low word 0x0107. As in the others, the request, response and set
    /// classes add no members of their own.
    /// </summary>
    public class SDTCmdGetKCellCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetKCellCalibrationCommand() : base(SdtAddressId.CbGetKCellCalibrationId)
        {
        }
    }

    public class SDTCmdGetKCellCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetKCellCalibrationResponse() : base(SdtAddressId.CbGetKCellCalibrationId)
        {
        }
    }

    public class SDTCmdSetKCellCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetKCellCalibrationCommand() : base(SdtAddressId.CbSetKCellCalibrationId)
        {
        }
    }

    /// <summary>
    /// The reversing heat capacity triple uses low word 0x0108.
    /// </summary>
    public class SDTCmdGetRevHeatCapacityCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRevHeatCapacityCalibrationCommand() : base(SdtAddressId.CbGetRevHeatCapacityCalibrationId)
        {
        }
    }

    public class SDTCmdGetRevHeatCapacityCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRevHeatCapacityCalibrationResponse() : base(SdtAddressId.CbGetRevHeatCapacityCalibrationId)
        {
        }
    }

    public class SDTCmdSetRevHeatCapacityCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetRevHeatCapacityCalibrationCommand() : base(SdtAddressId.CbSetRevHeatCapacityCalibrationId)
        {
        }
    }

    /// <summary>
    /// The dual delta-T triple uses low word 0x0109, with get 0x03000109 and set 0x03030109.
    /// </summary>
    public class SDTCmdGetDualDeltaTCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualDeltaTCalibrationCommand() : base(SdtAddressId.CbGetDualDeltaTCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualDeltaTCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualDeltaTCalibrationResponse() : base(SdtAddressId.CbGetDualDeltaTCalibrationId)
        {
        }
    }

    public class SDTCmdSetDualDeltaTCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDualDeltaTCalibrationCommand() : base(SdtAddressId.CbSetDualDeltaTCalibrationId)
        {
        }
    }

    /// <summary>
    /// The dual weight triple is the last with a set command: get 0x0300010A, set 0x0303010A.
    /// </summary>
    public class SDTCmdGetDualWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualWeightCalibrationCommand() : base(SdtAddressId.CbGetDualWeightCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualWeightCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualWeightCalibrationResponse() : base(SdtAddressId.CbGetDualWeightCalibrationId)
        {
        }
    }

    public class SDTCmdSetDualWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDualWeightCalibrationCommand() : base(SdtAddressId.CbSetDualWeightCalibrationId)
        {
        }
    }
}
