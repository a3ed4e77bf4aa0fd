/*
 * Defines the procedure messages and the initial-weight queries for the SDT.
 * SDTCmdSetProcedureAction carries a whole MercuryProcedure under CbSetProcedureActionId. Its
 * protected constructor lets SDTCmdGetProcedureAction, and SDTCmdModifyProcedureCommand, reuse
 * that procedure body under a different id. The initial weight and initial reference weight each
 * have a request and a response that share one Get id.
 */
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
        /// <summary>
        /// Chains to the protected constructor with CbSetProcedureActionId (0x03010001), whose
        /// third byte is 0x01 rather than the 0x03 used by the other set ids.
        /// </summary>
        public SDTCmdSetProcedureAction() : this((uint)SdtAddressId.CbSetProcedureActionId)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the resulting id is the same as when no
        /// instrument is passed.
        /// </summary>
        public SDTCmdSetProcedureAction(IMercuryInstrument instrument) : this()
        {
        }

        /// <summary>
        /// Subclasses pass their own id through this constructor while keeping the segments and
        /// signal section inherited from MercuryProcedure.
        /// </summary>
        protected SDTCmdSetProcedureAction(uint id) : base(id)
        {
        }
    }

    /// <summary>
    /// Reads back the procedure last started.
    /// </summary>
    public class SDTCmdGetProcedureAction : SDTCmdSetProcedureAction
    {
        public SDTCmdGetProcedureAction() : base((uint)SdtAddressId.CbGetProcedureActionId)
        {
        }
    }

    /// <summary>
    /// The request and response share CbGetInitialWeightId (0x03000003). Neither class declares a
    /// property for the weight value itself.
    /// </summary>
    public class SDTCmdGetInitialWeightCommand : MercuryCommand
    {
        public SDTCmdGetInitialWeightCommand() : base((uint)SdtAddressId.CbGetInitialWeightId)
        {
        }
    }

    public class SDTCmdGetInitialWeightResponse : MercuryCommand
    {
        public SDTCmdGetInitialWeightResponse() : base((uint)SdtAddressId.CbGetInitialWeightId)
        {
        }
    }

    /// <summary>
    /// The reference-pan counterpart shares CbGetInitialRefWeightId (0x03000004) between its
    /// request and its response.
    /// </summary>
    public class SDTCmdGetInitialRefWeightCommand : MercuryCommand
    {
        public SDTCmdGetInitialRefWeightCommand() : base((uint)SdtAddressId.CbGetInitialRefWeightId)
        {
        }
    }

    public class SDTCmdGetInitialRefWeightResponse : MercuryCommand
    {
        public SDTCmdGetInitialRefWeightResponse() : base((uint)SdtAddressId.CbGetInitialRefWeightId)
        {
        }
    }
}
