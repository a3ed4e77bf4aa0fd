using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.Calibrations
{
    /// <summary>
    /// SdtRevCpCalibrationProcedure
    /// </summary>
    public class SdtRevCpCalibrationProcedure : SDTCmdSetProcedureAction
    {
        #region Constructor
        /// <summary>
        /// Instrument-only constructor - sets up the procedure with default params
        /// </summary>
        /// <param name="instrument"></param>
        public SdtRevCpCalibrationProcedure(IMercuryInstrument instrument) : base(instrument)
        {
            // The defaults give a slow ramp: 1500 - 200 = 1300 degrees at 2 per minute takes 650
            // minutes, with a 10-unit hold on each side.
            const float rampRate                    = 2F;
            const float lowerTemperature            = 200.0F;
            const float upperTemperature            = 1500.0F;
            const float isothermalTime              = 10.0F;
            const float modulationPeriod            = 200.0F;
            const float modulationAmplitude         = 1.0F;

            SetupProcedure(rampRate, lowerTemperature, upperTemperature, isothermalTime, modulationPeriod, modulationAmplitude);
        }

        /// <summary>
        /// actual constructor - with instrument & specified params
        /// </summary>
        public SdtRevCpCalibrationProcedure(IMercuryInstrument instrument, float rampRate, 
            float lowerTemperature, float upperTemperature, float isothermalTime, float modulationPeriod,
            float modulationAmplitude) : base(instrument)
        {
            SetupProcedure(rampRate, lowerTemperature, upperTemperature, isothermalTime, modulationPeriod, modulationAmplitude);
        }

        /// <summary>
        /// Data stays off through equilibration and the first hold, so only the run after the fixed
        /// settle is recorded. Reordering the DataOnOff segments changes what is captured.
        /// </summary>
        private void SetupProcedure(float rampRate, float lowerTemperature, float upperTemperature, float isothermalTime, float modulationPeriod, float modulationAmplitude)
        {
            //set segments of the procedure

            //turn off the data, prior to starting the equilibrate segment
            Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OffOption });

            Add(new MercuryEquilibrateSegment {EquilibrateTemperature = lowerTemperature});
            // Modulation starts only after equilibration at lowerTemperature.
            Add(new MercuryModulateTemperatureSegment
            {
                ModulationAmplitude = modulationAmplitude,
                ModulationPeriod = modulationPeriod
            });

            // This is fixed at 5 whatever modulationPeriod is, unlike the modulated procedures,
            // which hold for 5 * modulationPeriod / 60.
            Add(new MercuryIsothermalSegment { IsothermTime = 5.0F });

            //Start recording data
            Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OnOption });

            Add(new MercuryIsothermalSegment { IsothermTime = isothermalTime });
            Add(new MercuryRampSegment { DegreesPerMinute = rampRate, FinalTemperature = upperTemperature });

            // The same isothermalTime is used for both holds, so changing it lengthens the run
            // twice.
            Add(new MercuryIsothermalSegment { IsothermTime = isothermalTime });

            //Signals
            SignalSection.AddList(SdtSignalLists.FundamentalList);
            SignalSection.Add(103);     //Cp Temp Cal Constant
            SignalSection.Add(154);     //Reverse Cp Temp Cal Constant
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
            get { return MercuryProcedureType.CpReverseTempCal; }
        }
        #endregion
    } 
}
