/*
 * Drives and mirrors an instrument's pre-weigh routine: a tray selection is built from a lazily
 * created list of 30 pans, sent, and followed by a start command, while status objects pushed in
 * from outside copy the run state and per-pan data into properties. Each property change is logged
 * through the instrument and raised through PropertyChanged, and a change on any pan is raised as
 * a change of the whole pan list. PreWeighOnePan reuses StartPreWeigh after rewriting the
 * selection, so both follow the same send order.
 */
namespace CalroVex.InstrumentMercurySdt.Nodes.Transducer
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;

    using InstrumentMercury;

    using InstrumentMercuryTypesSdt.Actions.Commands.Transducer;
    using InstrumentMercuryTypesSdt.Statuses;

    using InstrumentSupport;

    using MercuryDeviceSupport;

    /// <summary>
    /// The pre weigh implementation.
    /// </summary>
    public class PreWeighImplementation : IPreWeighImplementation, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// The instrument.
        /// </summary>
        private IMercuryInstrument _instrument;
        /// <summary>
        /// Built on first read of PreWeighPans unless a list was assigned first.
        /// </summary>
        private List<IPreWeighPan> _preWeighPans;
        private int _currentSamplePanPreWeighing;
        private int _currentRefPanPreWeighing;
        private int _cyclesRemaining;
        private PreWeightState _preWeighState;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreWeighImplementation"/> class.
        /// </summary>
        /// <param name="instrument">
        /// The instrument.
        /// </param>
        public PreWeighImplementation(IMercuryInstrument instrument)
        {
            _instrument = instrument;
        }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// The start pre weigh.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool StartPreWeigh()
        {
            // The selection has to reach the instrument before the start command, so a failed
            // selection stops the method before any start is sent.
            SDTTransducerSelectTrayLocationForPreweighCommand selectLocationCommand = new SDTTransducerSelectTrayLocationForPreweighCommand();

            // This text serves only the success log; with trays 3 and 7 selected it reads "Pre
            // Weigh Pan Selections: 3, 7".
            var selectedPans = new StringBuilder();
            selectedPans.Append("Pre Weigh Pan Selections: ");
            var selectedTrayNumbers = PreWeighPans.Where(x => x.IsSelected).Select(x => x.TrayNumber).ToList();
            selectedPans.Append(string.Join(", ", selectedTrayNumbers));

            InstrumentCommand response;

            // Selected tray numbers are added in list order as unsigned values, so trays 3 and 7
            // become 3u and 7u; with none selected the command goes out with an empty list.
            foreach (var pan in PreWeighPans)
            {
                if (pan.IsSelected)
                {
                    selectLocationCommand.PansToPreWeigh.Add((uint)pan.TrayNumber);
                }
            }

            response = _instrument.SendCommand(selectLocationCommand);

            if (response.Result != InstrumentCommandResult.Success)
            {
                _instrument.Log.Debug(
                    "Failed to set PreWeigh Selection on instrument.  Result = " + response.Result, false);
                return false;
            }

            _instrument.Log.Debug("Successfully Sent PreWeigh Pan Selection to instrument: " + selectedPans, false);

            // Sent only after the selection command reported Success.
            response = _instrument.SendCommand(new MercuryGenericAction(0x0301102B, "GenericAction"));

            if (response.Result != InstrumentCommandResult.Success)
            {
                _instrument.Log.Debug(
                    "Start Pre Weigh Command Failed: result = " + response.Result, false);
                return false;
            }

            _instrument.Log.Debug("Start Pre Weigh Command successfully sent to the instrument", false);
            return true;
        }

        /// <summary>
        /// The stop pre weigh.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool StopPreWeigh()
        {
            // Sends the stop command once and returns whether it reported Success, logging either
            // outcome.
            var response = _instrument.SendCommand(new MercuryGenericAction(0x0301102C, "GenericAction"));
            if (response.Result != InstrumentCommandResult.Success)
            {
                _instrument.Log.Debug(
                    "Stop Pre Weigh Command Failed: result = " + response.Result, false);
                return false;
            }

            _instrument.Log.Debug("Stop Pre Weigh Command successfully sent to the instrument", false);

            return true;
        }

        /// <summary>
        /// Marks only the pan whose tray number equals location and clears every other pan; a
        /// location outside 1 to 30 leaves nothing selected, and the result of StartPreWeigh is
        /// discarded.
        /// </summary>
        public void PreWeighOnePan(int location)
        {
            foreach (var pan in PreWeighPans)
            {
                pan.IsSelected = pan.TrayNumber == location;
            }

            StartPreWeigh();
        }

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local so a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Properties


        public List<IPreWeighPan> PreWeighPans
        {
            get
            {
                // On first access creates 30 unselected pans with weight 0 and tray numbers 1 to
                // 30, the index plus one.
                if (_preWeighPans == null)
                {
                    _preWeighPans = new List<IPreWeighPan>();

                    for (var i = 0; i < 30; ++i)
                    {
                        var pan = new PreWeighPan(false, false, 0d, i + 1);
                        // Forwards any change on a pan as a change of the whole list, so a
                        // listener bound to PreWeighPans hears about edits to single pans.
                        pan.PropertyChanged += (sender, args) => { RaisePropertyChanged(nameof(PreWeighPans)); };
                        _preWeighPans.Add(pan);
                    }
                }

                return _preWeighPans;
            }
            set
            {
                // A list assigned here replaces the lazily built one and is returned as is.
                _preWeighPans = value;
                RaisePropertyChanged(nameof(PreWeighPans));
            }
        }

        public int CurrentSamplePanPreWeighing
        {
            get
            {
                return _currentSamplePanPreWeighing;
            }

            // Private setters mean these values change only through
            // PopulatePropertiesFromPreWeighStatus; each setter logs and raises a change only when
            // the value differs.
            private set
            {
                if (value != _currentSamplePanPreWeighing)
                {
                    _instrument.Log.Debug("Current Sample Pan Pre Weighing Changed to: " + value, false);
                    _currentSamplePanPreWeighing = value;
                    RaisePropertyChanged(nameof(CurrentSamplePanPreWeighing));
                }
                
            }
        }

        public int CurrentRefPanPreWeighing
        {
            get
            {
                return _currentRefPanPreWeighing;
            }

            private set
            {
                if (value != _currentRefPanPreWeighing)
                {
                    _instrument.Log.Debug("Current Ref Pan Pre Weighing Changed to: " + value, false);
                    _currentRefPanPreWeighing = value;
                    RaisePropertyChanged(nameof(CurrentRefPanPreWeighing));
                }
            }
        }

        public int CyclesRemaining
        {
            get
            {
                return _cyclesRemaining;
            }

            private set
            {
                if (value != _cyclesRemaining)
                {
                    _instrument.Log.Debug("Cycles Remaining Changed to: " + value, false);
                    _cyclesRemaining = value;
                    RaisePropertyChanged(nameof(CyclesRemaining));
                }
            }
        }

        public PreWeightState PreWeighState
        {
            get
            {
                return _preWeighState;
            }

            private set
            {
                if (value != _preWeighState)
                {
                    _instrument.Log.Debug("PreWeigh State Changed to: " + value, false);
                    _preWeighState = value;
                    RaisePropertyChanged(nameof(PreWeighState));
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies four status values in a fixed order; the state is written first, so its change
        /// event fires before the pan and cycle events from the same status.
        /// </summary>
        public void PopulatePropertiesFromPreWeighStatus(SDTTransducerPreWeighStatus status)
        {
            PreWeighState = status.PreWeightState;
            CurrentSamplePanPreWeighing = status.CurrentSamplePanPreWeighing;
            CurrentRefPanPreWeighing = status.CurrentReferencePanPreWeighing;
            CyclesRemaining = status.CyclesRemaining;
        }

        public void PopulatePansFromPreWeighStatus(SDTTransducerPreWeighDataStatus status)
        {
            // Anything other than exactly 30 items is ignored without notice, because items are
            // matched to pans by index.
            if (status.PreWeighItems.Count != 30)
            {
                return;
            }

            // Item i goes to PreWeighPans[i], so item 0 updates tray 1, and reading PreWeighPans
            // creates the pans if they do not exist yet.
            for (var i = 0; i < 30; i++)
            {
                PreWeighPans[i].Available = status.PreWeighItems[i].Available;
                PreWeighPans[i].MeasuredWeightMg = status.PreWeighItems[i].MeasuredWeightMg;
                PreWeighPans[i].IsSelected = status.PreWeighItems[i].IsSelected;
                PreWeighPans[i].Status = status.PreWeighItems[i].Status;
                // The sensor position comes from the transducer's tare item at the same index, not
                // from the pre-weigh status, so TareItems must hold at least 30 entries.
                PreWeighPans[i].SensorPosition = _instrument.Transducer.TareItems[i].SensorLocation;
            }
        }
    }
}
