// Stand-in for the host program's Mercury instrument framework: the instrument base, command definitions and procedures.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.InstrumentSupportComms;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercury
{
    public enum InstrumentCommandType
    {
        Get,
        Set,
        START,
        ACTUALS
    }

    public enum CalibrationTypes
    {
        Ecal,
        RoomTemp,
        Mass,
        HeatFlow,
        DeltaTBaseline,
        Temperature,
        KCell,
        RevHeatCapacity,
        DualDeltaT,
        DualWeight
    }

    /// <summary>
    /// Ties a request to the response the instrument answers it with.
    /// </summary>
    public class CommandDefinition
    {
        public CommandDefinition(InstrumentCommandType commandType, string key, IInstrumentItem request, IInstrumentItem response,
            uint address = uint.MaxValue, int priority = int.MaxValue, object tag = null)
        {
            CommandType = commandType;
            Key = key;
            Request = request;
            Response = response;
        }

        public InstrumentCommandType CommandType { get; }
        public string Key { get; }
        public IInstrumentItem Request { get; }
        public IInstrumentItem Response { get; }
        public int ResponseTimeout { get; set; } = 5000;
    }

    public class MercuryGenericAction : MercuryCommand
    {
        public MercuryGenericAction(uint id, string name = "GenericAction") : base(id)
        {
            Name = name;
        }

        public MercuryGenericAction(MercuryCommandItemId id, string name) : this((uint)id, name)
        {
        }

        public string Name { get; }
    }

    public class MercuryGenericGet : MercuryCommand
    {
        public MercuryGenericGet(uint id, string name = "GenericGet") : base(id)
        {
            Name = name;
        }

        public string Name { get; }
        public bool NotifyCommunicationsFailure { get; set; } = true;
    }

    public class MercuryCalibrationCommand
    {
        public MercuryCommand GetRequest { get; set; }
        public MercuryCommand SetRequest { get; set; }
    }

    /// <summary>
    /// A procedure: its segments in order and the signals it records.
    /// </summary>
    public class MercuryProcedure : MercuryCommand, IMercuryProcedure
    {
        private readonly List<InstrumentItemSegment> _segments = new List<InstrumentItemSegment>();

        public MercuryProcedure(uint id) : base(id)
        {
        }

        public MercurySignalSection SignalSection { get; } = new MercurySignalSection();

        public virtual bool IsCalibration
        {
            get { return false; }
        }

        public virtual MercuryProcedureType TemplateType
        {
            get { return MercuryProcedureType.CustomProcedure; }
        }

        public void Add(InstrumentItemSegment segment)
        {
            _segments.Add(segment);
        }

        public IEnumerator<InstrumentItemSegment> GetEnumerator()
        {
            return _segments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Base of every Mercury instrument: its nodes, command and status definitions, connection and settings.
    /// </summary>
    public abstract class MercuryInstrument : IMercuryInstrument, IInstrumentItemSegmentFactory, INotifyPropertyChanged
    {
        private const int SettingsVersion = 1;
        private readonly Dictionary<uint, IMercuryNode> _statusNodes = new Dictionary<uint, IMercuryNode>();
        private readonly Dictionary<uint, IMercuryNode> _actionStatusNodes = new Dictionary<uint, IMercuryNode>();
        private IMercuryInstrumentSettings _settings;

        protected MercuryInstrument()
        {
            InitializeDefinitions();
        }

        protected MercuryInstrument(IMercuryCommsEx comms) : this()
        {
            Comms = comms;
        }

        public event Action<InstrumentConnectionState> ConnectionStateChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        internal IMercuryCommsEx Comms { get; }
        public MercuryLog Log { get; } = new MercuryLog();
        public IEnumerable<IMercuryNode> Nodes { get; protected set; } = new List<IMercuryNode>();
        public List<CommandDefinition> CommandDefinitions { get; } = new List<CommandDefinition>();
        public bool IsConnected { get; private set; }
        public MercuryInstrumentLimits Limits { get; protected set; }

        /// <summary>
        /// The folder that holds the instruments' settings files.
        /// </summary>
        public string SettingsFolder { get; set; } = AppContext.BaseDirectory;

        public IMercuryInstrumentSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public bool CanRun { get; protected set; }
        public string CanRunString { get; protected set; }

        public MercuryCortexNode Cortex => Node<MercuryCortexNode>(MercuryNodeRole.Head);
        public MercuryPCUNode PCU => Node<MercuryPCUNode>(MercuryNodeRole.PCU);
        public MercuryTransducerNode Transducer => Node<MercuryTransducerNode>(MercuryNodeRole.TRANSDUCER_SERVICES);
        public MercuryAutoSamplerNode AutoSampler => Node<MercuryAutoSamplerNode>(MercuryNodeRole.AUTOSAMPLER);
        public MercuryBlendingGDMNode BlendingGdm => Node<MercuryBlendingGDMNode>(MercuryNodeRole.BLENDING_GDM);

        private T Node<T>(MercuryNodeRole role) where T : class
        {
            return Nodes.FirstOrDefault(n => n.Role == role) as T;
        }

        /// <summary>
        /// Opens the connection, then initializes every node and returns once all of them have ended their init.
        /// </summary>
        public void Connect()
        {
            Comms.Open();
            Comms.StatusReceived += OnStatusReceived;
            IsConnected = true;
            ConnectionStateChanged?.Invoke(InstrumentConnectionState.CONNECTED);
            foreach (var node in Nodes)
                node.Init();
            foreach (var node in Nodes.OfType<MercuryNode>())
                node.WaitForInit();
            Limits?.Update();
        }

        public void Disconnect()
        {
            Comms.StatusReceived -= OnStatusReceived;
            Comms.Close();
            IsConnected = false;
            ConnectionStateChanged?.Invoke(InstrumentConnectionState.DISCONNECTED);
        }

        public InstrumentCommand SendCommand(IInstrumentItem command)
        {
            var definition = CommandDefinitions.FirstOrDefault(d => d.Request.Id == command.Id);
            var result = new InstrumentCommand { CommandKey = definition?.Key ?? command.GetType().Name };
            if (definition == null)
                result.Result = InstrumentCommandResult.UnknownCommand;
            else if (!IsConnected)
                result.Result = InstrumentCommandResult.NotConnected;
            else
            {
                result.Response = definition.Response == null ? null : (IInstrumentItem)Activator.CreateInstance(definition.Response.GetType());
                result.Result = Comms.Execute(command, result.Response);
            }

            result.ErrorCode = (int)result.Result;
            return result;
        }

        public void AddCommandDefinition(IInstrumentItem request, IInstrumentItem response = null, int responseTimeout = 5000, string commandKey = null)
        {
            CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Get, commandKey ?? request.GetType().Name, request, response) { ResponseTimeout = responseTimeout });
        }

        public void AddStatusDefinition(IMercuryNode node, IMercuryStatus status)
        {
            _statusNodes[status.Id] = node;
        }

        public void AddActionStatusDefinition(IMercuryNode node, MercuryGenericAction action)
        {
            _actionStatusNodes[action.Id] = node;
        }

        private void OnStatusReceived(IMercuryStatus status)
        {
            IMercuryNode node;
            var found = status is MercuryActionStatus action
                ? _actionStatusNodes.TryGetValue(action.Command.Id, out node)
                : _statusNodes.TryGetValue(status.Id, out node);
            if (found)
                node.StatusReceived(status);
        }

        private string SettingsFilePath => Path.Combine(SettingsFolder, InstrumentTypeName + ".settings");

        protected bool LoadSettingsFile()
        {
            if (!File.Exists(SettingsFilePath))
                return false;

            using (var reader = new BinaryReader(File.OpenRead(SettingsFilePath)))
                Settings.ReadFromBinary(reader, SettingsVersion);
            OnPropertyChanged(nameof(Settings));
            return true;
        }

        public void SaveSettingsFile()
        {
            using (var writer = new BinaryWriter(File.Create(SettingsFilePath)))
                Settings.WriteToBinary(writer, SettingsVersion);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void InitializeDefinitions()
        {
        }

        /// <summary>
        /// The base check: an instrument runs only while connected.
        /// </summary>
        public virtual bool ValidateInstrumentCanRun()
        {
            CanRun = IsConnected;
            CanRunString = IsConnected ? "" : "Not connected";
            return CanRun;
        }

        public abstract string InstrumentTypeName { get; }
        public abstract MercuryInstrumentTypes GetInstrumentType { get; }
        public abstract string GetInstrumentTypeUserString { get; }
        public abstract List<MercuryPanType> PanTypesList { get; }
        public abstract int MaxPanNumber { get; }
        public abstract int MinPanNumber { get; }
        public abstract List<int> MfgSignals { get; }
        public abstract bool CanTare { get; }
        public abstract List<string> GetSupportedSignalNames();
        public abstract int SignalNameToId(string name);
        public abstract string SignalIdToName(int id);
        public abstract IMercuryProcedure GetProcedureOfType(MercuryProcedureType type, float upperLimitC, float lowerLimitC);
        public abstract MercuryPanType GetDefaultPanType();
        public abstract int MercuryPanToInstrumentId(MercuryPanType mercuryPanType);
        public abstract List<int> GetRealTimeSignalList(ApplicationUserLevel userLevel);
        public abstract int GetTemperatureEnum();
        public abstract int GetControlTemperatureEnum();
        public abstract int GetWeightEnum();
        public abstract string GetSignalEnumToString(int signalEnum);
        public abstract List<int> GetAccessoryBasedSignals();
        public abstract float GetIdleTemperature();
        public abstract float GetDefaultGdmFlow();
        public abstract bool CanRunMode(MercuryTestMode mode, out string localizedReason);
        public abstract bool CanRunSegment(InstrumentItemSegment segment, out string localizedReason);
        public abstract bool CanRunPanType(MercuryPanTypesEnum panType, out string localizedReason);
    }
}
