using System.Collections.Generic;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    /// <summary>
    /// The constants of one calibration: a set command carries them to the instrument, a get response brings them back.
    /// </summary>
    public abstract class SDTCmdCalibrationCommand : MercuryCommand
    {
        protected SDTCmdCalibrationCommand(AddressIdSquid id) : base((uint)id)
        {
        }

        public List<float> Constants { get; set; } = new List<float>();
    }

    public class SDTCmdGetEcalCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetEcalCommand() : base(AddressIdSquid.CbGetEcalId)
        {
        }
    }

    public class SDTCmdGetEcalResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetEcalResponse() : base(AddressIdSquid.CbGetEcalId)
        {
        }
    }

    public class SDTCmdSetEcalCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetEcalCommand() : base(AddressIdSquid.CbSetEcalId)
        {
        }
    }

    public class SDTCmdGetRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRoomTempCommand() : base(AddressIdSquid.CbGetRoomTempId)
        {
        }
    }

    public class SDTCmdGetRoomTempResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRoomTempResponse() : base(AddressIdSquid.CbGetRoomTempId)
        {
        }
    }

    public class SDTCmdSetRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetRoomTempCommand() : base(AddressIdSquid.CbSetRoomTempId)
        {
        }
    }

    public class SDTCmdGetFurnaceRoomTempCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetFurnaceRoomTempCommand() : base(AddressIdSquid.CbGetFurnaceRoomTempId)
        {
        }
    }

    public class SDTCmdGetFurnaceRoomTempResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetFurnaceRoomTempResponse() : base(AddressIdSquid.CbGetFurnaceRoomTempId)
        {
        }
    }

    public class SDTCmdGetWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetWeightCalibrationCommand() : base(AddressIdSquid.CbGetWeightCalibrationId)
        {
        }
    }

    public class SDTCmdGetWeightCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetWeightCalibrationResponse() : base(AddressIdSquid.CbGetWeightCalibrationId)
        {
        }
    }

    public class SDTCmdSetWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetWeightCalibrationCommand() : base(AddressIdSquid.CbSetWeightCalibrationId)
        {
        }
    }

    public class SDTCmdGetHeatFlowCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetHeatFlowCalibrationCommand() : base(AddressIdSquid.CbGetHeatFlowCalibrationId)
        {
        }
    }

    public class SDTCmdGetHeatFlowCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetHeatFlowCalibrationResponse() : base(AddressIdSquid.CbGetHeatFlowCalibrationId)
        {
        }
    }

    public class SDTCmdSetHeatFlowCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetHeatFlowCalibrationCommand() : base(AddressIdSquid.CbSetHeatFlowCalibrationId)
        {
        }
    }

    public class SDTCmdGetDeltaTBaselineCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDeltaTBaselineCalibrationCommand() : base(AddressIdSquid.CbGetDeltaTBaselineCalibrationId)
        {
        }
    }

    public class SDTCmdGetDeltaTBaselineCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDeltaTBaselineCalibrationResponse() : base(AddressIdSquid.CbGetDeltaTBaselineCalibrationId)
        {
        }
    }

    public class SDTCmdSetDeltaTBaselineCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDeltaTBaselineCalibrationCommand() : base(AddressIdSquid.CbSetDeltaTBaselineCalibrationId)
        {
        }
    }

    public class SDTCmdGetTemperatureCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetTemperatureCalibrationCommand() : base(AddressIdSquid.CbGetTemperatureCalibrationId)
        {
        }
    }

    public class SDTCmdGetTemperatureCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetTemperatureCalibrationResponse() : base(AddressIdSquid.CbGetTemperatureCalibrationId)
        {
        }
    }

    public class SDTCmdSetTemperatureCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetTemperatureCalibrationCommand() : base(AddressIdSquid.CbSetTemperatureCalibrationId)
        {
        }
    }

    public class SDTCmdGetKCellCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetKCellCalibrationCommand() : base(AddressIdSquid.CbGetKCellCalibrationId)
        {
        }
    }

    public class SDTCmdGetKCellCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetKCellCalibrationResponse() : base(AddressIdSquid.CbGetKCellCalibrationId)
        {
        }
    }

    public class SDTCmdSetKCellCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetKCellCalibrationCommand() : base(AddressIdSquid.CbSetKCellCalibrationId)
        {
        }
    }

    public class SDTCmdGetRevHeatCapacityCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRevHeatCapacityCalibrationCommand() : base(AddressIdSquid.CbGetRevHeatCapacityCalibrationId)
        {
        }
    }

    public class SDTCmdGetRevHeatCapacityCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetRevHeatCapacityCalibrationResponse() : base(AddressIdSquid.CbGetRevHeatCapacityCalibrationId)
        {
        }
    }

    public class SDTCmdSetRevHeatCapacityCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetRevHeatCapacityCalibrationCommand() : base(AddressIdSquid.CbSetRevHeatCapacityCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualDeltaTCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualDeltaTCalibrationCommand() : base(AddressIdSquid.CbGetDualDeltaTCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualDeltaTCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualDeltaTCalibrationResponse() : base(AddressIdSquid.CbGetDualDeltaTCalibrationId)
        {
        }
    }

    public class SDTCmdSetDualDeltaTCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDualDeltaTCalibrationCommand() : base(AddressIdSquid.CbSetDualDeltaTCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualWeightCalibrationCommand() : base(AddressIdSquid.CbGetDualWeightCalibrationId)
        {
        }
    }

    public class SDTCmdGetDualWeightCalibrationResponse : SDTCmdCalibrationCommand
    {
        public SDTCmdGetDualWeightCalibrationResponse() : base(AddressIdSquid.CbGetDualWeightCalibrationId)
        {
        }
    }

    public class SDTCmdSetDualWeightCalibrationCommand : SDTCmdCalibrationCommand
    {
        public SDTCmdSetDualWeightCalibrationCommand() : base(AddressIdSquid.CbSetDualWeightCalibrationId)
        {
        }
    }
}
