using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.Nodes
{
    /// <summary>
    /// The PCU (furnace) node of an SDT instrument.
    /// </summary>
    public interface ISDTPCU : IMercuryPCU
    {
    }
}
