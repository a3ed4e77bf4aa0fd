using CalroVex.ThermalResources.Properties;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercurySdt
{
    /// <summary>
    ///     Helps translate the enum class values that are used in SDT.
    /// </summary>
    public static class LocalizedEnumsValues
    {
        #region Public Methods
        /// <summary>
        ///     Helps to localize MercuryThermocoupleTypeEnum class.
        /// </summary>
        /// <param name=" value "> MercuryThermocoupleTypeEnum class </param>
        /// <returns> ThermalCoupleType class </returns>
        public static string ThermalCoupleType(MercuryThermocoupleTypeEnum value)
        {
            // A new enum member needs its own case and resource string here.
            switch (value)
            {
                case MercuryThermocoupleTypeEnum.Platinel:
                    return Resources.Platinel;
                case MercuryThermocoupleTypeEnum.TypeR:
                    return Resources.TypeR;
                // Any other member, including an undefined value cast to the enum, gets the
                // Unknown text instead of an exception.
                default:
                    return Resources.Unknown;
            }
        }

        #endregion Public Methods
    }
}
