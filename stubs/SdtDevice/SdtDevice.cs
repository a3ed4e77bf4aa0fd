// Stand-in for the SDT instrument itself: it keeps the instrument's state in process and answers the plug-in's
// commands from that state, raising statuses as a real instrument would.
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercurySdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentMercuryTypes.Statuses.AutoSampler;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.InstrumentSupportComms;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.SdtDevice
{
    /// <summary>
    /// A place a pan can stand: a tray position (1 to 30) or the furnace's sample (500) and reference (501) places.
    /// </summary>
    public class PanPlace
    {
        public MercuryPanTypesEnum PanType { get; set; }
        public MercurySensorLocation Sensor { get; set; }
        public bool SelectedForTare { get; set; }

        /// <summary>
        /// The mass of the pan standing here; 0 when the place is empty.
        /// </summary>
        public double PanMassMg { get; set; }
    }

    public class SdtDevice : IMercuryCommsEx
    {
        public const int TrayPositions = 30;
        public const int FurnaceSample = 500;
        public const int FurnaceReference = 501;

        /// <summary>
        /// What the instrument answers for a soft limit that was never set.
        /// </summary>
        public const float UnsetLimit = 1.01E+37F;

        private readonly object _lock = new object();
        private readonly Dictionary<int, PanPlace> _places = new Dictionary<int, PanPlace>();
        private readonly Dictionary<int, int> _returnLocations = new Dictionary<int, int>();
        private readonly Dictionary<uint, List<float>> _calibrations = new Dictionary<uint, List<float>>();
        private readonly Dictionary<CalibrationSet, List<int>> _asCalibrations = new Dictionary<CalibrationSet, List<int>>();
        private readonly List<IPreWeighPan> _preWeighData = new List<IPreWeighPan>();
        private SDTTransducerPreWeighStatus _preWeighStatus = new SDTTransducerPreWeighStatus();
        private List<int> _preWeighSelection = new List<int>();
        private SDTCmdGetProcedureAction _startedProcedure;
        private SDTCmdGetProcedureAction _modifiedProcedure;

        public SdtDevice()
        {
            for (var location = 1; location <= TrayPositions; location++)
            {
                _places[location] = new PanPlace();
                _preWeighData.Add(new PreWeighPan(false, false, 0d, location));
            }

            _places[FurnaceSample] = new PanPlace();
            _places[FurnaceReference] = new PanPlace { Sensor = MercurySensorLocation.Reference };
            _asCalibrations[CalibrationSet.MfgCal] = new List<int> { 1200, 3400, 560 };
            _asCalibrations[CalibrationSet.UserCal] = _asCalibrations[CalibrationSet.MfgCal].ToList();
        }

        public event Action<IMercuryStatus> StatusReceived;

        // Options, set by whoever creates the device
        public bool AutoSamplerFitted { get; set; }
        public bool BlendingGdmFitted { get; set; }
        public bool HiResEnabled { get; set; }

        /// <summary>
        /// An auto-sampler motor that fails to home.
        /// </summary>
        public MotorSelection? JammedMotor { get; set; }

        public float ChannelAPercent { get; set; }
        public float ChannelBPercent { get; set; }

        // State
        public bool IsOpen { get; private set; }
        public SampleModeEnum SampleMode { get; set; }
        public MercuryExothermDirectionEnum ExothermDirection { get; set; }
        public MercuryThermocoupleTypeEnum ThermocoupleType { get; set; }
        public float LowSoftLimit { get; set; } = UnsetLimit;
        public float HighSoftLimit { get; set; } = UnsetLimit;
        public float FurnaceHours { get; set; }
        public bool FurnaceOpen { get; private set; }
        public bool MotionStopped { get; private set; }
        public bool LidClosed { get; private set; }
        public List<MotorSelection> HomedMotors { get; } = new List<MotorSelection>();
        public CalibrationSet ActiveCalibrationSet { get; private set; }

        public List<int> StoredCalibration(CalibrationSet set)
        {
            lock (_lock)
                return _asCalibrations[set].ToList();
        }

        public PanPlace Place(int location)
        {
            return _places[location];
        }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public bool IsFitted(MercuryNodeRole role)
        {
            switch (role)
            {
                case MercuryNodeRole.AUTOSAMPLER:
                    return AutoSamplerFitted;
                case MercuryNodeRole.BLENDING_GDM:
                    return BlendingGdmFitted;
                default:
                    return true;
            }
        }

        public InstrumentCommandResult Execute(IInstrumentItem command, IInstrumentItem response)
        {
            lock (_lock)
            {
                var done = IsOpen && (response != null ? Answer(command, response) : Carry(command));
                return done ? InstrumentCommandResult.Success : InstrumentCommandResult.Failed;
            }
        }

        /// <summary>
        /// Fills the response to a request from the device's state.
        /// </summary>
        private bool Answer(IInstrumentItem command, IInstrumentItem response)
        {
            switch (response)
            {
                case SDTCmdGetExothermDownResponse r:
                    r.ExothermDirection = ExothermDirection;
                    return true;
                case SDTCmdGetThermocoupleTypeResponse r:
                    r.ThermocoupleType = ThermocoupleType;
                    return true;
                case SDTCmdIsHiResEnabledCommandResponse r:
                    r.IsEnabled = HiResEnabled;
                    return true;
                case SDTCmdGetSampleModeResponse r:
                    r.Mode = SampleMode;
                    return true;
                case SDTCmdGetSoftTempLimitsResponse r:
                    r.Low = LowSoftLimit;
                    r.High = HighSoftLimit;
                    return true;
                case SDTCmdCalibrationCommand r:
                    r.Constants = _calibrations.TryGetValue(r.Id & 0xFFFF, out var constants) ? constants.ToList() : new List<float>();
                    return true;
                case SDTCmdModifyProcedureCommand r:
                    return CopyProcedure(_modifiedProcedure, r);
                case SDTCmdGetProcedureAction r:
                    return CopyProcedure(_startedProcedure, r);
                case SDTTransducerGetTareStatusResponse r:
                    r.TareStatus = new SDTTransducerTareStatus { TareItems = TrayLocations().Select(TareItem).ToList() };
                    return true;
                case SDTTransducerGetPreWeighStatusResponse r:
                    r.PreWeighStatus = _preWeighStatus;
                    return true;
                case SDTTransducerGetPreWeighDataResponse r:
                    r.PreWeighData = PreWeighDataStatus();
                    return true;
                case SDTTransducerGetFurnaceLifeParametersResponse r:
                    r.FurnaceHours = FurnaceHours;
                    return true;
                case MercuryAutoSamplerGetStoredCalibrationsResponse r:
                    if (!AutoSamplerFitted)
                        return false;
                    var set = ((MercuryAutoSamplerGetStoredCalibrations)command).SelectedCalSet;
                    r.CalibrationPoints = new AutoSamplerPositionData { Points = _asCalibrations[set].ToList() };
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Carries out a command that has no response.
        /// </summary>
        private bool Carry(IInstrumentItem command)
        {
            switch (command)
            {
                case SDTCmdSetExothermDownCommand c:
                    ExothermDirection = c.ExothermDirection;
                    return true;
                case SDTCmdSetThermocoupleTypeCommand c:
                    ThermocoupleType = c.ThermocoupleType;
                    return true;
                case SDTCmdSetSampleModeCommand c:
                    SampleMode = c.Mode;
                    return true;
                case SDTCmdSetSoftTempLimits c:
                    if (c.Low >= c.High)
                        return false;
                    LowSoftLimit = c.Low;
                    HighSoftLimit = c.High;
                    return true;
                case SDTCmdCalibrationCommand c:
                    _calibrations[c.Id & 0xFFFF] = c.Constants.ToList();
                    return true;
                case IMercuryProcedure p when p.Id == (uint)SdtAddressId.CbSetProcedureActionId:
                    _startedProcedure = new SDTCmdGetProcedureAction();
                    _modifiedProcedure = null;
                    return CopyProcedure(p, _startedProcedure);
                case IMercuryProcedure p when p.Id == (uint)SdtAddressId.CbSetModifiedProcedureActionId:
                    _modifiedProcedure = new SDTCmdGetProcedureAction();
                    return CopyProcedure(p, _modifiedProcedure);
                case SDTTransducerSetTrayLocationTareTypeCommand c:
                    return SetTrayPlace((int)c.TrayLocation, place => place.Sensor = c.SensorLocation);
                case MercuryTransducerSetPanTypeForTareCommand c:
                    return SetTrayPlace((int)c.TrayLocation, place => place.PanType = c.PanType);
                case SDTTransducerSelectTrayLocationForTareCommand c:
                    if (!c.PansToTare.All(IsTrayLocation))
                        return false;
                    foreach (var location in TrayLocations())
                        _places[location].SelectedForTare = c.PansToTare.Contains((uint)location);
                    return true;
                case SDTTransducerSelectTrayLocationForPreweighCommand c:
                    if (!c.PansToPreWeigh.All(IsTrayLocation))
                        return false;
                    _preWeighSelection = c.PansToPreWeigh.Select(location => (int)location).ToList();
                    return true;
                case MercuryCmdASMovePanAction c:
                    return AutoSamplerFitted && MovePan(c.FromLocation, c.ToLocation);
                case MercuryCmdASMoveLidAction c:
                    if (!AutoSamplerFitted)
                        return false;
                    LidClosed = c.MoveLid == MercuryMoveLidState.CLOSE;
                    return true;
                case MercuryCmdASSingleAxisResetHomeAction c:
                    if (!AutoSamplerFitted || c.MotorResetHome == JammedMotor)
                        return false;
                    HomedMotors.Add(c.MotorResetHome);
                    return true;
                case MercuryAutoSamplerSetStoredCalibrations c:
                    if (!AutoSamplerFitted || c.Destination == CalibrationSet.MfgCal || c.CalibrationPoints == null)
                        return false;
                    _asCalibrations[c.Destination] = c.CalibrationPoints.Points.ToList();
                    return true;
                case MercuryAutoSamplerSetActiveCalFlash c:
                    if (!AutoSamplerFitted)
                        return false;
                    ActiveCalibrationSet = c.Destination;
                    Raise(new MercuryActionStatus { Command = c });
                    return true;
            }

            switch (command.Id)
            {
                case 0x0301100A: // start tare
                case 0x0301100C: // force tare
                    return RunTare();
                case 0x0301102B:
                    return RunPreWeigh();
                case 0x0301102C:
                    _preWeighStatus = new SDTTransducerPreWeighStatus { PreWeightState = PreWeightState.Stopped };
                    Raise(_preWeighStatus);
                    return true;
                case 0x0301102E:
                    FurnaceHours = 0;
                    return true;
                case 0x03013000:
                case 0x03013001:
                    FurnaceOpen = command.Id == 0x03013000;
                    MotionStopped = false;
                    return true;
                case 0x03013002:
                    MotionStopped = true;
                    return true;
                case (uint)MercuryControllerCommand.GenericAction: // clear the auto-sampler's pan status
                    if (!AutoSamplerFitted)
                        return false;
                    _returnLocations.Clear();
                    RaiseAutoSamplerStatus();
                    return true;
                case (uint)MercuryControllerCommand.RealTimeSignals:
                    var signals = new MercuryRealTimeSignalsStatus();
                    if (BlendingGdmFitted)
                    {
                        signals.SignalList[175] = ChannelAPercent;
                        signals.SignalList[176] = ChannelBPercent;
                    }

                    Raise(signals);
                    return true;
                default:
                    return false;
            }
        }

        private static bool CopyProcedure(IMercuryProcedure source, SDTCmdSetProcedureAction target)
        {
            if (source == null)
                return false;
            foreach (var segment in source)
                target.Add(segment);
            target.SignalSection.AddList(source.SignalSection);
            return true;
        }

        private static IEnumerable<int> TrayLocations()
        {
            return Enumerable.Range(1, TrayPositions);
        }

        private static bool IsTrayLocation(uint location)
        {
            return location >= 1 && location <= TrayPositions;
        }

        private bool SetTrayPlace(int location, Action<PanPlace> change)
        {
            if (!IsTrayLocation((uint)location))
                return false;
            change(_places[location]);
            return true;
        }

        private MercuryTareStatusItem TareItem(int location)
        {
            var place = _places[location];
            return new MercuryTareStatusItem
            {
                TrayLocation = (uint)location,
                PanType = place.PanType,
                SensorLocation = place.Sensor,
                SelectForTare = place.SelectedForTare
            };
        }

        /// <summary>
        /// Tares the selected pans one by one, reporting each, and ends with an all-zero state change.
        /// </summary>
        private bool RunTare()
        {
            var selected = TrayLocations().Where(location => _places[location].SelectedForTare).ToList();
            if (selected.Count == 0)
                return false;

            var remaining = selected.Count;
            foreach (var location in selected)
            {
                var isReference = _places[location].Sensor == MercurySensorLocation.Reference;
                Raise(new SDTTransducerTareStateChangeStatus
                {
                    SamplePanId = isReference ? 0u : (uint)location,
                    ReferencePanId = isReference ? (uint)location : 0u,
                    TareCyclesRemaining = (uint)--remaining
                });
                _places[location].SelectedForTare = false;
                Raise(new SDTTransducerTareStatus { TareItems = { TareItem(location) } });
            }

            Raise(new SDTTransducerTareStateChangeStatus());
            return true;
        }

        /// <summary>
        /// Weighs the pans on the selected positions one by one, reporting each, then the data of every position.
        /// </summary>
        private bool RunPreWeigh()
        {
            if (_preWeighSelection.Count == 0)
                return false;

            var remaining = _preWeighSelection.Count;
            foreach (var pan in _preWeighData)
                pan.IsSelected = _preWeighSelection.Contains(pan.TrayNumber);
            foreach (var location in _preWeighSelection)
            {
                var place = _places[location];
                var isReference = place.Sensor == MercurySensorLocation.Reference;
                _preWeighStatus = new SDTTransducerPreWeighStatus
                {
                    PreWeightState = PreWeightState.InProgress,
                    CurrentSamplePanPreWeighing = isReference ? 0 : location,
                    CurrentReferencePanPreWeighing = isReference ? location : 0,
                    CyclesRemaining = --remaining
                };
                Raise(_preWeighStatus);

                var pan = _preWeighData[location - 1];
                pan.Available = place.PanMassMg > 0;
                pan.MeasuredWeightMg = place.PanMassMg;
                pan.Status = PreWeightState.Complete;
            }

            Raise(PreWeighDataStatus());
            _preWeighStatus = new SDTTransducerPreWeighStatus { PreWeightState = PreWeightState.Complete };
            Raise(_preWeighStatus);
            return true;
        }

        private SDTTransducerPreWeighDataStatus PreWeighDataStatus()
        {
            var status = new SDTTransducerPreWeighDataStatus();
            foreach (var pan in _preWeighData)
                status.PreWeighItems.Add(new PreWeighPan(pan.IsSelected, pan.Available, pan.MeasuredWeightMg, pan.TrayNumber) { Status = pan.Status });
            return status;
        }

        /// <summary>
        /// Moves a pan between places; a pan taken into the furnace remembers the tray location it came from.
        /// </summary>
        private bool MovePan(int from, int to)
        {
            if (!_places.TryGetValue(from, out var source) || !_places.TryGetValue(to, out var target) ||
                source.PanMassMg <= 0 || target.PanMassMg > 0)
                return false;

            target.PanMassMg = source.PanMassMg;
            target.PanType = source.PanType;
            source.PanMassMg = 0;
            if (to >= FurnaceSample)
                _returnLocations[to] = from;
            else
                _returnLocations.Remove(from);
            RaiseAutoSamplerStatus();
            return true;
        }

        private void RaiseAutoSamplerStatus()
        {
            Raise(new MercuryASStatus
            {
                SampleReturnLocation = _returnLocations.TryGetValue(FurnaceSample, out var sample) ? sample : 0,
                ReferenceReturnLocation = _returnLocations.TryGetValue(FurnaceReference, out var reference) ? reference : 0
            });
        }

        private void Raise(IMercuryStatus status)
        {
            StatusReceived?.Invoke(status);
        }
    }
}
