using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SdtHeatCoolHeatStandardProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for a heat-cool-heat standard procedure
        /// </summary>
        public SdtHeatCoolHeatStandardProcedure() : this(35f, 10f, 250f, 5f, 25f) { }

        /// <summary>
        /// Custom constructor to initialize the procedure with specific segment values
        /// </summary>
        /// <param name="startingTemp"></param>
        /// <param name="heatingRate"></param>
        /// <param name="upperTemp"></param>
        /// <param name="coolingRate"></param>
        /// <param name="lowerTemp"></param>
        public SdtHeatCoolHeatStandardProcedure(float startingTemp, float heatingRate, float upperTemp, float coolingRate, float lowerTemp)
        {
            // Standard SDT Block composition
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = startingTemp });

            // First heating

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = heatingRate,
                FinalTemperature = upperTemp
            });

            // Cooling section
           
            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = coolingRate,
                FinalTemperature = lowerTemp
            });

            // Second heating
            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = heatingRate,
                FinalTemperature = upperTemp
            });

                       
            // Both heating ramps reuse heatingRate and upperTemp, so the first and second heats
            // are identical and can be compared. Only the cooling ramp has its own rate and end
            // point. No equilibration sits between the ramps. With the defaults: 35, up to 250 at
            // 10, down to 25 at 5, up to 250 at 10.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        // Standard Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// The three-ramp shape is tied to SDTHeatCoolHeat here.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTHeatCoolHeat; } }
    }
}
