// Stand-in for the host program's Mercury instrument framework: the node base classes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentMercuryTypes.Statuses.AutoSampler;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercury.Nodes
{
    /// <summary>
    /// A part of the instrument. Init learns from the device whether the part is fitted; a node whose init goes on
    /// in the background brackets it with StartInit and EndInit.
    /// </summary>
    public abstract class MercuryNode : IMercuryNode
    {
        private readonly ManualResetEventSlim _initEnded = new ManualResetEventSlim(true);
        private int _pendingInits;
        private bool _isOnline;

        protected MercuryNode(IMercuryInstrument instrument, MercuryNodeRole role)
        {
            Instrument = instrument;
            Role = role;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected IMercuryInstrument Instrument { get; }
        public MercuryNodeRole Role { get; }
        public bool IsMajorErrorActive { get; set; }
        public bool IsCriticalErrorActive { get; set; }

        public bool IsOnline
        {
            get { return _isOnline; }
            private set
            {
                if (_isOnline == value)
                    return;
                _isOnline = value;
                RaisePropertyChanged(nameof(IsOnline));
            }
        }

        public virtual void Init()
        {
            IsOnline = ((MercuryInstrument)Instrument).Comms.IsFitted(Role);
        }

        public virtual void StatusReceived(IMercuryStatus status)
        {
        }

        protected void StartInit()
        {
            if (Interlocked.Increment(ref _pendingInits) == 1)
                _initEnded.Reset();
        }

        protected void EndInit()
        {
            if (Interlocked.Decrement(ref _pendingInits) == 0)
                _initEnded.Set();
        }

        internal void WaitForInit()
        {
            _initEnded.Wait();
        }

        /// <summary>
        /// Runs the work in the background and hands its result to onCompletion.
        /// </summary>
        protected bool StartNew<T>(Func<T> work, Action<T> onCompletion)
        {
            Task.Factory.StartNew(() =>
            {
                var result = work();
                onCompletion?.Invoke(result);
            });
            return true;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public abstract class MercuryCortexNode : MercuryNode, IMercuryCortex
    {
        protected MercuryCortexNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.Head)
        {
            Instrument.AddStatusDefinition(this, new MercuryRealTimeSignalsStatus());
            Instrument.AddCommandDefinition(new MercuryGenericAction((uint)MercuryControllerCommand.RealTimeSignals));
        }

        public event EventHandler RealTimeSignalStatusChanged;

        public bool InstrumentIsBusy { get; set; }
        public MercuryProgressMode ProgressMode { get; set; }
        public Dictionary<CalibrationTypes, MercuryCalibrationCommand> SupportedCalibrations { get; protected set; }
        public virtual bool UnloadPansEndOfSequence { get; set; }
        public abstract bool IsDtaEnabled { get; }
        public abstract bool IsHiResEnabled { get; protected set; }

        public abstract IMercuryProcedure GetModifiedProcedure(Action<bool, IMercuryProcedure> onCompletion = null);
        public abstract IMercuryProcedure GetInitialProcedure(Action<bool, IMercuryProcedure> onCompletion = null);
        public abstract bool ModifyProcedure(IMercuryProcedure procedure, Action<bool, InstrumentCommand> onCompletion = null);
        public abstract List<int> GetModulatedBasicSignals();
        public abstract List<int> GetModulatedExtendedSignals();
        public abstract List<int> GetBasicSignals();
        public abstract List<int> GetExtendedSignals();

        public virtual void GetAuthorizedOptions()
        {
        }

        /// <summary>
        /// Asks the instrument for its real-time signals; they come back as a status.
        /// </summary>
        public bool RequestRealTimeSignals()
        {
            return Instrument.SendCommand(new MercuryGenericAction((uint)MercuryControllerCommand.RealTimeSignals)).Result == InstrumentCommandResult.Success;
        }

        public override void StatusReceived(IMercuryStatus status)
        {
            if (status is MercuryRealTimeSignalsStatus)
                RealTimeSignalStatusChanged?.Invoke(status, EventArgs.Empty);
        }
    }

    public abstract class MercuryTransducerNode : MercuryNode, IMercuryTransducer
    {
        private List<MercuryTareStatusItem> _tareItems = new List<MercuryTareStatusItem>();
        private MercuryTareStatusItem _currentSamplePanTaring;
        private int _tareCyclesRemaining;

        protected MercuryTransducerNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.TRANSDUCER_SERVICES)
        {
        }

        /// <summary>
        /// Raised when the user changes a tare item.
        /// </summary>
        public event PropertyChangedEventHandler TareItemChanged;

        public List<MercuryTareStatusItem> TareItems
        {
            get { return _tareItems; }
            protected set
            {
                foreach (var item in _tareItems)
                    item.PropertyChanged -= ItemOnPropertyChanged;
                _tareItems = value;
                foreach (var item in _tareItems)
                    item.PropertyChanged += ItemOnPropertyChanged;
                RaisePropertyChanged(nameof(TareItems));
            }
        }

        public MercuryTareStatusItem CurrentSamplePanTaring
        {
            get { return _currentSamplePanTaring; }
            set
            {
                _currentSamplePanTaring = value;
                RaisePropertyChanged(nameof(CurrentSamplePanTaring));
            }
        }

        public int TareCyclesRemaining
        {
            get { return _tareCyclesRemaining; }
            set
            {
                _tareCyclesRemaining = value;
                RaisePropertyChanged(nameof(TareCyclesRemaining));
            }
        }

        protected virtual void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaiseTareItemChanged(sender, propertyChangedEventArgs);
        }

        protected void RaiseTareItemChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            TareItemChanged?.Invoke(sender, propertyChangedEventArgs);
        }

        /// <summary>
        /// Takes the reported values of one tray location into the tare item at that location.
        /// </summary>
        protected virtual void UpdateTrayLocation(MercuryTareStatusItem tareItem)
        {
            var item = TareItems.FirstOrDefault(x => x.TrayLocation == tareItem.TrayLocation);
            if (item == null)
                return;
            item.PanType = tareItem.PanType;
            item.SensorLocation = tareItem.SensorLocation;
            item.SelectForTare = tareItem.SelectForTare;
        }

        public abstract bool StopWeightCal();
        public abstract bool ApplyTrayConfiguration(Action<bool> onCompletion = null);
        public abstract bool RefreshTareItems();
        public abstract bool StartTareCalibration(Action<bool> onCompletion = null);
    }

    public abstract class MercuryAutoSamplerNode : MercuryNode
    {
        private int _sampleReturnLocation;

        protected MercuryAutoSamplerNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.AUTOSAMPLER)
        {
            Instrument.AddStatusDefinition(this, new MercuryASStatus());
            Instrument.AddCommandDefinition(new MercuryCmdASMovePanAction(), null, 10000);
            Instrument.AddCommandDefinition(new MercuryCmdASMoveLidAction(), null, 10000);
            Instrument.AddCommandDefinition(new MercuryCmdASSingleAxisResetHomeAction(), null, 10000);
            Instrument.AddCommandDefinition(new MercuryGenericAction((uint)MercuryControllerCommand.GenericAction), null, 10000);
        }

        public bool IsAvailable => IsOnline;

        public int SampleReturnLocation
        {
            get { return _sampleReturnLocation; }
            private set
            {
                _sampleReturnLocation = value;
                RaisePropertyChanged(nameof(SampleReturnLocation));
            }
        }

        public override void StatusReceived(IMercuryStatus status)
        {
            if (status is MercuryASStatus asStatus && SampleReturnLocation != asStatus.SampleReturnLocation)
                SampleReturnLocation = asStatus.SampleReturnLocation;
        }

        public abstract int NumberTrayLocations { get; }
        public abstract bool LoadSample(int location, Action<bool> onCompletion = null);
        public abstract bool UnloadSample(Action<bool> onCompletion = null, bool closeLid = true);
        public abstract bool Reset(Action<bool> onCompletion);
    }

    public abstract class MercuryPCUNode : MercuryNode, IMercuryPCU
    {
        protected MercuryPCUNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.PCU)
        {
        }

        public float IdleTemperature { get; set; }

        public abstract void OpenFurnace(Action<bool> onCompletion = null);
        public abstract void CloseFurnace(Action<bool> onCompletion = null);
        public abstract void StopMotion(Action<bool> onCompletion = null);
    }

    public class MercuryGDMNode : MercuryNode
    {
        public MercuryGDMNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.GDM)
        {
        }
    }

    public abstract class MercuryBlendingGDMNode : MercuryNode
    {
        protected MercuryBlendingGDMNode(IMercuryInstrument instrument) : base(instrument, MercuryNodeRole.BLENDING_GDM)
        {
        }

        public abstract float CurrentChannelAPercent { get; protected set; }
        public abstract float CurrentChannelBPercent { get; protected set; }
    }
}
