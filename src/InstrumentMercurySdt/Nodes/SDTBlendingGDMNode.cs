/*
 * Keeps two channel percentages in step with the cortex's real-time signals. The constructor
 * subscribes to the cortex status event. Each event reads two entries from the sender's signal
 * list. A value is passed to the protected setter only when it differs from the stored field, and
 * the setter stores it and raises a property-changed notification.
 */
using System;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentSupport;

namespace CalroVex.InstrumentMercurySdt.Nodes
{
    public class SDTBlendingGDMNode : MercuryBlendingGDMNode
    {
        private float _currentChannelAPercent;
        private float _currentChannelBPercent;

        public SDTBlendingGDMNode(IMercuryInstrument instrument, IMercuryCortex cortex) : base(instrument)
        {
            cortex.RealTimeSignalStatusChanged += CortexOnRealTimeSignalStatusChanged;
        }


        private void CortexOnRealTimeSignalStatusChanged(object sender, EventArgs eventArgs)
        {
            // The cast assumes the event is raised by a MercuryRealTimeSignalsStatus; any other
            // sender throws InvalidCastException here.
            var signalStatus = (MercuryRealTimeSignalsStatus) sender;
            float currA = signalStatus.SignalList[175]; //current percent A
            float currB = signalStatus.SignalList[176]; //current percent B
            // The comparison is exact, so any float difference, however small, raises a
            // notification, and an equal reading raises none.
            if(_currentChannelAPercent != currA)
                CurrentChannelAPercent = currA;
            if(_currentChannelBPercent != currB)
                CurrentChannelBPercent = currB;
        }

        public override float CurrentChannelAPercent
        {
            get { return _currentChannelAPercent; }
            protected set
            {
                _currentChannelAPercent = value;
                RaisePropertyChanged("CurrentChannelAPercent");
            }
        }

        public override float CurrentChannelBPercent
        {
            get { return _currentChannelBPercent; }
            protected set
            {
                _currentChannelBPercent = value;
                RaisePropertyChanged("CurrentChannelBPercent");
            }
        }
    }
}
