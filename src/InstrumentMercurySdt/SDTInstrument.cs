/*
 * Implements the SDT variant of a Mercury instrument on top of the shared base class. It registers
 * the SDT nodes and command definitions, maps signal names and ids through the SdtSignalIds enum,
 * builds default procedures with signal lists, and supplies pan types, realtime signal lists and
 * run or tare checks. Construction first runs Initialize, which sets limits and default settings
 * and hooks connection changes so that settings are reloaded in the background after each connect.
 * The Cortex sampling mode (single or dual sample) is read on demand by procedure building, the
 * realtime signal list and the sensor labels. The pan list is cached and reconciled with
 * autosampler availability, and autosampler property changes raise a PanTypesList change so that
 * listeners read it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentMercurySdt.Nodes.Transducer;
using CalroVex.InstrumentMercurySdt.ProcedureClasses;
using CalroVex.InstrumentMercurySdt.ProcedureClasses.Calibrations;
using CalroVex.InstrumentMercurySdt.ProcedureClasses.HighRes;
using CalroVex.InstrumentMercurySdt.ProcedureClasses.MDSC;
using CalroVex.InstrumentMercurySdt.ProcedureClasses.MTGA;
using CalroVex.InstrumentMercurySdt.ProcedureClasses.Standard;
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.InstrumentSupportComms;
using CalroVex.MercuryDeviceSupport;
using CalroVex.ThermalResources.Properties;

namespace CalroVex.InstrumentMercurySdt
{
    /// <summary>
    /// Adds the SDT-only accessors SdtPcu, SdtTransducer and SensorLocationList to the common
    /// MercuryInstrument behaviour.
    /// </summary>
    public class SDTInstrument : MercuryInstrument, ISDTInstrument
    {
        /// <summary>
        /// Null until PanTypesList is first read. It is later replaced by a fresh copy rather than
        /// edited in place, so a list already handed to a caller keeps its contents.
        /// </summary>
        private List<MercuryPanType> _panTypeList;

        /// <summary>
        /// Looks up the node on every read, so it follows whatever list InitializeDefinitions last
        /// placed in Nodes. It throws NotSupportedException when no node has the PCU role, and
        /// InvalidCastException if that node is not an ISDTPCU.
        /// </summary>
        public ISDTPCU SdtPcu
        {
            get
            {
                // ToList copies the node sequence so List.Find can return the first match, or null
                // when there is none.
                var node = Nodes.ToList().Find((n => n.Role == MercuryNodeRole.PCU));
                if (node == null)
                    throw new NotSupportedException("PCU NOT AVAILBLE IN THIS INSTRUMENT!");

                return (ISDTPCU)node;
            }
        }

        /// <summary>
        /// Same lookup as SdtPcu but for the TRANSDUCER_SERVICES role. It has the same
        /// NotSupportedException and cast failure cases.
        /// </summary>
        public ISDTTransducer SdtTransducer
        {
            get
            {
                var node =
                    Nodes.ToList().Find(n => n.Role == MercuryNodeRole.TRANSDUCER_SERVICES);
                if (node == null)
                    throw new NotSupportedException("TRANSDUCER NOT AVAILBLE IN THIS INSTRUMENT!");

                return (ISDTTransducer)node;
            }
        }

        #region Constructors

        /************************
        * CONSTRUCTOR
        ************************/

        public SDTInstrument(IMercuryCommsEx comms)
            : base(comms)
        {
            // Both constructors share this setup, so an instrument built with or without comms
            // gets the same limits, settings and connection hook.
            Initialize();
        }

        public SDTInstrument()
        {
            Initialize();
        }

        /// <summary>
        /// Order matters here: limits and default settings exist before any connection event, so
        /// readers of Settings see defaults until a reload succeeds.
        /// </summary>
        private void Initialize()
        {
            Limits = new SDTInstrumentLimits(this);
            // Initialize the SDT settings
            Settings = new SDTInstrumentSettings();

            // Hands this instance to the static segment factory holder. Creating another
            // instrument assigns it again, so the holder keeps the last one constructed.
            InstrumentItemSegmentFactorySingleton.SegmentFactory = this;

            // Runs on every state change, but acts only on CONNECTED, so each reconnect reloads
            // the settings file.
            this.ConnectionStateChanged += state =>
            {
                if (state == InstrumentConnectionState.CONNECTED)
                {
                    // The load runs on a thread-pool task, so the event handler returns at once
                    // and Settings may be swapped after connection handling has finished.
                    Task.Factory.StartNew(() =>
                    {
                        // When LoadSettingsFile reports false, fresh default settings replace
                        // whatever is current. A failed load therefore leaves defaults rather than
                        // a partial state.
                        if (!LoadSettingsFile())
                        {
                            Settings = new SDTInstrumentSettings();
                        }
                    });
                }
            };
        }

        #endregion


        /// <summary>
        /// Full display name, whereas GetInstrumentTypeUserString below gives the short form "SDT".
        /// </summary>
        public override string InstrumentTypeName
        {
            get { return "Mercury SDT"; }
        }

        public override List<string> GetSupportedSignalNames()
        {
            // Returns every name in SdtSignalIds in declaration order, NONE and
            // CONTROL_TEMPERATURE included, unlike the filtered realtime list.
            return Enum.GetNames(typeof(SdtSignalIds)).ToList();
        }


        public override MercuryInstrumentTypes GetInstrumentType
        {
            get { return MercuryInstrumentTypes.SDT; }
        }
        public override string GetInstrumentTypeUserString
        {
            get { return "SDT"; }
        }

        public override int SignalNameToId(string name)
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for an unknown name.
            // It also accepts a numeric string and returns that number as the id.
            return (int)Enum.Parse(typeof(SdtSignalIds), name);
        }

        public override string SignalIdToName(int id)
        {
            // The "G" format yields the member name, or just the decimal digits for an id with no
            // matching member (for example 9999 gives "9999").
            return ((SdtSignalIds)id).ToString("G");
        }


        /// <summary>
        /// Two phases: the switch picks the procedure class and its default segment parameters from
        /// the limits, then signal lists are attached according to the Cortex sampling mode and the
        /// modulated segments found in the procedure.
        /// </summary>
        public override IMercuryProcedure GetProcedureOfType(MercuryProcedureType type, float upperLimitC, float lowerLimitC)
        {
            IMercuryProcedure procedure;

            switch (type)
            {
                // Stepwise and custom procedures share one class and start from its parameterless
                // defaults.
                case MercuryProcedureType.StepwiseStandardProcedure:
                case MercuryProcedureType.CustomProcedure:
                    procedure = new SdtStandardCustomProcedure();
                    break;
                case MercuryProcedureType.CyclicStandardProcedure:
                    procedure = new SdtCyclicStandardProcedure(lowerLimitC,
                        20,  /* just a default value */
                        10,
                        upperLimitC);
                    break;
                case MercuryProcedureType.IsothermalStandardProcedure:
                    procedure = new SdtIsothermalStandardProcedure();
                    break;
                case MercuryProcedureType.RampStandardProcedure:
                    // The choice depends on the live blending gas module state when this is
                    // called, so the same request can yield different ramp classes before and
                    // after that module comes online.
                    if (BlendingGdm.IsOnline)
                        procedure = new SdtRampBlendingStandardProcedure(lowerLimitC, 20, upperLimitC, 5);
                    else
                        procedure = new SdtRampStandardProcedure(lowerLimitC, 20, upperLimitC);
                    break;
                case MercuryProcedureType.HeatCoolHeatStandardProcedure:
                    procedure = new SdtHeatCoolHeatStandardProcedure(35, 10, upperLimitC, 5, lowerLimitC);
                    break;
                // Partial-melt and over-melt verification share one class; the type value itself
                // is not passed on.
                case MercuryProcedureType.PartialMeltTemperatureVerificationStandardProcedure:
                case MercuryProcedureType.OverMeltTemperatureVerificationStandardProcedure:
                    procedure = new SDTTempStandardVerificationProcedure();
                    break;
                case  MercuryProcedureType.RampStandardProcedureHiRes:
                    procedure = new SDTHiResConstantStandardProcedure();
                    break;
                case MercuryProcedureType.CyclicStandardProcedureHiRes:
                    procedure = new SDTHiResDynamicStandardProcedure();
                    break;

                // Both temperature calibration types build the same procedure, seeded from the
                // lower and upper limits.
                case MercuryProcedureType.MultiMeltTemperatureCalibration:
                case MercuryProcedureType.MultipointTemperatureCalibration:
                    procedure = new SdtTempCalibrationProcedure(10, //initial isothermal time
                        lowerLimitC, // <-- parameters for SetToDefaultSettings()
                        upperLimitC);
                    break;
                case MercuryProcedureType.MultipointWeight:
                    procedure = new SdtWeightCalibrationProcedure(this, //parameters for SetToDefaultSettings()
                        20, //initial isothermal time
                        lowerLimitC,
                        upperLimitC);
                    break;
                case MercuryProcedureType.HeatFlowCalibration:
                    procedure = new SdtHeatFlowCalibrationProcedure(this, 20, lowerLimitC,upperLimitC);
                    break;
                case MercuryProcedureType.RevCpCalibration:
                    procedure = new SdtRevCpCalibrationProcedure(this,2, 200,
                                                                 upperLimitC, 10, 200, 1);
                    break;
                case MercuryProcedureType.BaselineCalibration:
                    procedure = new SdtBaselineCalibrationProcedure(this,
                                                                    20, //initial isothermal time
                                                                    lowerLimitC,
                                                                    upperLimitC);
                    break;
                case MercuryProcedureType.ModulatedDSC:
                    procedure = new SdtDscConventionalModulatedProcedure(1, 60, 3, 50, upperLimitC);
                    break;
                case MercuryProcedureType.HeatOnlyModulatedDSC:
                    procedure = new SdtHeatOnlyModulatedProcedure(60, 5, 50, upperLimitC);
                    break;
                case MercuryProcedureType.QuasiIsothermal:
                    procedure = new SdtDscQuasiIsothermalModulatedProcedure();
                    break;
                case MercuryProcedureType.ModulatedTGA:
                    procedure = new SdtTGQuasiIsothermalModulatedProcedure();
                    break;
                case MercuryProcedureType.ModulatedTGAHeatingCooling:
                    procedure = new SdtTgaConventionalModulatedProcedure(1, 60, 3, 50, upperLimitC);
                    break;
                case MercuryProcedureType.ModulatedTGAHiResHeatingCooling:
                    procedure = new SdtHiResModulatedProcedure(1, 60, 3, 50, upperLimitC, 4, 1);
                    break;
                case MercuryProcedureType.StepwiseDesorptionProcedure:
                    procedure = new SDTStepwiseIsoStandardProcedure(20.0f, upperLimitC, 1.0f, 0.05f);
                    break;
                case MercuryProcedureType.CustomMacroProcedure:
                    // The returned object carries no segments, and the check below skips signal
                    // lists for this type.
                    procedure = new SDTCmdSetProcedureAction(); //we need cortex procedure command but we don't add segments
                    break;
                default:
                    // Any type not handled above throws, carrying the numeric value of the enum.
                    throw new UnknownProcedureTypeException((int)type);
            }

            if (type != MercuryProcedureType.CustomMacroProcedure) //custom macro procedures get no signal lists
            {
                // The cast throws InvalidCastException if Cortex is not an SDTCortexNode. The
                // sampling mode is read once, so one procedure gets a consistent set of lists.
                var cortex = (SDTCortexNode)Cortex;
                var sampleMode = cortex.SamplingMode;

                // FundamentalList is always first. Mode-specific lists follow, and duplicates are
                // removed at the end.
                procedure.SignalSection.AddList(SdtSignalLists.FundamentalList);
                if (sampleMode == SampleModeEnum.SingleSample)
                {
                    // Modulated lists are gated twice, by procedure type and by whether any item
                    // is a MercuryModulateTemperatureSegment. For example, a ModulatedDSC
                    // procedure containing one such segment ends with Fundamental,
                    // FundamentalSingleSample and ModulatedDSC lists.
                    procedure.SignalSection.AddList(SdtSignalLists.FundamentalSingleSampleList);
                    // StepwiseStandardProcedure appears in both type groups, so a stepwise
                    // procedure holding a modulation segment receives both
                    // SingleModeModulatedTGAList and ModulatedDSCList.
                    if (type == MercuryProcedureType.ModulatedTGAHiResHeatingCooling ||
                        type == MercuryProcedureType.ModulatedTGA ||
                        type == MercuryProcedureType.ModulatedTGAHeatingCooling ||
                        type == MercuryProcedureType.StepwiseStandardProcedure)
                    {
                        if (procedure.Any(x => x is MercuryModulateTemperatureSegment))
                        {
                            procedure.SignalSection.AddList(SdtSignalLists.SingleModeModulatedTGAList);
                        }
                    }

                    if (type == MercuryProcedureType.ModulatedDSC ||
                        type == MercuryProcedureType.HeatOnlyModulatedDSC ||
                        type == MercuryProcedureType.QuasiIsothermal ||
                        type == MercuryProcedureType.StepwiseStandardProcedure)
                    {
                        if (procedure.Any(x => x is MercuryModulateTemperatureSegment))
                        {
                            procedure.SignalSection.AddList(SdtSignalLists.ModulatedDSCList);
                        }
                    }
                }
                else //dual sample
                {
                    // In dual-sample mode the type is not checked: any procedure with a modulation
                    // segment gets DualModeModulatedTGAList.
                    procedure.SignalSection.AddList(SdtSignalLists.FundamentalDualSampleList);
                    if (procedure.Any(x => x is MercuryModulateTemperatureSegment))
                    {
                        procedure.SignalSection.AddList(SdtSignalLists.DualModeModulatedTGAList);
                    }
                }

                //remove any double signals
                var finalList = procedure.SignalSection.Distinct().ToList();
                // finalList was materialised with ToList before this Clear. A lazy Distinct would
                // read the section after clearing and add nothing back. Distinct keeps the first
                // occurrence of each signal in its original order.
                procedure.SignalSection.Clear();
                procedure.SignalSection.AddList(finalList);
            }

            return procedure;
        }

        /// <summary>
        /// Serialises the reconcile branch of PanTypesList, which swaps _panTypeList for an
        /// adjusted copy.
        /// </summary>
        private object panListLock = new object();

        /// <summary>
        /// The first read builds the list for the current autosampler state: three entries with an
        /// autosampler (None, Platinum110ul, Alumina90ul), five without it. Later reads bring the
        /// cached list back in line when availability has changed since.
        /// </summary>
        public override List<MercuryPanType> PanTypesList
        {
            get
            {
                if (_panTypeList == null)
                {
                    if (AutoSampler.IsAvailable)
                    {
                        _panTypeList = new List<MercuryPanType>()
                        {
                            new MercuryPanType(MercuryPanTypesEnum.None, Resources.None),
                            new MercuryPanType(MercuryPanTypesEnum.Platinum110ul, Resources.Platinum110ul),
                            new MercuryPanType(MercuryPanTypesEnum.Alumina90ul, Resources.Alumina90ul)
                        };
                    }
                    else
                    {
                        _panTypeList = new List<MercuryPanType>()
                        {
                            new MercuryPanType(MercuryPanTypesEnum.None, Resources.None),
                            new MercuryPanType(MercuryPanTypesEnum.Platinum110ul, Resources.Platinum110ul),
                            new MercuryPanType(MercuryPanTypesEnum.Platinum40uL, Resources.Platinum40uL),
                            new MercuryPanType(MercuryPanTypesEnum.Alumina90ul, Resources.Alumina90ul),
                            new MercuryPanType(MercuryPanTypesEnum.Alumina40ul, Resources.Alumina40ul),
                        };
                    }
                }
                else
                {
                    lock (panListLock)
                    {
                        if (AutoSampler.IsAvailable)
                        {
                            // Platinum40uL stands in as the marker for both small pans; the two
                            // are added and removed together.
                            var hasSmallPans = _panTypeList.Any(x => x.PanType == MercuryPanTypesEnum.Platinum40uL);
                            if (hasSmallPans)
                            {
                                //We need to remove it
                                _panTypeList = new List<MercuryPanType>(_panTypeList);
                                // The copy is taken before removing, so earlier callers keep the
                                // old list. Both 40 µl entries are removed, leaving the
                                // three-entry autosampler list.
                                _panTypeList.Remove(_panTypeList.FirstOrDefault(x => x.PanType == MercuryPanTypesEnum.Platinum40uL));
                                _panTypeList.Remove(_panTypeList.FirstOrDefault(x => x.PanType == MercuryPanTypesEnum.Alumina40ul));
                                // Notifies listeners that the list instance changed. The getter
                                // has already swapped it, so a re-read sees the new list without
                                // another rebuild.
                                OnPropertyChanged("PanTypesList");
                            }
                        }
                        else
                        {
                            //If not, add
                            if (!AutoSampler.IsAvailable)
                            {
                                // All returns true on an empty list as well, so an emptied list
                                // would also get the small pans restored.
                                var lacksSmallPans = _panTypeList.All(x => x.PanType != MercuryPanTypesEnum.Platinum40uL);
                                if (lacksSmallPans)
                                {
                                    _panTypeList = new List<MercuryPanType>(_panTypeList);
                                    // Inserting at index 2 and appending at the end turns [None,
                                    // Platinum110ul, Alumina90ul] into [None, Platinum110ul,
                                    // Platinum40uL, Alumina90ul, Alumina40ul], the same order as
                                    // the fresh non-autosampler list.
                                    _panTypeList.Insert(
                                        2,
                                        new MercuryPanType(MercuryPanTypesEnum.Platinum40uL,
                                            Resources.Platinum40uL));
                                    _panTypeList.Add(new MercuryPanType(MercuryPanTypesEnum.Alumina40ul,
                                            Resources.Alumina40ul));
                                    OnPropertyChanged("PanTypesList");
                                }
                            }
                        }
                    }
                }

                return _panTypeList;
            }
        }

        public override MercuryPanType GetDefaultPanType()
        {
            // Builds a new Alumina 90 µl pan object on every call rather than returning an entry
            // from PanTypesList.
            return new MercuryPanType(MercuryPanTypesEnum.Alumina90ul, Resources.Alumina90ul);
        }

        public override int MercuryPanToInstrumentId(MercuryPanType mercuryPanType)
        {
            // Formats the enum as its name and parses it back, which yields the enum's own integer
            // value. An undefined value formats as digits and parses back to the same number.
            return (int)Enum.Parse(typeof (MercuryPanTypesEnum),mercuryPanType.PanType.ToString("G"));
        }

        /// <summary>
        /// The base definitions are added first, then the four SDT commands and the node list. The
        /// autosampler hook is attached last.
        /// </summary>
        protected override void InitializeDefinitions()
        {
            base.InitializeDefinitions();
            // START carries no response object, while the three ACTUALS definitions each pair a
            // command with its response type. All four use the same ResponseTimeout of 10000.
            CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.START, "SDTCmdSetProcedureAction", new SDTCmdSetProcedureAction(), null, uint.MaxValue, Int32.MaxValue, null) { ResponseTimeout = 10000 });
            CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.ACTUALS, "SDTCmdGetProcedureAction", new SDTCmdGetProcedureAction(), new SDTCmdGetProcedureAction(), uint.MaxValue, Int32.MaxValue, null) { ResponseTimeout = 10000 });
            CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.ACTUALS, "SDTCmdGetInitialWeightCommand", new SDTCmdGetInitialWeightCommand(), new SDTCmdGetInitialWeightResponse(), uint.MaxValue, Int32.MaxValue, null) { ResponseTimeout = 10000 });
            CommandDefinitions.Add(new CommandDefinition(InstrumentCommandType.ACTUALS, "SDTCmdGetInitialRefWeightCommand", new SDTCmdGetInitialRefWeightCommand(), new SDTCmdGetInitialRefWeightResponse(), uint.MaxValue, Int32.MaxValue, null) { ResponseTimeout = 10000 });

            // The Cortex node is created first so that the same instance can be passed to the
            // blending gas module node built below.
            var sdtCortex = new SDTCortexNode(this);
            var nodes = new List<IMercuryNode>
            {
                sdtCortex,
                new SDTASNode(this),
                new SDTTransducerNode(this),
                new SDTPCUNode(this),
                new MercuryGDMNode(this),
                new SDTBlendingGDMNode(this,sdtCortex)
                
            };

            // Replaces the whole node list. SdtPcu and SdtTransducer search this list on every
            // read.
            Nodes = nodes;

            // Any autosampler property change raises PanTypesList. Listeners that read it again
            // trigger the getter's reconciliation, which adds or removes the small pans.
            AutoSampler.PropertyChanged += (sender, args) =>
            {
                OnPropertyChanged("PanTypesList");
            };
        }

        /// <summary>
        /// Returns the signal ids added to the realtime handler for the given user level.
        /// </summary>
        /// <param name="userLevel"></param>
        /// <returns></returns>
        public override List<int> GetRealTimeSignalList(ApplicationUserLevel userLevel)
        {
            // User levels not listed in the switch fall through and get this empty list.
            List<int> signalIds = new List<int>();

            switch (userLevel)
            {
                //add all signals by default
                case (ApplicationUserLevel.Service):
                case (ApplicationUserLevel.Develop):
                case (ApplicationUserLevel.Manufacturing):
                    {
                        // Takes every SdtSignalIds value except the two filtered out. Cast<int>
                        // unboxes each value, which relies on the enum's underlying type being
                        // int; otherwise it throws InvalidCastException.
                        signalIds.AddRange(Enum.GetValues(typeof(SdtSignalIds)).Cast<object>()
                              .Where(value => (SdtSignalIds)value != SdtSignalIds.NONE)
                              .Where(value => (SdtSignalIds)value != SdtSignalIds.CONTROL_TEMPERATURE /* CTemp no longer used */ )
                              .Cast<int>());
                        break;
                    }
                case (ApplicationUserLevel.Internal):
                case (ApplicationUserLevel.Operator):
                // These levels get a fixed set that depends on the Cortex sampling mode read at
                // call time: 11 signals in single-sample mode and 14 in dual-sample mode, plus 4
                // flow signals when the blending gas module is online.
                case (ApplicationUserLevel.SuperUser):
                    {
                        //=======================================================
                        // SINGLE SAMPLE VIEW
                        //=======================================================
                        if (((SDTCortexNode)Cortex).SamplingMode == SampleModeEnum.SingleSample)
                        {
                            // Single-sample set: combined weight percent and derivative weight,
                            // and one raw sample heat flow.
                            signalIds.Add((int)SdtSignalIds.TEMPERATURE);

                            //add tga signals
                            signalIds.Add((int)SdtSignalIds.HF);
                            signalIds.Add((int)SdtSignalIds.WEIGHT_PERCENT);
                            signalIds.Add((int)SdtSignalIds.DIFFWEIGHT);

                            //add dsc signals
                            signalIds.Add((int)SdtSignalIds.CORRECTED_HF);
                            signalIds.Add((int)SdtSignalIds.INSTRUMENT_STATE);
                            signalIds.Add((int)SdtSignalIds.RAWHEATFLOW);
                            signalIds.Add((int)SdtSignalIds.RAWREFHEATFLOW);
                            signalIds.Add((int)SdtSignalIds.HEATER_POWER);

                            //add generic signals
                            signalIds.Add((int)SdtSignalIds.SAMPLE_TEMPERATURE);
                            signalIds.Add((int)SdtSignalIds.REF_TEMPERATURE);
                        }
                        else //dual sample
                        {
                            // Dual-sample set: separate A and B weights, heats of reaction and raw
                            // heat flows in place of the single-sample weight and heat flow
                            // signals.
                            signalIds.Add((int)SdtSignalIds.TEMPERATURE);

                            //add tga signals
                            signalIds.Add((int)SdtSignalIds.HF);
                            signalIds.Add((int)SdtSignalIds.WEIGHT_A);
                            signalIds.Add((int)SdtSignalIds.WEIGHT_B);

                            //add dsc signals
                            signalIds.Add((int)SdtSignalIds.HEAT_OF_REACTION_A);
                            signalIds.Add((int)SdtSignalIds.HEAT_OF_REACTION_B);
                            signalIds.Add((int)SdtSignalIds.RAW_HEAT_FLOW_A);
                            signalIds.Add((int)SdtSignalIds.RAW_HEAT_FLOW_B);
                            signalIds.Add((int)SdtSignalIds.CORRECTED_HF);
                            signalIds.Add((int)SdtSignalIds.INSTRUMENT_STATE);
                            signalIds.Add((int)SdtSignalIds.RAWREFHEATFLOW);
                            signalIds.Add((int)SdtSignalIds.HEATER_POWER);

                            //add generic signals
                            signalIds.Add((int)SdtSignalIds.SAMPLE_TEMPERATURE);
                            signalIds.Add((int)SdtSignalIds.REF_TEMPERATURE);
                        }

                        //GDM signals
                        if (BlendingGdm != null && BlendingGdm.IsOnline)
                        {
                            // These are the same four flow signals that GetAccessoryBasedSignals
                            // returns, behind the same null and online check.
                            signalIds.Add((int)SdtSignalIds.O2_FLOW);
                            signalIds.Add((int)SdtSignalIds.N2_FLOW);
                            signalIds.Add((int)SdtSignalIds.TOTAL_FLOW);
                            signalIds.Add((int)SdtSignalIds.TARGET_FLOW);
                        }
                        break;
                    }
            }
            return signalIds;
        }

        public override int GetTemperatureEnum()
        {
            return (int)SdtSignalIds.TEMPERATURE;
        }

        public override int GetControlTemperatureEnum()
        {
            // Control temperature maps to HEATER_TEMP. CONTROL_TEMPERATURE is a different id, the
            // one the full realtime list leaves out.
            return (int)SdtSignalIds.HEATER_TEMP;
        }

        public override int GetWeightEnum()
        {
            return (int)SdtSignalIds.WEIGHT;
        }

        public override string GetSignalEnumToString(int signalEnum)
        {
            // Same result as SignalIdToName, since ToString() defaults to the "G" format.
            return ((SdtSignalIds)signalEnum).ToString();
        }

        /// <summary>
        /// Yep its 30
        /// </summary>
        public override int MaxPanNumber
        {
            get { return 30; }
        }
        /// <summary>
        /// And this is 0
        /// </summary>
        public override int MinPanNumber
        {
            get { return 0; }
        }

        public override List<int> MfgSignals
        {
            get
            {
                // A new empty list on every read: this instrument declares no manufacturing-only
                // signals.
                return new List<int>();
            }
        }

        public override List<int> GetAccessoryBasedSignals()
        {
            // The list holds the four flow signals only while a blending gas module exists and is
            // online; otherwise it is empty.
            var signalIds = new List<int>();

            //GDM signals
            if (BlendingGdm != null && BlendingGdm.IsOnline)
            {
                signalIds.Add((int)SdtSignalIds.O2_FLOW);
                signalIds.Add((int)SdtSignalIds.N2_FLOW);
                signalIds.Add((int)SdtSignalIds.TOTAL_FLOW);
                signalIds.Add((int)SdtSignalIds.TARGET_FLOW);
            }
            return signalIds;
        }

        public override bool CanTare
        {
            get
            {
                // Tare needs the Cortex to be idle and no major or critical error on the PCU or
                // transducer. Autosampler errors count only when one is available, so an
                // unavailable autosampler with a major error still allows a tare.
                return !Cortex.InstrumentIsBusy &&
                    !PCU.IsMajorErrorActive &&
                    !PCU.IsCriticalErrorActive &&
                    !Transducer.IsMajorErrorActive &&
                    !Transducer.IsCriticalErrorActive &&
                    (!AutoSampler.IsAvailable ||
                     (!AutoSampler.IsCriticalErrorActive && !AutoSampler.IsMajorErrorActive));
            }
        }

        public override float GetIdleTemperature()
        {
            // Reads the idle temperature from the PCU node on each call, so it follows the PCU's
            // current value.
            return PCU.IdleTemperature;
        }

        /// <summary>
        /// Just a number
        /// </summary>
        /// <returns></returns>
        public override float GetDefaultGdmFlow()
        {
            return 100; 
        }

        /// <summary>
        /// This gate and the two below accept every mode, segment and pan type with an empty
        /// reason; this class adds no restriction through them.
        /// </summary>
        public override bool CanRunMode(MercuryTestMode mode, out string localizedReason)
        {
            localizedReason = "";
            return true;
        }
        public override bool CanRunSegment(InstrumentItemSegment segment, out string localizedReason)
        {
            localizedReason = "";
            return true;
        }
        public override bool CanRunPanType(MercuryPanTypesEnum panType, out string localizedReason)
        {
            localizedReason = "";
            return true;
        }

        /// <summary>
        /// The base check runs first, and when it fails this method returns false without touching
        /// CanRun. A busy Cortex sets CanRunString to the current progress mode text and clears
        /// CanRun.
        /// </summary>
        public override bool ValidateInstrumentCanRun()
        {
            if (!base.ValidateInstrumentCanRun())
                return false;

            if (Cortex.InstrumentIsBusy)
            {
                CanRunString = Cortex.ProgressMode.ToString();
                CanRun = false;
                return false;
            }
            CanRun = true;
            return true;
        }


        /// <summary>
        /// A new dictionary is built on each read so that the labels follow the current sampling
        /// mode: Sample and Reference in single-sample mode, SampleA and SampleB in dual-sample
        /// mode.
        /// </summary>
        public Dictionary<MercurySensorLocation, string> SensorLocationList
        {
            get
            {
                return new Dictionary<MercurySensorLocation, string>
                {
                    // ReSharper disable once ArrangeStaticMemberQualifier
                    {
                        MercurySensorLocation.Sample,
                        ((ISDTCortex) Cortex).SamplingMode == SampleModeEnum.SingleSample
                            ? Resources.Sample
                            : Resources.SampleA
                    },
                    {
                        MercurySensorLocation.Reference,
                        ((ISDTCortex) Cortex).SamplingMode == SampleModeEnum.SingleSample
                            ? Resources.Reference
                            : Resources.SampleB
                    }
                };
            }
        }
    }
}
