using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Calibrations
{
    /// <summary>
    /// SdtBaselineCalibrationProcedure
    /// </summary>
	public class SdtBaselineCalibrationProcedure : SDTCmdSetProcedureAction
    {
        #region Constructor
        /// <summary>
        /// Instrument-only constructor - sets up the procedure with default params
        /// </summary>
        /// <param name="instrument"></param>
        public SdtBaselineCalibrationProcedure(IMercuryInstrument instrument) : base (instrument)
        {
            const float rampRate            = 20F;
            const  float lowerTemperature   = 25.0F;
            const  float upperTemperature   = 1000.0F;

            // With the defaults the ramp covers 1000 - 25 = 975 degrees at 20 per minute, which is
            // 48.75 minutes after equilibration.
            SetupProcedure(rampRate, lowerTemperature, upperTemperature); 
        }

        /// <summary>
        /// actual constructor - with instrument & specified params
        /// </summary>
        public SdtBaselineCalibrationProcedure(IMercuryInstrument instrument, float rampRate, 
            float lowerTemperature, float upperTemperature) : base(instrument)
        {
            SetupProcedure(rampRate, lowerTemperature, upperTemperature); 
        }

        /// <summary>
        /// Both constructors use this, so default and custom runs build the same segment sequence.
        /// Values are passed through unchecked.
        /// </summary>
        private void SetupProcedure(float rampRate, float lowerTemperature, float upperTemperature)
        {
            //set segments of the procedure
            Add(new MercuryEquilibrateSegment{EquilibrateTemperature = lowerTemperature});
            // This must follow the equilibrate segment because the ramp starts from
            // lowerTemperature. A lowerTemperature above upperTemperature is not rejected here.
            Add(new MercuryRampSegment {DegreesPerMinute = rampRate, FinalTemperature = upperTemperature});

            //Signals
            SignalSection.AddList(SdtSignalLists.FundamentalList);
            // Baseline signals are recorded alongside the fundamental list, not in place of it.
            SignalSection.AddList(SdtSignalLists.BaselineCalibration);
        }

        #endregion

        #region Properties

		/// <summary>
		/// Is this Procedure a Calibration procedure?
		/// </summary>
		public override bool IsCalibration
		{
			get { return true; }
		}

        /// <summary>
        /// Hardware template type for this procedure, must match Hardware first segment description in database
        /// </summary>
        public override MercuryProcedureType TemplateType
        {
            get { return MercuryProcedureType.BaseLineCal; }
        }
        #endregion
    }
}
