using CalroVex.InstrumentMercury;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    /// <summary>
    /// The procedure the SDT runs; sent as the START command.
    /// </summary>
    public class SDTCmdSetProcedureAction : MercuryProcedure
    {
        public SDTCmdSetProcedureAction() : this((uint)AddressIdSquid.CbSetProcedureActionId)
        {
        }

        public SDTCmdSetProcedureAction(IMercuryInstrument instrument) : this()
        {
        }

        protected SDTCmdSetProcedureAction(uint id) : base(id)
        {
        }
    }

    /// <summary>
    /// Reads back the procedure last started.
    /// </summary>
    public class SDTCmdGetProcedureAction : SDTCmdSetProcedureAction
    {
        public SDTCmdGetProcedureAction() : base((uint)AddressIdSquid.CbGetProcedureActionId)
        {
        }
    }

    public class SDTCmdGetInitialWeightCommand : MercuryCommand
    {
        public SDTCmdGetInitialWeightCommand() : base((uint)AddressIdSquid.CbGetInitialWeightId)
        {
        }
    }

    public class SDTCmdGetInitialWeightResponse : MercuryCommand
    {
        public SDTCmdGetInitialWeightResponse() : base((uint)AddressIdSquid.CbGetInitialWeightId)
        {
        }
    }

    public class SDTCmdGetInitialRefWeightCommand : MercuryCommand
    {
        public SDTCmdGetInitialRefWeightCommand() : base((uint)AddressIdSquid.CbGetInitialRefWeightId)
        {
        }
    }

    public class SDTCmdGetInitialRefWeightResponse : MercuryCommand
    {
        public SDTCmdGetInitialRefWeightResponse() : base((uint)AddressIdSquid.CbGetInitialRefWeightId)
        {
        }
    }
}
