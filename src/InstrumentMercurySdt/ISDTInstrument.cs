/*
 * Declares the SDT instrument contract, which adds SDT-specific PCU and transducer nodes to the
 * base Mercury instrument.
 */
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentMercurySdt.Nodes.Transducer;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt
{
	public interface ISDTInstrument : IMercuryInstrument
	{
		ISDTPCU SdtPcu { get; }
		ISDTTransducer SdtTransducer { get; }
		
	}
}
