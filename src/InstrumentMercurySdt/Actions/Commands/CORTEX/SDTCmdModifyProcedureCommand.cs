using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;

namespace CalroVex.InstrumentMercurySdt.Actions.Commands.CORTEX
{
    /// <summary>
    /// The procedure as modified while it runs: sent to set it, and the response that reads it back.
    /// </summary>
    public class SDTCmdModifyProcedureCommand : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Uses the set-modified-procedure address. The same type is also registered as the
        /// response of the modified-procedure get, so it carries both the procedure sent and the
        /// one read back.
        /// </summary>
        public SDTCmdModifyProcedureCommand() : base((uint)SdtAddressId.CbSetModifiedProcedureActionId)
        {
        }
    }

    /// <summary>
    /// Reads back the modified procedure.
    /// </summary>
    public class SDTCmdGetModifiedProcedureAction : MercuryGenericGet
    {
        /// <summary>
        /// Plain get on the get-modified-procedure address, named after this class.
        /// </summary>
        public SDTCmdGetModifiedProcedureAction()
            : base((uint)SdtAddressId.CbGetModifiedProcedureActionId, nameof(SDTCmdGetModifiedProcedureAction))
        {
        }
    }
}
