using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SdtRampBlendingStandardProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for a ramp blending standard procedure
        /// </summary>
        public SdtRampBlendingStandardProcedure() : this(25f, 20f, 1000f, 5f) { }

        /// <summary>
        /// Creates the procedure with the given final temperature and default values for the other segments
        /// </summary>
        /// <param name="upperTemp"></param>
        public SdtRampBlendingStandardProcedure(float upperTemp) : this(25f, 20f, upperTemp, 5f) { }

        /// <summary>
        /// Custom constructor to initialize the procedure with specific segment values
        /// </summary>
        /// <param name="startingTemp"></param>
        /// <param name="rampRate"></param>
        /// <param name="finalTemp"></param>
        /// <param name="isoTime"></param>
        public SdtRampBlendingStandardProcedure(float startingTemp, float rampRate, float finalTemp, float isoTime)
        {
            // Equilibration
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = startingTemp });

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = rampRate,
                FinalTemperature = finalTemp
            });

            // Isothermal Segment
            Add(new MercuryIsothermalSegment { IsothermTime = isoTime });
                       
            // The single-argument constructor changes only the final temperature and keeps 25, 20
            // and 5. For example, 600 gives: equilibrate at 25, ramp at 20 per minute to 600, then
            // hold for 5. The hold has no temperature of its own, so it stays at finalTemp.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Standard Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// This shares SDTRamp with SdtRampStandardProcedure, so TemplateType alone cannot tell the
        /// two apart. Only the trailing isothermal segment differs.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTRamp; } }
    }
}
