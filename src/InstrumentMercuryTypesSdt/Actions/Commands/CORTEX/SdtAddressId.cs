/*
 * Maps each SDT cortex message to the uint id that its class stores as Id; every constructor in
 * these files casts a member of this enum to uint. All values share the high byte 0x03. The third
 * byte is 0x00 for gets and 0x03 for most sets, while CbSetProcedureActionId uses 0x01. For
 * example, CbGetHeatFlowCalibrationId is 0x03000104 and CbSetHeatFlowCalibrationId is 0x03030104.
 * Changing a value changes the id that the matching class carries.
 */
namespace CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX
{
    /// <summary>
    /// Ids of the SDT cortex commands. A calibration's get and set share their low word.
    /// </summary>
    public enum SdtAddressId : uint
    {
        /// <summary>
        /// The procedure ids use low words 0x0001 and 0x0002. The modified procedure pairs
        /// 0x03000002 with CbSetModifiedProcedureActionId 0x03030002.
        /// </summary>
        CbGetProcedureActionId = 0x03000001,
        CbGetModifiedProcedureActionId = 0x03000002,
        CbGetInitialWeightId = 0x03000003,
        CbGetInitialRefWeightId = 0x03000004,
        /// <summary>
        /// The settings queries occupy low words 0x0010 to 0x0014.
        /// </summary>
        CbGetExothermDownId = 0x03000010,
        CbGetThermocoupleTypeId = 0x03000011,
        /// <summary>
        /// CbIsHiResEnabledId has no Set member with low word 0x0012.
        /// </summary>
        CbIsHiResEnabledId = 0x03000012,
        CbGetSampleModeId = 0x03000013,
        CbGetSoftTempLimitsId = 0x03000014,
        /// <summary>
        /// Third byte 0x01 breaks the 0x03 pattern of the other sets, although the low word 0x0001
        /// still matches CbGetProcedureActionId.
        /// </summary>
        CbSetProcedureActionId = 0x03010001,
        CbSetModifiedProcedureActionId = 0x03030002,
        CbSetExothermDownId = 0x03030010,
        CbSetThermocoupleTypeId = 0x03030011,
        CbSetSampleModeId = 0x03030013,
        CbSetSoftTempLimitsId = 0x03030014,

        /// <summary>
        /// The calibration ids occupy low words 0x0101 to 0x010B, and each calibration's get and
        /// set use the same low word.
        /// </summary>
        CbGetEcalId = 0x03000101,
        CbGetRoomTempId = 0x03000102,
        CbGetWeightCalibrationId = 0x03000103,
        CbGetHeatFlowCalibrationId = 0x03000104,
        CbGetDeltaTBaselineCalibrationId = 0x03000105,
        CbGetTemperatureCalibrationId = 0x03000106,
        CbGetKCellCalibrationId = 0x03000107,
        CbGetRevHeatCapacityCalibrationId = 0x03000108,
        CbGetDualDeltaTCalibrationId = 0x03000109,
        CbGetDualWeightCalibrationId = 0x0300010A,
        /// <summary>
        /// 0x0300010B is the only calibration get without a Set member.
        /// </summary>
        CbGetFurnaceRoomTempId = 0x0300010B,
        CbSetEcalId = 0x03030101,
        CbSetRoomTempId = 0x03030102,
        CbSetWeightCalibrationId = 0x03030103,
        CbSetHeatFlowCalibrationId = 0x03030104,
        CbSetDeltaTBaselineCalibrationId = 0x03030105,
        CbSetTemperatureCalibrationId = 0x03030106,
        CbSetKCellCalibrationId = 0x03030107,
        CbSetRevHeatCapacityCalibrationId = 0x03030108,
        CbSetDualDeltaTCalibrationId = 0x03030109,
        /// <summary>
        /// The last member has no trailing comma. Adding a member after it requires adding a comma
        /// to this line.
        /// </summary>
        CbSetDualWeightCalibrationId = 0x0303010A
    }
}
