using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SdtCyclicStandardProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for a cyclic standard procedure
        /// </summary>
        public SdtCyclicStandardProcedure() : this(25f, 20f, 10f, 1000f) { }

        /// <summary>
        /// Custom constructor to initialize the procedure with specific segment values
        /// </summary>
        /// <param name="equilTemp"></param>
        /// <param name="rampRate1"></param>
        /// <param name="rampRate2"></param>
        /// <param name="finalTemp"></param>
        public SdtCyclicStandardProcedure(float equilTemp, float rampRate1, float rampRate2, float finalTemp)
        {
            // Equilibration
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = equilTemp });

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = rampRate1,
                FinalTemperature = finalTemp
            });
            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = rampRate2,
                FinalTemperature = equilTemp
            });
            // Repeat Segment
            Add(new MercuryRepeatSegment()
            {
                RepeatIndex = 0,
                Count = 5
            });
                       
            // The second ramp returns to equilTemp, so each pass of the loop starts and ends at
            // the equilibration temperature. The repeat points at segment index 0 with Count 5.
            // With the defaults, a pass goes from 25 to 1000 at 20 degrees per minute and back at
            // 10.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Standard Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// TemplateType is what identifies this template as cyclic; the segment list alone does
        /// not.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTCyclic; } }
    }
}
