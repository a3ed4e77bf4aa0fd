/*
 * Numbered signal ids for the SDT. The values are sparse and not in sequence, so they cannot be
 * used as array positions.
 */
namespace CalroVex.InstrumentMercuryTypesSdt
{
    /// <summary>
    /// The SDT's signal ids.
    /// </summary>
    public enum SdtSignalIds
    {
        /// <summary>
        /// NONE is 0, so an unset SdtSignalIds field reads as NONE.
        /// </summary>
        NONE = 0,
        CONTROL_TEMPERATURE = 2,
        HEATER_TEMP = 3,
        HEATER_POWER = 4,
        WEIGHT_PERCENT = 5,
        CORRECTED_HF = 6,
        INSTRUMENT_STATE = 7,
        HEAT_OF_REACTION_A = 8,
        HEAT_OF_REACTION_B = 9,
        RAWREFHEATFLOW = 13,
        HF = 25,
        RAWHEATFLOW = 37,
        RAW_HEAT_FLOW_B = 41,
        RAW_HEAT_FLOW_A = 43,
        SAMPLE_TEMPERATURE = 45,
        WEIGHT_A = 46,
        REF_TEMPERATURE = 50,
        WEIGHT_B = 51,
        TEMPERATURE = 54,
        DIFFWEIGHT = 58,
        WEIGHT = 65,
        O2_FLOW = 177,
        N2_FLOW = 178,
        TOTAL_FLOW = 179,
        TARGET_FLOW = 180
    }
}
