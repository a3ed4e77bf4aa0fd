/*
 * Declares the settable SDT run options: exotherm direction, thermocouple type, sampling mode and
 * the open-furnace end-sequence flag.
 */
using CalroVex.InstrumentSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercurySdt.Nodes
{
    public interface ISDTCortex
    {
        MercuryExothermDirectionEnum ExothermDirection { get; set; }

        MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }

        SampleModeEnum SamplingMode { get; set; }

        bool OpenFurnaceEndSequence { get; set; }

    }
}
