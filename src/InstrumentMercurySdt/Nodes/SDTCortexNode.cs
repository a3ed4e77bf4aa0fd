using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercurySdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentMercurySdt.ProcedureClasses;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercurySdt.Nodes
{
    /// <summary>
    /// SDT controller node. It registers the SDT commands and calibrations and caches exotherm
    /// direction, thermocouple type, sampling mode, hi-res and soft limits read from the
    /// instrument. Its signal lists depend on the sampling mode.
    /// </summary>
    public class SDTCortexNode : MercuryCortexNode, ISDTCortex
    {
        private MercuryExothermDirectionEnum _exothermDirection;
        private MercuryThermocoupleTypeEnum _thermocoupleType;
        private bool _isHiResEnabled;
        private SampleModeEnum _samplingMode;

        private float _lowSoftLimit;
        private float _highSoftLimit;

        public SDTCortexNode(IMercuryInstrument instrument) : base(instrument)
        {
            // These defaults stand until Init reads the instrument; a failed read leaves them in
            // place.
            _exothermDirection = MercuryExothermDirectionEnum.Down;
            _thermocoupleType = MercuryThermocoupleTypeEnum.T;
            // The limits start at the float extremes. Init always replaces them, either with
            // instrument values or with 25 and 1500.
            _lowSoftLimit = Single.MinValue;
            _highSoftLimit = Single.MaxValue;



            // populate nodes actions commands definitions list

            Instrument.AddCommandDefinition(new SDTCmdGetExothermDownCommand(), new SDTCmdGetExothermDownResponse());
            Instrument.AddCommandDefinition(new SDTCmdSetExothermDownCommand());
            Instrument.AddCommandDefinition(new SDTCmdSetWeightCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdIsHiResEnabledCommand(), new SDTCmdIsHiResEnabledCommandResponse());
            Instrument.AddCommandDefinition(new SDTCmdGetWeightCalibrationCommand(), new SDTCmdGetWeightCalibrationResponse());
            Instrument.AddCommandDefinition(new SDTCmdSetHeatFlowCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetHeatFlowCalibrationCommand(), new SDTCmdGetHeatFlowCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetDeltaTBaselineCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetDeltaTBaselineCalibrationCommand(), new SDTCmdGetDeltaTBaselineCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetTemperatureCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetTemperatureCalibrationCommand(), new SDTCmdGetTemperatureCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetRevHeatCapacityCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetRevHeatCapacityCalibrationCommand(), new SDTCmdGetRevHeatCapacityCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetKCellCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetKCellCalibrationCommand(), new SDTCmdGetKCellCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetDualDeltaTCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetDualDeltaTCalibrationCommand(), new SDTCmdGetDualDeltaTCalibrationResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetDualWeightCalibrationCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetDualWeightCalibrationCommand(), new SDTCmdGetDualWeightCalibrationResponse());

            // The entries added through CommandDefinitions.Add set ResponseTimeout to 10000
            // explicitly. The AddCommandDefinition calls above keep whatever it applies by
            // default.
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Set, nameof(SDTCmdModifyProcedureCommand), new SDTCmdModifyProcedureCommand(), null, UInt32.MaxValue) { ResponseTimeout = 10000 });
            // The get is keyed by the SDTCmdGetModifiedProcedureAction name but built as a plain
            // MercuryGenericGet on the same address. Its response type is what
            // GetModifiedProcedure casts to.
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Get, nameof(SDTCmdGetModifiedProcedureAction), new MercuryGenericGet((uint)SdtAddressId.CbGetModifiedProcedureActionId, nameof(SDTCmdGetModifiedProcedureAction)), new SDTCmdModifyProcedureCommand()) { ResponseTimeout = 10000 });

            // Set the Ecal command default timeout value in a specific way
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Set, nameof(SDTCmdSetEcalCommand), new SDTCmdSetEcalCommand(), null, UInt32.MaxValue) { ResponseTimeout = 10000 });

            // Set the Ecal command default time out value in specific way
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Get, nameof(SDTCmdGetEcalCommand), new SDTCmdGetEcalCommand(), new SDTCmdGetEcalResponse()) { ResponseTimeout = 10000 });

            // Set the SetRoomTempCommand default time out value in specific way
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Set, nameof(SDTCmdSetRoomTempCommand), new SDTCmdSetRoomTempCommand(), null, UInt32.MaxValue) { ResponseTimeout = 10000 });

            // Set the GetRoomTempCommand default time out value in specific way
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Get, nameof(SDTCmdGetRoomTempCommand), new SDTCmdGetRoomTempCommand(), new SDTCmdGetRoomTempResponse()) { ResponseTimeout = 10000 });

            // get furnace room temp calibration command
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Get, nameof(SDTCmdGetFurnaceRoomTempCommand), new SDTCmdGetFurnaceRoomTempCommand(), new SDTCmdGetFurnaceRoomTempResponse()) { ResponseTimeout = 10000 });

            // Unlike the set commands above, this one is added without the UInt32.MaxValue
            // argument.
            Instrument.CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.Set, nameof(SDTCmdSetThermocoupleTypeCommand), new SDTCmdSetThermocoupleTypeCommand(), null) { ResponseTimeout = 10000 });
            Instrument.AddCommandDefinition(new SDTCmdGetThermocoupleTypeCommand(), new SDTCmdGetThermocoupleTypeResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetSampleModeCommand());
            Instrument.AddCommandDefinition(new SDTCmdGetSampleModeCommand(), new SDTCmdGetSampleModeResponse());

            Instrument.AddCommandDefinition(new SDTCmdSetSoftTempLimits());
            Instrument.AddCommandDefinition(new SDTCmdGetSoftTempLimits(), new SDTCmdGetSoftTempLimitsResponse());

            // setup calibrations
            var supportedCalibrations = new Dictionary<CalibrationTypes, MercuryCalibrationCommand>();

            // Every get carries IgnoreList {1}. Dictionary.Add throws on a repeated
            // CalibrationTypes key, so each type may appear once.
            supportedCalibrations.Add(CalibrationTypes.Ecal, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetEcalCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetEcalCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.RoomTemp, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetRoomTempCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetRoomTempCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.Mass, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetWeightCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetWeightCalibrationCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.HeatFlow, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetHeatFlowCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetHeatFlowCalibrationCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.DeltaTBaseline, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetDeltaTBaselineCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetDeltaTBaselineCalibrationCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.Temperature, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetTemperatureCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetTemperatureCalibrationCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.KCell, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetKCellCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetKCellCalibrationCommand()
            });

            supportedCalibrations.Add(CalibrationTypes.RevHeatCapacity, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetRevHeatCapacityCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetRevHeatCapacityCalibrationCommand()
            });            
            
            supportedCalibrations.Add(CalibrationTypes.DualDeltaT, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetDualDeltaTCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetDualDeltaTCalibrationCommand()
            });
            
            supportedCalibrations.Add(CalibrationTypes.DualWeight, new MercuryCalibrationCommand()
            {
                GetRequest = new SDTCmdGetDualWeightCalibrationCommand() { IgnoreList = new List<uint> { 1 } },
                SetRequest = new SDTCmdSetDualWeightCalibrationCommand()
            });            

            // Assigned once, after the dictionary is complete.
            SupportedCalibrations = supportedCalibrations;
        }


        /// <summary>
        /// Exotherm direction
        /// </summary>
        public MercuryExothermDirectionEnum ExothermDirection
        {
            get { return _exothermDirection; }
            // The command is sent even when value equals the cached one. The field and
            // notification change only after the instrument reports Succeeded, so on failure the
            // getter keeps the last known value.
            set
            {
                var cmd = new SDTCmdSetExothermDownCommand { ExothermDirection = value };
                var result = this.Instrument.SendCommand(cmd);
                if (result.Result != InstrumentCommandResult.Succeeded) return;

                if (_exothermDirection == value)
                    return;

                _exothermDirection = value;
                RaisePropertyChanged(nameof(ExothermDirection));
            }
        }

        /// <summary>
        /// Thermocouple Type
        /// </summary>
        public MercuryThermocoupleTypeEnum ThermocoupleType
        {
            get { return _thermocoupleType; }
            // Same rule as ExothermDirection: send first, then cache and notify only on success
            // and change.
            set
            {
                var cmd = new SDTCmdSetThermocoupleTypeCommand {ThermocoupleType = value};
                var result = this.Instrument.SendCommand(cmd);
                if (result.Result != InstrumentCommandResult.Succeeded) return;

                if (_thermocoupleType == value)
                    return;

                _thermocoupleType = value;
                RaisePropertyChanged(nameof(ThermocoupleType));
            }
        }

        public SampleModeEnum SamplingMode
        {
            get { return _samplingMode; }
            // Same rule as ExothermDirection, and it also logs the failure result.
            set
            {
                var cmd = new SDTCmdSetSampleModeCommand {Mode = value};
                var result = this.Instrument.SendCommand(cmd);
                if (result.Result != InstrumentCommandResult.Succeeded)
                {
                    this.Instrument.Log.Debug($@"Failed to set the sampling mode: {result.Result}");
                    return;
                }

                if (_samplingMode == value)
                    return;

                _samplingMode = value;
                RaisePropertyChanged(nameof(SamplingMode));
            }
        }



        /// <summary>
        /// Method provides an asynchronous call to retrieve the modified procedure. Future uses will have a complete list of 
        /// node actions commands that will allow access to specialized parameters for UI to recognize.
        /// </summary>
        /// <remarks> in previous instrument models the user was limited to changing a small set of attributes and the procedure update methods 
        /// exported from InstrumentNode. In this iteration, the user has full write access to StartConditions and ProcedureSections. Changes 
        /// are only required to send the entire IMercuryProcedure object not just SampleID or SampleDescription. There is no need to 
        /// change the value of the Id field.</remarks>
        /// <param name="onCompletion">Callback method after retrieving the procedure.</param>
        /// <returns></returns>
        public override IMercuryProcedure GetModifiedProcedure(Action<bool, IMercuryProcedure> onCompletion = null)
        {
            // Without a callback, this blocks and returns the procedure, or null if the read fails
            // or the response is not SDTCmdModifyProcedureCommand. With a callback it returns null
            // at once and the result arrives from a background task.
            IMercuryProcedure requestedProcedure = null;

            if (onCompletion == null)
            {
                // Sent with NotifyCommunicationsFailure off. The initial-procedure read below
                // leaves that setting alone.
                var command = this.Instrument.SendCommand(new MercuryGenericGet((uint)SdtAddressId.CbGetModifiedProcedureActionId, nameof(SDTCmdGetModifiedProcedureAction))
                { NotifyCommunicationsFailure = false }
                );

                if (command.Result == InstrumentCommandResult.Succeeded)
                    requestedProcedure = command.Response as SDTCmdModifyProcedureCommand;
            }
            else
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var command = this.Instrument.SendCommand(new MercuryGenericGet((uint)SdtAddressId.CbGetModifiedProcedureActionId, nameof(SDTCmdGetModifiedProcedureAction))
                    { NotifyCommunicationsFailure = false }
                    );

                    if (command.Result == InstrumentCommandResult.Succeeded)
                    {
                        var procedure = command.Response as SDTCmdModifyProcedureCommand;
                        if (onCompletion != null)
                            onCompletion(true, procedure);
                    }
                    else
                    {
                        if (onCompletion != null)
                            onCompletion(false, null);
                    }

                    return;
                });
            }

            return requestedProcedure;
        }

        /// <summary>
        /// Method provides an asynchronous call to retrieve the unmodified procedure. Future uses will have a complete list of 
        /// node actions commands that will allow access to specialized parameters for UI to recognize.
        /// </summary>
        /// <remarks> in previous instrument models the user was limited to changing a small set of attributes and the procedure update methods 
        /// exported from InstrumentNode. In this iteration, the user has full write access to StartConditions and ProcedureSections. Changes 
        /// are only required to send the entire IMercuryProcedure object not just SampleID or SampleDescription. There is no need to 
        /// change the value of the Id field.</remarks>
        /// <param name="onCompletion">Callback method after retrieving the procedure.</param>
        /// <returns></returns>
        public override IMercuryProcedure GetInitialProcedure(Action<bool, IMercuryProcedure> onCompletion = null)
        {
            // Same blocking and callback split as GetModifiedProcedure, but any IMercuryProcedure
            // response is accepted.
            IMercuryProcedure requestedProcedure = null;
            if (onCompletion != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    var command = this.Instrument.SendCommand(new MercuryGenericGet((uint)SdtAddressId.CbGetProcedureActionId, nameof(SDTCmdGetProcedureAction)));

                    if (command.Result == InstrumentCommandResult.Succeeded)
                    {
                        var procedure = command.Response as IMercuryProcedure;
                        if (onCompletion != null)
                            onCompletion(true, procedure);
                    }
                    else
                    {
                        if (onCompletion != null)
                            onCompletion(false, null);
                    }

                    return;
                });
            }
            else
            {
                var command = this.Instrument.SendCommand(new MercuryGenericGet((uint)SdtAddressId.CbGetProcedureActionId, nameof(SDTCmdGetProcedureAction)));

                if (command.Result == InstrumentCommandResult.Succeeded)
                    requestedProcedure = command.Response as IMercuryProcedure;
            }

            return requestedProcedure;
        }

        /// <summary>
        /// Input adjust switch for standard/high resolution. Only signals requiring standard resolution should be collected
        /// when high resolution is disabled.
        /// </summary>
        public override bool IsHiResEnabled
        {
            // Set only from instrument reads. Logs and notifies only when the value changes.
            protected set
            {
                if (_isHiResEnabled == value)
                    return;

                this.Instrument.Log.Debug($@"Instrument property IsHiResEnabled changed to: {value}");
                _isHiResEnabled = value;
                RaisePropertyChanged(nameof(IsHiResEnabled));

            }
            get { return _isHiResEnabled;  }
        }


        /// <summary>
        /// Method provides an asynchronous call to send the modified procedure. Future uses will have a complete list of 
        /// node actions commands that will allow access to specialized parameters for UI to recognize.
        /// </summary>
        /// <remarks> in previous instrument models the user was limited to changing a small set of attributes and the procedure update methods 
        /// exported from InstrumentNode. In this iteration, the user has full write access to StartConditions and ProcedureSections. Changes 
        /// are only required to send the entire IMercuryProcedure object not just SampleID or SampleDescription. There is no need to 
        /// change the value of the Id field.</remarks>
        /// <param name="onCompletion">Callback method after setting the procedure.</param>
        /// <returns></returns>
        public override bool ModifyProcedure(IMercuryProcedure procedure, Action<bool, MercuryDeviceSupport.InstrumentCommand> onCompletion = null)
        {
            var oldid = procedure.Id;
            // The Id is switched to the set-modified address so the send targets it, and restored
            // after the send on the background task. Until then the caller's object carries that
            // address as its Id.
            procedure.Id = (uint)SdtAddressId.CbSetModifiedProcedureActionId;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                procedure.Id = (uint)SdtAddressId.CbSetModifiedProcedureActionId;
                var command = this.Instrument.SendCommand(procedure);
                if (onCompletion != null)
                {
                    onCompletion(command.Result == MercuryDeviceSupport.InstrumentCommandResult.Succeeded, command);
                }
                procedure.Id = oldid;
                return;
            });

            // True only means the send was queued; the outcome reaches onCompletion alone.
            return true;
        }

        /// <summary>
        /// Initializes the node and reads the current settings from the instrument.
        /// </summary>
        public override void Init()
        {
            // StartInit comes before base.Init. EndInit is reached only after every read below has
            // run.
            this.StartInit();
            base.Init();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // get exotherm state
                var command = this.Instrument.SendCommand(new SDTCmdGetExothermDownCommand());
                // Each read stands alone. A failed one leaves that cached value in place, and the
                // next read still runs.
                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdGetExothermDownResponse;
                    if (_exothermDirection != response.ExothermDirection)
                    {
                        // The field is written directly so that no set command goes back to the
                        // instrument.
                        _exothermDirection = response.ExothermDirection;
                        RaisePropertyChanged(nameof(ExothermDirection));
                    }
                }

                // get thermocouple type setting
                command = this.Instrument.SendCommand(new SDTCmdGetThermocoupleTypeCommand());
                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdGetThermocoupleTypeResponse;
                    if (_thermocoupleType != response.ThermocoupleType)
                    {
                        _thermocoupleType = response.ThermocoupleType;
                        RaisePropertyChanged(nameof(ThermocoupleType));
                    }
                }

                // get HiRes setting
                command = this.Instrument.SendCommand(new SDTCmdIsHiResEnabledCommand());

                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdIsHiResEnabledCommandResponse;

                    // Goes through the setter so the change is logged and notified.
                    if (response != null && this.IsHiResEnabled != response.IsEnabled)
                        this.IsHiResEnabled = response.IsEnabled;
                }

                // get Sample Mode
                command = this.Instrument.SendCommand(new SDTCmdGetSampleModeCommand());
                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdGetSampleModeResponse;

                    if (response != null && this.SamplingMode != response.Mode)
                    {
                        // Written to the field rather than through SamplingMode, because that
                        // setter would send a set command back.
                        _samplingMode = response.Mode;
                        RaisePropertyChanged(nameof(SamplingMode));
                    }
                }

                // get soft limits
                command = this.Instrument.SendCommand(new SDTCmdGetSoftTempLimits());

                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdGetSoftTempLimitsResponse;

                    // A reported 1.01E+37 is replaced by 25 for the low limit and 1500 for the
                    // high one. A failed read uses the same pair. The fields are written directly,
                    // so nothing is sent back.
                    if (response.Low == 1.01E+37F)
                    {
                        this._lowSoftLimit = 25;
                    }
                    else
                    {
                        this._lowSoftLimit = response.Low;
                    }

                    if (response.High == 1.01E+37F)
                    {
                        this._highSoftLimit = 1500;
                    }
                    else
                    {
                        this._highSoftLimit = response.High;
                    }
                }
                else
                {
                    this._lowSoftLimit = 25;
                    this._highSoftLimit = 1500;
                }
                // Both changes are raised whatever the outcome, even if the values did not change.
                RaisePropertyChanged(nameof(LowSoftLimit));
                RaisePropertyChanged(nameof(HighSoftLimit));

                this.EndInit();
            });
        }

        // Override for callback to UI 
        public override void GetAuthorizedOptions()
        {
            base.GetAuthorizedOptions();

            // Re-reads the hi-res option in the background, updating IsHiResEnabled only when it
            // differs.
            this.StartNew(() =>
            {
                var command = Instrument.SendCommand(new SDTCmdIsHiResEnabledCommand());


                if (command.Result == InstrumentCommandResult.Succeeded)
                {
                    var response = command.Response as SDTCmdIsHiResEnabledCommandResponse;

                    if (response != null && this.IsHiResEnabled != response.IsEnabled)
                        this.IsHiResEnabled = response.IsEnabled;

                }

                return command;
            }, ic =>
            {
                var unused = ic.Result;
            });
        }


        /// <summary>
        /// Retrieve the set of signals for Basic Processing TGA without computed values
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<int> GetModulatedBasicSignals()
        {
            // Single sample mode joins the modulated DSC and TGA lists, and Distinct drops signal
            // IDs that appear in both. Dual mode uses its own list.
            if (this.SamplingMode == SampleModeEnum.SingleSample)
            {
                var basicSignalsList = new System.Collections.Generic.List<int>();
                basicSignalsList.AddRange(SdtSignalLists.ModulatedDSCList);
                basicSignalsList.AddRange(SdtSignalLists.SingleModeModulatedTGAList);
                return basicSignalsList.Distinct().ToList();
            }
            else
            {
                return SdtSignalLists.DualModeModulatedTGAList;
            }

        }

        /// <summary>
        /// Retrieve the set of signals for Extended Processing TGA without computed values
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<int> GetModulatedExtendedSignals()
        {
            if (this.SamplingMode == SampleModeEnum.SingleSample)
            {
                var extendedSignalsList = new System.Collections.Generic.List<int>();
                extendedSignalsList.AddRange(SdtSignalLists.ModulatedDSCExtendedList);
                extendedSignalsList.AddRange(SdtSignalLists.ExtendedSingleSampleMTGAList);
                return extendedSignalsList.Distinct().ToList();
            }
            else
            {
                // Dual sample mode has no extended modulated signals, so an empty list is
                // returned.
                return new System.Collections.Generic.List<int>();
            }
        }

        public override List<int> GetBasicSignals()
        {
            if (this.SamplingMode == SampleModeEnum.SingleSample)
                return SdtSignalLists.FundamentalList;
            else
                return SdtSignalLists.FundamentalDualSampleList;
        }

        /// <summary>
        /// FundamentalExtended always applies; the single-sample extras are added only in that
        /// mode.
        /// </summary>
        public override List<int> GetExtendedSignals()
        {
            var extendedSignalsList = new System.Collections.Generic.List<int>();
            extendedSignalsList.AddRange(SdtSignalLists.FundamentalExtended);

            if (this.SamplingMode == SampleModeEnum.SingleSample)
                extendedSignalsList.AddRange(SdtSignalLists.ExtendedSingleSampleList);

            return extendedSignalsList.Distinct().ToList();
        }

        /// <summary>
        /// Method allows the user to configure whether the furnace is automatically
        /// opened at the end of an experiment.
        /// </summary>
        public bool OpenFurnaceEndSequence
        {
            // Alias for UnloadPansEndOfSequence. Setting it raises OpenFurnaceEndSequence twice,
            // once here and once in the override below.
            get { return UnloadPansEndOfSequence;  }
            set {
                UnloadPansEndOfSequence = value;
                RaisePropertyChanged(nameof(OpenFurnaceEndSequence));
            }
        }

        /// <summary>
        /// Soft lower temperature limit. An error will be reported if the instrument
        /// temperature drops below this limit.
        /// </summary>
        public float LowSoftLimit
        {
            get { return _lowSoftLimit;  }
            set
            {
                // Skips the command when unchanged. The command always carries both limits, and
                // the unchanged one comes from the cached field.
                if (value == _lowSoftLimit) return;

                var cmd = new SDTCmdSetSoftTempLimits { Low = value, High = _highSoftLimit };
                var result = this.Instrument.SendCommand(cmd);
                if (result.Result != InstrumentCommandResult.Succeeded)
                {
                    this.Instrument.Log.Debug($@"Failed to set the soft limits command: {result.Result}");
                    return;
                }

                if (_lowSoftLimit == value) return;
                _lowSoftLimit = value;
                RaisePropertyChanged(nameof(LowSoftLimit));
            }
        }

        /// <summary>
        /// Soft upper temperature limit. An error will be reported if the instrument
        /// temperature rises above this limit.
        /// </summary>
        public float HighSoftLimit
        {
            get { return _highSoftLimit; }
            set
            {
                // Same as LowSoftLimit, with the low limit taken from the cache.
                if (value == _highSoftLimit) return;

                var cmd = new SDTCmdSetSoftTempLimits { Low = _lowSoftLimit, High = value };
                var result = this.Instrument.SendCommand(cmd);
                if (result.Result != InstrumentCommandResult.Succeeded)
                {
                    this.Instrument.Log.Debug($@"Failed to set the soft limits command: {result.Result}");
                    return;
                }

                if (_highSoftLimit == value) return;
                _highSoftLimit = value;
                this.Instrument.Log.Debug($@"Instrument soft limits changed to: Lower: {LowSoftLimit} Upper: {HighSoftLimit}");
                RaisePropertyChanged(nameof(HighSoftLimit));
            }
        }

        /// <summary>
        /// Raises OpenFurnaceEndSequence so anything bound to the alias updates when this property
        /// is set under either name.
        /// </summary>
        public override bool UnloadPansEndOfSequence {
            get
            {
                return base.UnloadPansEndOfSequence;
            }
            set
            {
                base.UnloadPansEndOfSequence = value;
                RaisePropertyChanged(nameof(OpenFurnaceEndSequence));
            }
        }

        /// <summary>
        /// Flag is false for SDT instruments.
        /// </summary>
        public override bool IsDtaEnabled => false;

        /// <summary>
        /// Retrieve the user options and authorizations
        /// </summary>
        /// <returns></returns>
        private InstrumentCommand GetAuthorizations()
        {
            // The same hi-res read as GetAuthorizedOptions, but synchronous. The command is
            // returned so the caller can inspect its result.
            var command = this.Instrument.SendCommand(new SDTCmdIsHiResEnabledCommand());

            if (command.Result == InstrumentCommandResult.Succeeded)
            {
                var response = command.Response as SDTCmdIsHiResEnabledCommandResponse;

                if (response != null && this.IsHiResEnabled != response.IsEnabled)
                    this.IsHiResEnabled = response.IsEnabled;

            }
            return command;
        }
    }
}
