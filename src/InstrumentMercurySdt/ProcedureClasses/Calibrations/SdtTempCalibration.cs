using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Calibrations
{
    /// <summary>
    /// SdtTempCalibrationProcedure
    /// </summary>
    internal class SdtTempCalibrationProcedure : SDTCmdSetProcedureAction
    {
        #region Constructor
        /// <summary>
        /// No parameter constructor - calls overload constructor with default params
        /// </summary>
        public SdtTempCalibrationProcedure() : this(10F, 105.0F, 185.0F)
        { }

        /// <summary>
        /// This is the constructor to call if you have a temp calibration procedure that has different
        /// temperature range.
        /// </summary>
        /// <param name="rampRate"></param>
        /// <param name="lowerTemperature"></param>
        /// <param name="upperTemperature"></param>
        public SdtTempCalibrationProcedure(float rampRate, float lowerTemperature, float upperTemperature)
        {
            //set segments of the procedure
        	Add(new MercuryEquilibrateSegment{EquilibrateTemperature = lowerTemperature});
			// The defaults ramp from 105 to 185 at 10 per minute, which is 80 degrees in 8
			// minutes, starting where the equilibrate segment left the temperature.
			Add(new MercuryRampSegment{ DegreesPerMinute = rampRate, FinalTemperature = upperTemperature});

            //Signals
            SignalSection.AddList(SdtSignalLists.FundamentalList);
            // Unlike the other calibrations here, this procedure takes no instrument. It records
            // CalibrationSignals on top of the fundamental list.
            SignalSection.AddList(SdtSignalLists.CalibrationSignals);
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
            get { return MercuryProcedureType.TempCal; }
        }
        #endregion
    } // class SdtTempCalibrationProcedure
}
