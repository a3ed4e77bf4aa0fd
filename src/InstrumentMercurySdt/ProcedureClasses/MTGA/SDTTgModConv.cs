using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.MTGA
{
    internal class SdtTgaConventionalModulatedProcedure : SDTCmdSetProcedureAction
	{
        #region Constructors 

		/// <summary>
		/// no parameter constructor - calls actual constructor
		/// </summary>
		public SdtTgaConventionalModulatedProcedure() : this(1.0F, 60F, 3F, 50F, 200F) { }

		/// <summary>
		/// actual constructor with specified parameters
		/// </summary>
		/// <param name="modulationAmplitude"></param>
		/// <param name="modulationPeriod"></param>
		/// <param name="rampRate"></param>
		/// <param name="startTemp"></param>
		/// <param name="finalTemp"></param>
		public SdtTgaConventionalModulatedProcedure( float modulationAmplitude, float modulationPeriod, 
			float rampRate, float startTemp, float finalTemp)
		{
			//set segments of the procedure

			//turn off the data, prior to starting the equilibrate segment
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OffOption });

			this.Add(new MercuryEquilibrateSegment { EquilibrateTemperature = startTemp });
			this.Add(new MercuryModulateTemperatureSegment
			         	{
			         		ModulationAmplitude = modulationAmplitude,
			         		ModulationPeriod = modulationPeriod
			         	});
			// This is a five-period unrecorded settle. The default 60-second period gives 5 * 60 /
			// 60 = 5.0.
			this.Add(new MercuryIsothermalSegment { IsothermTime = 5.0F * modulationPeriod / 60.0F });

			//turn the data back on at the end of the isothermal time period
			this.Add(new MercuryDataOnOffSegment { OnOff = OnOffEnum.OnOption });

			// The defaults ramp from 50 to 200 at 3 per minute, which gives 50 recorded minutes.
			this.Add(new MercuryRampSegment
			         	{
			         		DegreesPerMinute = rampRate,
			         		FinalTemperature = finalTemp
			         	});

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
			// The segment sequence matches the DSC conventional modulated procedure, so only this
			// template type tells the two apart.
			get { return MercuryProcedureType.TGConvModTempDummy; }
		}
        #endregion
	} //end class SdtTgaConventionalModulatedProcedure
}
