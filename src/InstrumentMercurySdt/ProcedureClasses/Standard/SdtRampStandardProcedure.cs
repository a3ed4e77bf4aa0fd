using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SdtRampStandardProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for a ramp standard procedure
        /// </summary>
        public SdtRampStandardProcedure() : this(25f, 20f, 1000f) { }

        /// <summary>
        /// Custom constructor to initialize the procedure with specific segment values
        /// </summary>
        /// <param name="startingTemp"></param>
        /// <param name="rampRate"></param>
        /// <param name="finalTemp"></param>
        public SdtRampStandardProcedure(float startingTemp, float rampRate, float finalTemp)
        {
            // Equilibration
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = startingTemp });

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = rampRate,
                FinalTemperature = finalTemp
            });
                       
            // With the defaults this equilibrates at 25 and ramps at 20 degrees per minute to
            // 1000. Nothing holds or cools after the ramp.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Standard Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// This is the same TemplateType as the ramp-blending template.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTRamp; } }
    }
}
