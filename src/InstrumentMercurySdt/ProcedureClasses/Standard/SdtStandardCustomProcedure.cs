/*
 * Sets up a user-defined SDT procedure template that adds no segments of its own, only the
 * fundamental signal list, and reports itself as not a calibration.
 */
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    internal class SdtStandardCustomProcedure : SDTCmdSetProcedureAction
    {
        // Constructor

        public SdtStandardCustomProcedure()
        {           
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// Marks this template as user-defined rather than one of the preset standard types.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTUserDefined; } }
    }
}
