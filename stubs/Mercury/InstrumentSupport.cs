// Stand-in for the host program's Mercury instrument framework: the instrument, node and procedure contracts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentSupport
{
    public interface IMercuryInstrument
    {
        MercuryLog Log { get; }
        IEnumerable<IMercuryNode> Nodes { get; }
        List<CommandDefinition> CommandDefinitions { get; }
        bool IsConnected { get; }
        int MaxPanNumber { get; }
        int MinPanNumber { get; }
        MercuryCortexNode Cortex { get; }
        MercuryPCUNode PCU { get; }
        MercuryTransducerNode Transducer { get; }
        MercuryAutoSamplerNode AutoSampler { get; }
        MercuryBlendingGDMNode BlendingGdm { get; }

        InstrumentCommand SendCommand(IInstrumentItem command);
        void AddCommandDefinition(IInstrumentItem request, IInstrumentItem response = null, int responseTimeout = 5000, string commandKey = null);
        void AddStatusDefinition(IMercuryNode node, IMercuryStatus status);
        void AddActionStatusDefinition(IMercuryNode node, MercuryGenericAction action);
    }

    public interface IMercuryNode : INotifyPropertyChanged
    {
        MercuryNodeRole Role { get; }
        void Init();
        void StatusReceived(IMercuryStatus status);
    }

    public interface IMercuryStatus : IInstrumentItem
    {
    }

    public interface IMercuryCortex
    {
        event EventHandler RealTimeSignalStatusChanged;
    }

    public interface IMercuryPCU
    {
        void OpenFurnace(Action<bool> onCompletion = null);
        void CloseFurnace(Action<bool> onCompletion = null);
        void StopMotion(Action<bool> onCompletion = null);
    }

    public interface IMercuryTransducer
    {
        List<TrayAndPans.MercuryTareStatusItem> TareItems { get; }
        bool RefreshTareItems();
        bool StartTareCalibration(Action<bool> onCompletion = null);
    }

    public interface IMercuryProcedure : IInstrumentItem, IEnumerable<InstrumentItemSegment>
    {
        MercurySignalSection SignalSection { get; }
        bool IsCalibration { get; }
        MercuryProcedureType TemplateType { get; }
    }

    public interface IMercuryInstrumentSettings : INotifyPropertyChanged
    {
        void ReadFromBinary(BinaryReader reader, int instrumentVersion);
        void WriteToBinary(BinaryWriter writer, int instrumentVersion);
    }

    /// <summary>
    /// The signals that a procedure records.
    /// </summary>
    public class MercurySignalSection : List<int>
    {
        public void AddList(IEnumerable<int> signalIds)
        {
            AddRange(signalIds);
        }
    }

    /// <summary>
    /// Temperature limits of an instrument; the instrument updates them after connect and when its head node changes.
    /// </summary>
    public abstract class MercuryInstrumentLimits : INotifyPropertyChanged
    {
        protected readonly IMercuryInstrument _instrument;

        protected MercuryInstrumentLimits(IMercuryInstrument instrument)
        {
            _instrument = instrument;
            _instrument.Nodes.First(n => n.Role == MercuryNodeRole.Head).PropertyChanged += (sender, args) => UpdateLimits();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public float MinTemperature { get; protected set; }
        public float MaxTemperature { get; protected set; }
        public float MaxServiceTemperature { get; protected set; }

        protected abstract void UpdateLimits();
        protected abstract float GetMaxServiceUserTemperature();

        internal void Update()
        {
            UpdateLimits();
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class MercuryLog
    {
        private readonly List<string> _entries = new List<string>();

        public void Debug(string message, bool isError = false)
        {
            lock (_entries)
                _entries.Add(message);
        }

        public List<string> Entries
        {
            get { lock (_entries) return _entries.ToList(); }
        }
    }

    public class UnknownProcedureTypeException : Exception
    {
        public UnknownProcedureTypeException(int procedureType)
            : base("Unknown procedure type: " + procedureType)
        {
        }
    }

    public enum MercuryNodeRole
    {
        Head,
        PCU,
        TRANSDUCER_SERVICES,
        AUTOSAMPLER,
        GDM,
        BLENDING_GDM
    }

    public enum InstrumentConnectionState
    {
        DISCONNECTED,
        CONNECTED
    }

    public enum MercuryInstrumentTypes
    {
        DSC,
        TGA,
        SDT
    }

    public enum MercuryExothermDirectionEnum
    {
        Down,
        Up
    }

    public enum MercuryProgressMode
    {
        Idle,
        Equilibrating,
        Running
    }

    public enum ApplicationUserLevel
    {
        Operator,
        SuperUser,
        Internal,
        Service,
        Develop,
        Manufacturing
    }

    public enum MercuryTestMode
    {
        Standard,
        Modulated,
        HiRes
    }

    public enum MercuryProcedureType
    {
        CustomProcedure,
        CustomMacroProcedure,
        StepwiseStandardProcedure,
        CyclicStandardProcedure,
        IsothermalStandardProcedure,
        RampStandardProcedure,
        HeatCoolHeatStandardProcedure,
        PartialMeltTemperatureVerificationStandardProcedure,
        OverMeltTemperatureVerificationStandardProcedure,
        RampStandardProcedureHiRes,
        CyclicStandardProcedureHiRes,
        MultiMeltTemperatureCalibration,
        MultipointTemperatureCalibration,
        MultipointWeight,
        HeatFlowCalibration,
        RevCpCalibration,
        BaselineCalibration,
        ModulatedDSC,
        HeatOnlyModulatedDSC,
        QuasiIsothermal,
        ModulatedTGA,
        ModulatedTGAHeatingCooling,
        ModulatedTGAHiResHeatingCooling,
        StepwiseDesorptionProcedure,
        SdtStepwiseIso,
        SDTTempVerification,
        SDTCyclic,
        SDTHeatCoolHeat,
        SDTIsothermal,
        SDTRamp,
        SDTUserDefined,
        BaseLineCal,
        CpReverseTempCal,
        HeatFlowCal,
        TempCal,
        WeightCal,
        HiResDynamicTempDummy,
        HiResTempDummy,
        ConvModTempDummy,
        ConvHeatOnlyDummy,
        ConvQuasiIsoDummy,
        HiResModTempDummy,
        TGQuasiIsoDummy,
        TGConvModTempDummy
    }
}

namespace CalroVex.InstrumentSupport.TrayAndPans
{
    public enum MercuryPanTypesEnum
    {
        None,
        Platinum110ul,
        Platinum40uL,
        Alumina90ul,
        Alumina40ul
    }

    public enum MercurySensorLocation
    {
        Sample,
        Reference
    }

    public class MercuryPanType
    {
        public MercuryPanType(MercuryPanTypesEnum panType, string name)
        {
            PanType = panType;
            Name = name;
        }

        public MercuryPanTypesEnum PanType { get; }
        public string Name { get; }
    }

    /// <summary>
    /// One tray position as the transducer reports it for taring.
    /// </summary>
    public class MercuryTareStatusItem : INotifyPropertyChanged
    {
        private MercuryPanTypesEnum _panType;
        private MercurySensorLocation _sensorLocation;
        private bool _selectForTare;

        public event PropertyChangedEventHandler PropertyChanged;

        public uint TrayLocation { get; set; }

        public MercuryPanTypesEnum PanType
        {
            get { return _panType; }
            set { _panType = value; RaisePropertyChanged(nameof(PanType)); }
        }

        public MercurySensorLocation SensorLocation
        {
            get { return _sensorLocation; }
            set { _sensorLocation = value; RaisePropertyChanged(nameof(SensorLocation)); }
        }

        public bool SelectForTare
        {
            get { return _selectForTare; }
            set { _selectForTare = value; RaisePropertyChanged(nameof(SelectForTare)); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
