using System;
using System.Linq;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercurySdt
{
    public class SDTInstrumentLimits : MercuryInstrumentLimits
    {
        private readonly float _instrumentMinCapability = 25;
        private readonly float _instrumentMaxCapability = 1500;
        
        public SDTInstrumentLimits(IMercuryInstrument instrument) : base(instrument)
        {
            // Initially set the lower limit to 25 just in case the furnace control node has not been detected yet
            MinTemperature = _instrumentMinCapability;
            // Initially set the upper limit to the instrument's maximum capability just in case the furnace control node has not been detected yet
            MaxTemperature = _instrumentMaxCapability;
        }

        protected override void UpdateLimits()
        {
            // Requires a Head node that is an SDTCortexNode. If none is found, node is null and
            // the next line throws.
            var node = (SDTCortexNode)_instrument.Nodes.ToList()
                .Find(n => n.Role == MercuryNodeRole.Head);

            // Type K caps at 1200, any other type at 1500. A Type K head with a soft limit of 1300
            // ends up at 1200.
            var thermoMaxLimit = node.ThermocoupleType == MercuryThermocoupleTypeEnum.Type_K ? 1200 : 1500;

            MaxTemperature = Math.Min(thermoMaxLimit, node.HighSoftLimit);
            // The node's lower limit can only raise the floor above 25, never lower it.
            MinTemperature = Math.Max(node.LowSoftLimit, _instrumentMinCapability);
            
            MaxServiceTemperature = GetMaxServiceUserTemperature();

            // A null name reports that every property changed.
            RaisePropertyChanged(null);
        }

        protected override float GetMaxServiceUserTemperature() { return _instrumentMaxCapability; }
    }
}
