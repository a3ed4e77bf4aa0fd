using CalroVex.MercuryInstrumentService;
using CalroVex.PrismUtility;

namespace CalroVex.InstrumentMercurySdt
{
    /// <summary>
    /// Definition for the Module class.
    /// </summary>
    class Module : PrismUtility.Module
    {
        /// <summary>
        /// Initialization override for registration.
        /// </summary>
        public override void Initialize()
        {
            // Registers the factory under "Mercury SDT"; each call wraps the comms object it is
            // given in a new SDTInstrument.
            InstrumentService.RegisterInstrument("Mercury SDT", comms => new SDTInstrument(comms));
        }
    }
}
