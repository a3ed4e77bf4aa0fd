using System.Collections.Generic;

namespace CalroVex.InstrumentMercurySdt.ProcedureClasses
{
    /// <summary>
    /// The collection of signal lists specific to the SDT Subinstrument
    /// </summary>
    public static class SdtSignalLists
    {
        /// <summary>
        /// The list of SDT Fundamental Signals
        /// </summary>
        public static List<int> FundamentalList = new List<int>
        {
            54,/*Temperature Signal*/
            103,/*Heat Flow Work Signal*/
            65,/*SDT Weight Signal*/
            66,/*SDT Weight 2 Signal*/
            55,/*Weight Change Signal*/
            57,/*Differential Weight Change Signal*/
            58,/*Differential Weight Signal*/
            62        /*Last Displacement Signal*/
        };

        /// <summary>
        /// The list of SDT Fundamental Extended Signals
        /// </summary>
        public static List<int> FundamentalExtended = new List<int>
        {
            22,/*Time*/
            25, /*Heat Flow*/
        };

        /// <summary>
        /// The list of Fundamental Dual Sample Signals
        /// </summary>
        public static List<int> FundamentalDualSampleList = new List<int>
        {
            45,/* Sample Temperature*/
            50,/* Reference Temperature*/
            41,/* Reference Heat Flow*/
            43,/* Sample Heat Flow*/
            46, /* Sample Weight*/
            51      /* Reference Weight*/
        };

        /// <summary>
        /// The list of Fundamental Single Sample Signals
        /// </summary>
        public static List<int> FundamentalSingleSampleList = new List<int>
        {
            117,/* Cp Signal*/
            141,/* Cp Signal 2*/
            32,/* Differential Temperature*/
            37,/* Sample Heat Flow*/
            13       /* Reference Heat Flow*/
        };


        /// <summary>
        /// The list of Extended Single Sample Signals
        /// </summary>
        public static List<int> ExtendedSingleSampleList = new List<int>
        {
            81,/* Gas Flow Error*/
            16,/* Calibration State*/
        };

        /// <summary>
        /// List of Single Mode Modulated TGA signals
        /// </summary>
        public static List<int> SingleModeModulatedTGAList = new List<int>
        {
            114,/* Heat Flow Work*/
            132,/* Heat Flow 0 Work*/
            133,/* Phase Shift Work*/
            128,/* Heat Flow 1 Work*/
            136,/* Heat Flow 2 Work*/
            138,/* Phase Shift 2 Work*/
            104,/* Heat Flow Composite Work*/
            118,/* Heat Capacity Work*/
            137/* Heat Capacity 2 Work*/
        };

        /// <summary>
        /// List of Single Mode Modulated TGA extended signals
        /// </summary>
        public static List<int> ExtendedSingleSampleMTGAList = new List<int>
        {
            108,/* Gas Flow*/
            104,/* Heat Flow Composite Work*/
            152,/* Modulated Heat Flow Signal*/
            161,/* Modulated Heat Flow 0 Signal*/
            155,/* Modulated Phase Shift Signal*/
            158,/* Modulated Heat Flow 1 Signal*/
            151,/* Modulated Heat Flow 2 Signal*/
            160,/* Modulated Phase Shift 2 Signal*/
            156,/* Modulated Heat Flow Resolved Signal*/
            159,/* Modulated Heat Flow 0 Resolved Signal*/
            153 /* Modulated Phase Shift Resolved Signal*/
        };

        /// <summary>
        /// List of Dual Mode Modulated TGA signals
        /// </summary>
        public static List<int> DualModeModulatedTGAList = new List<int>
        {
            45, /* Sample Temperature */
            50, /* Reference Temperature*/
            114 /* Heat Flow Work*/
        };

        /// <summary>
        /// List of Modulated DSC fundamental signals
        /// </summary>
        public static List<int> ModulatedDSCList = new List<int>
        {
            104,/* Heat Flow Composite Work Signal */
            30, /* Temperature Amp Work Signal */
            152,/* Modulated Heat Flow Signal */
            161,/* Modulated Heat Flow 0 Signal */
            155,/* Modulated Phase Shift Signal */
            158,/* Modulated Heat Flow 1 Signal */
            151,/* Modulated Heat Flow 2 Signal */
            160,/* Modulated Phase Shift 2 Signal */
            114 /* Heat Flow Work Signal */
        };

        /// <summary>
        /// List of Modulated DSC Extended signals
        /// </summary>
        public static List<int> ModulatedDSCExtendedList = new List<int>
        {
            156,/* Modulated Heat Flow Resolved Signal*/
            159,/* Modulated Heat Flow 0 Resolved Signal*/
            153, /* Modulated Phase Shift Resolved Signal*/
            132,/* Heat Flow 0 Work*/
            133,/* Phase Shift Work*/
            128,/* Heat Flow 1 Work*/
            136,/* Heat Flow 2 Work*/
            138,/* Phase Shift 2 Work*/
            104,/* Heat Flow Composite Work*/
            118,/* Heat Capacity Work*/
            137,/* Heat Capacity 2 Work*/
            108 /* Gas Flow*/
        };
        
        /// <summary>
        /// List of possible calibration signals for SDT Instruments
        /// </summary>
        /// 
        public static List<int> CalibrationSignals = new List<int>
        {
            173,/* Fast Average Weight Value Signal*/
            33,/* Weight Failed Signal*/
            39,/* Normalized Weight Signal*/
            56,/* Weight Difference Signal*/
            35,/* Temperature Calibration 2 Signal*/
            65,/* SDT Weight Signal*/
            66,/* SDT Weight 2 Signal*/
            15,/* Preprogram State Signal*/
            141,/* Cp Signal 2*/
            88,/* Purge Gas Temperature Signal*/
            25, /*Heat Flow Signal*/
            103 /* Heat Flow Work Signal*/
        };

        /// <summary>
        /// The list of possible calibration signals for dual sample SDT instruments
        /// </summary>
        public static List<int> CalibrationDualSampleSignals = new List<int>
        {
            41, /* Reference Heat Flow*/
            43,/* Sample Heat Flow*/
            45, /* Sample Temperature*/
            50,/* Reference Temperature*/
            65,/* SDT Weight Signal*/
            66/* SDT Weight 2 Signal*/
        };

        /// <summary>
        /// List of signals used for weight calibration
        /// </summary>
        public static List<int> WeightCalibration = new List<int>
        {
            25,/* Heat Flow Signal */
            10,/* Differential Temperature Signal*/
            33,/* Weight Failed Signal*/
            39,/* Normalized Weight Signal*/
            56,/* Weight Difference Signal*/
            35,/* Temperature Calibration 2 Signal*/
            65,/* SDT Weight Signal*/
            66,/* SDT Weight 2 Signal*/
            15,/* Preprogram State Signal*/
            103/* Heat Flow Work Signal*/
        };

        /// <summary>
        /// List of signals used for heat flow calibration
        /// </summary>
        public static List<int> HeatFlowCalibration = new List<int>
        {
            25, /* Heat Flow Signal*/
            10,/* Differential Temperature Signal*/
            33,/* Weight Failed Signal*/
            39,/* Normalized Weight Signal*/
            56,/* Weight Difference Signal*/
            35,/* Temperature Calibration 2 Signal*/
            65,/* SDT Weight Signal*/
            66,/* SDT Weight 2 Signal*/
            15,/* Preprogram State Signal*/
            26,/* Differential Heat Flow Signal*/
            167,/* Pressure PID Work Signal*/
            168,/* Pressure Control PID Terms Work Signal*/
            169,/* Furnace Pressure Control Valve Multiplier Work Signal*/
            170,/* Other Pressure Control PID Terms Work Signal*/
            45,/* Sample Temperature*/
            50, /* Reference Temperature*/
        };

        /// <summary>
        /// List of signals used for baseline calibration
        /// </summary>
        public static List<int> BaselineCalibration = new List<int>
        {
            54,/* Temperature Signal*/
            26,/* Differential Heat Flow Signal*/
            25,/* Heat Flow Signal*/
            10,/* Differential Temperature Signal*/
            33,/* Weight Failed Signal*/
            39,/* Normalized Weight Signal*/
            56,/* Weight Difference Signal*/
            35,/* Temperature Calibration 2 Signal*/
            65,/* SDT Weight Signal*/
            66,/* SDT Weight 2 Signal*/
            15/* Preprogram State Signal*/
        };

        /// <summary>
        /// The list of signals used for Temperature/Kcell calibration
        /// </summary>
        public static List<int> TemperatureKCellCalibration = new List<int>
        {
            25,/* Heat Flow Signal*/
            88,/* Purge Gas Temperature Signal*/
            173,/* Fast Average Weight Value Signal*/
            103 /* Heat Flow Work Signal*/
        };
    }
}
