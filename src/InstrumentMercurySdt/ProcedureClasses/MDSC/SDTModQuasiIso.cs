using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.MDSC
{
    internal class SdtDscQuasiIsothermalModulatedProcedure : SDTCmdSetProcedureAction
	{
        #region Constructors 

		/// <summary>
		/// no parameter constructor - calls overloaded constructor with default params
		/// </summary>
		public SdtDscQuasiIsothermalModulatedProcedure() : this(0.5F,  60F, 50F, 10F, 1F, 21) {}

		/// <summary>
		/// actual constructor with specified parameters
		/// </summary>
		/// <param name="modulationAmplitude"></param>
		/// <param name="modulationPeriod"></param>
		/// <param name="isothermalTemp"></param>
		/// <param name="isothermalTime"></param>
		/// <param name="tempIncrement"></param>
		/// <param name="numberOfIncrements"></param>
		public SdtDscQuasiIsothermalModulatedProcedure( float modulationAmplitude, float modulationPeriod, float isothermalTemp, 
			float isothermalTime, float tempIncrement, uint numberOfIncrements)
		{
			//set segments of the procedure

			//turn off the data, prior to starting the equilibrate segment
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OffOption });

			this.Add(new MercuryEquilibrateSegment { EquilibrateTemperature = isothermalTemp });
			this.Add(new MercuryModulateTemperatureSegment
			         	{
			         		ModulationAmplitude = modulationAmplitude,
			         		ModulationPeriod = modulationPeriod
			         	});
			// This settle lasts five modulation periods and runs before data is turned on. The
			// default 60 gives 5.0.
			this.Add(new MercuryIsothermalSegment { IsothermTime =  5.0F * modulationPeriod / 60.0F });

			//turn the data back on at the end of the isothermal time period
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OnOption });

			// This is the recorded hold at the current step, 10 by default.
			this.Add(new MercuryIsothermalSegment { IsothermTime = isothermalTime });

			// Data is turned off before each increment so the temperature step itself is not
			// recorded.
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OffOption });
			// Each pass raises the isothermal temperature by tempIncrement. By default it starts
			// at 50 and steps by 1.
			this.Add(new MercuryIncrementSegment { IncrementAmount = tempIncrement });

			// RepeatIndex is a fixed segment position, so adding or removing any segment before it
			// changes where each repeat resumes. Count is uint, so it cannot be negative. The
			// default is 21.
			this.Add(new MercuryRepeatSegment
			             {
			             	RepeatIndex = 4,
			             	Count = numberOfIncrements
			             });

			//set the signals that should be recorded during this procedure
			this.SignalSection.AddList( SdtSignalLists.FundamentalList);
		}

        #endregion

        #region Properties 

		/// <summary>
		/// IsCalibration
		/// </summary>
		public override  bool  IsCalibration
		{
			get  { return false; }
		}

		/// <summary>
		/// TemplateType
		/// </summary>
		public override MercuryProcedureType  TemplateType
		{
			get { return MercuryProcedureType.ConvQuasiIsoDummy; }
		}
        #endregion
	} // end class SdtDscQuasiIsothermalModulatedProcedure
}
