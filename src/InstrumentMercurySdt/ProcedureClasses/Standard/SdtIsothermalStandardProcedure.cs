using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SdtIsothermalStandardProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for an isothermal standard procedure
        /// </summary>
        public SdtIsothermalStandardProcedure() : this(200f, 100f) { }

        /// <summary>
        /// Custom constructor to initialize the procedure with specific segment values
        /// </summary>
        /// <param name="startTemp"></param>
        /// <param name="isoTime"></param>
        public SdtIsothermalStandardProcedure(float startTemp, float isoTime)
        {
            // Standard SDT Block composition
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = startTemp });
            // Isothermal Segment
            Add(new MercuryIsothermalSegment { IsothermTime = isoTime });
           
            // The isothermal segment is given only a time, never a temperature. The held
            // temperature is whatever the equilibration at startTemp reached. The defaults are 200
            // and a hold of 100.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Standard Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// Isothermal has its own TemplateType, separate from the ramp templates.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTIsothermal; } }
    }
}
