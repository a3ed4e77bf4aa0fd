/*
 * Defines a non-calibration hi-res run made of one hi-res segment, recording the fundamental
 * signal list. The parameterless constructor supplies resolution 4.0, sensitivity 1.0, ramp rate
 * 50 and final temperature 1000.
 */
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses.HighRes
{
    internal class SDTHiResDynamicStandardProcedure : SDTCmdSetProcedureAction
	{
        #region Constructors 

        /// <summary>
        /// no parameter constructor
        /// </summary>
        public SDTHiResDynamicStandardProcedure() : 
            this(4.0F, 1.0F, 50.0F, 1000.0F) { }

        /// <summary>
        /// standard constructor
        /// </summary>
        public SDTHiResDynamicStandardProcedure(float resolution, float sensitivity, float rampRate, float finalTemperature)
        {
            // This segment is the whole program, so the four arguments fully determine how the run
            // heats.
            this.Add(new MercuryHiResSegment
                {
                    Resolution = resolution,
                    Sensitivity = sensitivity,
                    RampRate = rampRate,
                    FinalTemperature = finalTemperature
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
			// Reports the dynamic hi-res template; the constant hi-res procedure builds the same
			// segment layout but reports HiResTempDummy and defaults to a negative resolution.
			get { return MercuryProcedureType.HiResDynamicTempDummy; }
		}
        #endregion
	} //end class SDTHiResDynamicStandardProcedure
}
