using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.MTGA
{
    internal class SdtTGQuasiIsothermalModulatedProcedure : SDTCmdSetProcedureAction
	{
        #region Constructors 

		/// <summary>
		/// no parameter constructor - calls actual constructor - with default params
		/// </summary>
		public SdtTGQuasiIsothermalModulatedProcedure() : this(0.5F, 60F, 50F, 10F) { }

		/// <summary>
		/// actual constructor - with specified params
		/// </summary>
		/// <param name="modulationAmplitude"></param>
		/// <param name="modulationPeriod"></param>
		/// <param name="isothermalTemp"></param>
		/// <param name="isothermalTime"></param>
		public SdtTGQuasiIsothermalModulatedProcedure( float modulationAmplitude, float modulationPeriod, 
			float isothermalTemp, float isothermalTime)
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
			// This is an unrecorded settle of five periods. The default period of 60 gives 5.0.
			this.Add(new MercuryIsothermalSegment { IsothermTime = 5.0F * modulationPeriod / 60.0F });

			//turn the data back on at the end of the isothermal time period
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OnOption });
			// There is only one isothermal step, with no increment or repeat as in the DSC
			// quasi-isothermal procedure, so the programmed temperature stays at isothermalTemp.
			// The defaults are amplitude 0.5, period 60, temperature 50 and a hold of 10.
			this.Add(new MercuryIsothermalSegment { IsothermTime = isothermalTime });

			//set the signals that should be recorded during this procedure
			this.SignalSection.AddList(SdtSignalLists.FundamentalList);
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
			get { return MercuryProcedureType.TGQuasiIsoDummy; }
		}
        #endregion
	} //end class SdtTGQuasiIsothermalModulatedProcedure
}
