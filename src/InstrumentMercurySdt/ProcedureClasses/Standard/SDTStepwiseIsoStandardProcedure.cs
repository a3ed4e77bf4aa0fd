using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standardized procedure for stepwise isothermal.
    /// </summary>
    internal class SDTStepwiseIsoStandardProcedure : SDTCmdSetProcedureAction
    {
        // Default constructor for a stepwise isothermal standard procedure
        public SDTStepwiseIsoStandardProcedure() : this(20f, 1000f, 1f, 0.05f) { }
     /// <summary>
     /// Custom procedure template where the user can input values to control specified segment parameters
     /// </summary>
     /// <param name="heatingRate"></param>
     /// <param name="upperTemp"></param>
     /// <param name="enterIsoWeightChange"></param>
     /// <param name="exitIsoWeightChange"></param>
        public SDTStepwiseIsoStandardProcedure(float heatingRate, float upperTemp, float enterIsoWeightChange, float exitIsoWeightChange)
        {
            // Abort segment monitoring the weight signal against the entry threshold
            Add(new MercuryAbortSegment
            {
                SignalToMonitor = 1,
                AbortWhenLessThan = false,
                Threshold = enterIsoWeightChange
            });

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = heatingRate,
                FinalTemperature = upperTemp
            });

            // Abort segment monitoring the weight signal against the exit threshold
            Add(new MercuryAbortSegment
            {
                SignalToMonitor = 1,
                AbortWhenLessThan = true,
                Threshold = exitIsoWeightChange
            });

            // Isothermal segment
            Add(new MercuryIsothermalSegment { IsothermTime = 1000f, });

            // Continue to heat until max temperature is reached
            Add(new MercuryRepeatUntilSegment
            {
                RepeatIndex = 0,
                ThresholdTemperature = upperTemp
            });

            // The fundamental list is added here and again by GetProcedureOfType, whose distinct
            // pass drops the repeat. A procedure built directly, outside that method, gets only
            // this list.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
        }

        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// This stays SdtStepwiseIso even though GetProcedureOfType builds this class for
        /// MercuryProcedureType.StepwiseDesorptionProcedure.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SdtStepwiseIso; } }
    }
}
