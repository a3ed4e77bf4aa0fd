using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard
{
    /// <summary>
    /// Standard procedure template that blends preset segments and allows user editing, for use in SDTs.
    /// </summary>
    internal class SDTTempStandardVerificationProcedure : SDTCmdSetProcedureAction
    {
        /// <summary>
        /// Default constructor for a SDTTemp standard procedure
        /// </summary>
        public SDTTempStandardVerificationProcedure() : this(10f, 105f, 185f) { }

        /// <summary>
        /// Primary constructor
        /// </summary>
        /// <param name="rampRate"></param>
        /// <param name="lowerTemperature"></param>
        /// <param name="upperTemperature"></param>
        public SDTTempStandardVerificationProcedure(float rampRate, float lowerTemperature, float upperTemperature)
        {
            // Standard SDT Block composition
            Add(new MercuryEquilibrateSegment { EquilibrateTemperature = lowerTemperature });

            // Ramp Segment
            Add(new MercuryRampSegment
            {
                DegreesPerMinute = rampRate,
                FinalTemperature = upperTemperature
            });

            // Fundamental signals go in first and the Temperature/Kcell calibration list is added
            // on top of them. Both lists contain 103, so the section is handed that ID twice. 25,
            // 88 and 173 are added only by the second list.
            SignalSection.AddList(SdtSignalLists.FundamentalList);
            SignalSection.AddList(SdtSignalLists.TemperatureKCellCalibration);
        }

        // Overrides
        public override bool IsCalibration { get { return false; } }
        /// <summary>
        /// IsCalibration stays false even though calibration signals are collected, because this
        /// template counts as a verification run.
        /// </summary>
        public override MercuryProcedureType TemplateType { get { return MercuryProcedureType.SDTTempVerification; } }
    }
}
