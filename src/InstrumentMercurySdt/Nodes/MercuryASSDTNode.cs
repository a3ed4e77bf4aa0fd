/*
 * Drives a sample-analysis auto sampler. It moves sample and reference pans between tray positions
 * and their cells, homes the auto sampler's motors, and keeps the user calibration points in sync
 * with the instrument. Calibration data is read after initialization, after an apply call, and
 * whenever the instrument reports that the set-active-calibration action ran. Each of these reads
 * sets UserCalibrationPoints, which raises a change notification. Pan moves and reset run in the
 * background. Their outcome is reported as a bool to an optional callback, and every move ends
 * with a lid-close command unless the caller opts out.
 */
using System;
using System.Linq;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercuryTypes.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler;
using CalroVex.InstrumentMercuryTypes.Statuses.AutoSampler;
using System.Threading.Tasks;

namespace CalroVex.InstrumentMercurySdt.Nodes
{
    /// <summary>
    /// Auto sampler node that handles sample and reference pans and the auto sampler calibration
    /// </summary>
    public class SDTASNode : MercuryAutoSamplerNode
    {
        /// <summary>
        /// Last user calibration read from the instrument; it stays null until the first successful
        /// read.
        /// </summary>
        AutoSamplerPositionData _userCalibrationPoints;
        /// <summary>
        /// Cell position used for the reference pan, in the same numbering as tray locations; the
        /// sample cell is the literal 500 used below.
        /// </summary>
        private int _referenceLocation = 501;

        #region constructors
        /// <summary>
        /// Registers the three calibration commands with the instrument. The set-active-calibration
        /// command is also registered as an action status, which is what lets StatusReceived
        /// recognise its completion by ID.
        /// </summary>
        public SDTASNode(IMercuryInstrument instrument) : base(instrument)
        {
            // Add MFG Supported Commands to Instrument
            Instrument.AddCommandDefinition(new MercuryAutoSamplerSetStoredCalibrations(), null, 10000, null);
            Instrument.AddCommandDefinition(new MercuryAutoSamplerSetActiveCalFlash(), null, 10000, null);
            Instrument.AddCommandDefinition(new MercuryAutoSamplerGetStoredCalibrations(), new MercuryAutoSamplerGetStoredCalibrationsResponse(), 10000, null);
            Instrument.AddActionStatusDefinition(this, new MercuryGenericAction(
                                                MercuryAutoSamplerSetActiveCalFlash.ID,
                                                typeof(MercuryAutoSamplerSetActiveCalFlash).Name));
        }

        /// <summary>
        /// StartInit runs before base initialization, and EndInit runs only inside the background
        /// task after the calibration read returns, so initialization is not marked finished until
        /// that read has completed. A failed read still calls EndInit and leaves
        /// UserCalibrationPoints unchanged.
        /// </summary>
        public override void Init()
        {
            StartInit();

            base.Init();

            // Load stored calibrations:
            Task.Factory.StartNew(() =>
            {
                // This command is sent without a SelectedCalSet, so it reads whatever set the
                // command selects by default. The later refresh reads use the same default.
                var results = Instrument.SendCommand(new MercuryAutoSamplerGetStoredCalibrations());

                if (results.Result == InstrumentCommandResult.Success)
                {
                    var response = results.Response as MercuryAutoSamplerGetStoredCalibrationsResponse;
                    UserCalibrationPoints = response.CalibrationPoints;
                }
                EndInit();
            });
        }
        #endregion

        #region Properties

        /// <summary>
        /// Private setter: only reads from the instrument change this value. It logs and raises the
        /// property change on every assignment, even if the new value equals the old one.
        /// </summary>
        public AutoSamplerPositionData UserCalibrationPoints
        {
            get { return _userCalibrationPoints; }
            private set { 
                _userCalibrationPoints = value;
                this.Instrument.Log.Debug("AutoSampler User Calibration Points refreshed");
                RaisePropertyChanged("UserCalibrationPoints");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the manufacturing calibration set, then copies it into the user set through
        /// ApplyCalPointsToUserCalibration. It returns false, without writing anything, if the read
        /// fails.
        /// </summary>
        public bool ApplyMfgDefaultsToUserCalibration()
        {
            AutoSamplerPositionData mfgCalibrationPoints = null;

            var results = Instrument.SendCommand(new MercuryAutoSamplerGetStoredCalibrations()
            { 
                SelectedCalSet = CalibrationSet.MfgCal
            });


            if (results.Result == InstrumentCommandResult.Success)
            {
                mfgCalibrationPoints = (results.Response as MercuryAutoSamplerGetStoredCalibrationsResponse).CalibrationPoints;
            }
            else
            {
                this.Instrument.Log.Debug("Failed to get the Mfg defaults from the instruments: " + results.Result.ToString(), true);
                return false;
            }

            return ApplyCalPointsToUserCalibration(mfgCalibrationPoints);

        }

        //Applies the passed in Auto Sampler Calibration Points to the Users Calibration Point in instrument
        //Applies to settings in both flash and the active calibration settings
        public bool ApplyCalPointsToUserCalibration(AutoSamplerPositionData points)
        {
            // Three steps in a fixed order: store the points into the user set, make the user set
            // active, then read it back. A failure in either of the first two returns false at
            // once, so the user set may be written but not activated.
            var results = Instrument.SendCommand(new MercuryAutoSamplerSetStoredCalibrations()
            {
                Destination = CalibrationSet.UserCal,
                CalibrationPoints = points
            });

            if (results.Result != InstrumentCommandResult.Success)
            {
                this.Instrument.Log.Debug("Failed to set the Mfg defaults to the instrument: " + results.Result.ToString(), true);
                return false;
            }

            // Activation comes after the store so that the newly written points are the ones made
            // active.
            results = Instrument.SendCommand(new MercuryAutoSamplerSetActiveCalFlash()
            {
                Destination = CalibrationSet.UserCal
            });

            if (results.Result != InstrumentCommandResult.Success)
            {
                this.Instrument.Log.Debug("Failed to set the Mfg defaults to the instruments: " + results.Result.ToString(), true);
                return false;
            }

            this.Instrument.Log.Debug("Successfully applied the Mfg defaults to the Auto Sampler's user calibration");

            //Refresh user calibration
            results = Instrument.SendCommand(new MercuryAutoSamplerGetStoredCalibrations());

            if (results.Result == InstrumentCommandResult.Success)
            {
                var response = results.Response as MercuryAutoSamplerGetStoredCalibrationsResponse;
                UserCalibrationPoints = response.CalibrationPoints;
            }

            return true;
        }

        #endregion

        #region Status

        /// <summary>
        /// Copies the reference return location from the auto sampler status. It raises the
        /// property change only when the value differs, so repeated identical statuses produce no
        /// notifications.
        /// </summary>
        void SetDSCASStatusProperties(MercuryASStatus status)
        {
            if (ReferenceReturnLocation != status.ReferenceReturnLocation)
            {
                ReferenceReturnLocation = status.ReferenceReturnLocation;
                RaisePropertyChanged("ReferenceReturnLocation");
            }
        }

        public override void StatusReceived(IMercuryStatus status)
        {
            // The base class handles the status first, so its state is up to date before this node
            // reacts.
            base.StatusReceived(status);

            if (status is MercuryASStatus)
            {
                var asStatus = status as MercuryASStatus;
                SetDSCASStatusProperties(asStatus);
            }

            if (status is MercuryActionStatus)
            {
                var action = status as MercuryActionStatus;
                // When the instrument reports the set-active-calibration action, the node sends a
                // new read on the status-handling thread and waits for it to finish. A failed read
                // leaves the stored points unchanged.
                if (action.Command.Id == MercuryAutoSamplerSetActiveCalFlash.ID)
                {

                    var results = Instrument.SendCommand(new MercuryAutoSamplerGetStoredCalibrations());

                    if (results.Result != InstrumentCommandResult.Success)
                    {
                        return;
                    }
                    var response = results.Response as MercuryAutoSamplerGetStoredCalibrationsResponse;
                    UserCalibrationPoints = response.CalibrationPoints;
                }
            }
        }
        #endregion

        /// <summary>
        /// Set only from auto sampler status. A value of 0 means the reference pan has no return
        /// location, and UnloadReference then does nothing.
        /// </summary>
        public int ReferenceReturnLocation
        {
            get; private set;
        }
        /// <summary>
        /// Moves the pan at the given tray location into the reference cell, then closes the lid.
        /// The lid command is sent even if the move failed. The result is true only if both
        /// commands succeed, for example false when the move fails and the lid closes.
        /// </summary>
        public bool LoadReference(int location, Action<bool> onCompletion = null)
        {
            return StartNew<bool>(() =>
            {
                Instrument.Log.Debug("Load Reference Pan sent to Instrument");
                var results = Instrument.SendCommand(new MercuryCmdASMovePanAction()
                {
                    FromLocation = location,
                    ToLocation = _referenceLocation,
                    PanType = MercuryPanTypesEnum.None
                });

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send AutoSampler Move command during load reference: " + results.Result.ToString());
                }
                var moved = results.Result == InstrumentCommandResult.Success;
                var action = new MercuryCmdASMoveLidAction
                {

                    MoveLid = MercuryMoveLidState.CLOSE
                };
                results = Instrument.SendCommand(action);

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send park command: " + results.Result.ToString());
                }
                // The move result is captured in moved before results is reused for the lid
                // command, so a failed move cannot be hidden by a successful lid close.
                return moved && (results.Result == InstrumentCommandResult.Success);
            }, onCompletion);
        }


        /// <summary>
        /// Same sequence as LoadReference, but the destination is the sample cell, position 500.
        /// </summary>
        public override bool LoadSample(int location, Action<bool> onCompletion = null)
        {
          return StartNew<bool>(() =>
          {
              Instrument.Log.Debug("Load Sample Pan sent to Instrument");
              var results = Instrument.SendCommand(new MercuryCmdASMovePanAction()
              {
                  FromLocation = location,
                  ToLocation = 500,
                  PanType = MercuryPanTypesEnum.None
              });

              if (results.Result != InstrumentCommandResult.Success)
              {
                  this.Instrument.Log.Debug("Failed to send AutoSampler Move command during load sample: " + results.Result.ToString());
              }
              var moved = results.Result == InstrumentCommandResult.Success;
              var action = new MercuryCmdASMoveLidAction
              {
                  
                  MoveLid = MercuryMoveLidState.CLOSE
              };
              results = Instrument.SendCommand(action);

              if (results.Result != InstrumentCommandResult.Success)
              {
                  this.Instrument.Log.Debug("Failed to send park command: " + results.Result.ToString());
              }
              return moved && (results.Result == InstrumentCommandResult.Success);
          }, onCompletion);
        }

        /// <summary>
        /// Moves the pan from the sample cell back to SampleReturnLocation. When that location is
        /// 0, it reports success without sending any command.
        /// </summary>
        public override bool UnloadSample(Action<bool> onCompletion = null, bool closeLid = true)
        {
            return StartNew<bool>(() =>
            {
                if (SampleReturnLocation == 0)
                {
                    return true; //No need to do anything if there is not Sample return location.
                }

                Instrument.Log.Debug("Unload Sample Pan sent to Instrument");
                var results = Instrument.SendCommand(new MercuryCmdASMovePanAction()
                {
                    FromLocation = 500,
                    ToLocation = SampleReturnLocation,
                    PanType = MercuryPanTypesEnum.None
                });

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send AutoSampler Move command during unload sample: " + results.Result.ToString());
                }
                var moved = results.Result == InstrumentCommandResult.Success;
                // With closeLid false, only the move result is returned and the lid is left as it
                // is.
                if (!closeLid)
                {
                    return moved;
                }
                var action = new MercuryCmdASMoveLidAction
                {
                    MoveLid = MercuryMoveLidState.CLOSE
                };
                results = Instrument.SendCommand(action);

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send park command: " + results.Result.ToString());
                }
                return moved && (results.Result == InstrumentCommandResult.Success);
            }, onCompletion);
        }

        /// <summary>
        /// Mirror of UnloadSample for the reference cell. It uses ReferenceReturnLocation, which is
        /// the value last received in auto sampler status.
        /// </summary>
        public bool UnloadReference(Action<bool> onCompletion = null, bool closeLid = true)
        {
            return StartNew<bool>(() =>
            {
                if (ReferenceReturnLocation == 0)
                {
                    return true; //No need to do anything if there is not reference return location.
                }
                Instrument.Log.Debug("Unload Reference Pan sent to Instrument");
                var results = Instrument.SendCommand(new MercuryCmdASMovePanAction()
                {
                    FromLocation = _referenceLocation,
                    ToLocation = ReferenceReturnLocation,
                    PanType = MercuryPanTypesEnum.None
                });

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send AutoSampler Move command during unload reference: " + results.Result.ToString());
                }
                var moved = results.Result == InstrumentCommandResult.Success;
                if (!closeLid)
                {
                    return moved;
                }
                var action = new MercuryCmdASMoveLidAction
                {
                    MoveLid = MercuryMoveLidState.CLOSE
                };
                results = Instrument.SendCommand(action);

                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to send park command: " + results.Result.ToString());
                }
                return moved && (results.Result == InstrumentCommandResult.Success);
            }, onCompletion);
        }
        /// <summary>
        /// Fixed count of tray positions reported for this auto sampler.
        /// </summary>
        public override int NumberTrayLocations
        {
            get
            {
                return 30;
            }
        }


        /// <summary>
        /// Returns true as soon as the reset task is started, whatever happens on the instrument.
        /// The real outcome arrives only through onCompletion.
        /// </summary>
        public override bool Reset(Action<bool> onCompletion)
        {
            Task.Factory.StartNew(() =>
            {
                Instrument.Log.Debug("Beginning Autosampler reset sequence");
                // A single action object is reused for each axis by changing MotorResetHome
                // between sends. Each change is made only after the previous send has returned.
                var resetAction = new MercuryCmdASSingleAxisResetHomeAction
                {
                    MotorResetHome = MotorSelection.ZMotor
                };

                //Reset Z
                Instrument.Log.Debug("Sending reset Z motor command");
                var results = Instrument.SendCommand(resetAction);
                Instrument.Log.Debug($"ASNode: AS RESET ERRORCODE:{results.ErrorCode}");

                //Reset Y
                resetAction.MotorResetHome = MotorSelection.YMotor;

                // Each step runs only if the previous one succeeded, in the order Z, Y, X, pan
                // grip, clear pan status, close lid. For example, if Y fails, X is never homed and
                // results still holds the Y failure.
                if (results.Result == InstrumentCommandResult.Success)
                {
                    Instrument.Log.Debug("Sending reset Y motor command");
                    results = Instrument.SendCommand(resetAction);
                    Instrument.Log.Debug($"ASNode: AS RESET ERRORCODE:{results.ErrorCode}");

                    //Reset X
                    resetAction.MotorResetHome = MotorSelection.XMotor;

                    if (results.Result == InstrumentCommandResult.Success)
                    {
                        Instrument.Log.Debug("Sending reset X motor command");
                        results = Instrument.SendCommand(resetAction);
                        Instrument.Log.Debug($"ASNode: AS RESET ERRORCODE:{results.ErrorCode}");

                        //Reset Pan Grip
                        resetAction.MotorResetHome = MotorSelection.PanGripMotor;

                        if (results.Result == InstrumentCommandResult.Success)
                        {
                            Instrument.Log.Debug("Sending reset Grip motor command");
                            results = Instrument.SendCommand(resetAction);

                            if (results.Result == InstrumentCommandResult.Success)
                            {
                                Instrument.Log.Debug("Sending Clear Pan status command");
                                // After homing, a generic controller action is sent; per the log
                                // line before it, this clears the pan status.
                                results = Instrument.SendCommand(new MercuryGenericAction((MercuryCommandItemId)MercuryControllerCommand.GenericAction, "GenericAction"));

                                if (results.Result == InstrumentCommandResult.Success)
                                {
                                    Instrument.Log.Debug("Sending Park Command");
                                    var action = new MercuryCmdASMoveLidAction
                                    {
                                        MoveLid = MercuryMoveLidState.CLOSE
                                    };
                                    results = Instrument.SendCommand(action);
                                }
                            }
                        }
                    }
                }

                // results holds the last command that was sent, so the failure log and the
                // callback value describe the first step that failed, or the lid close if every
                // step ran.
                if (results.Result != InstrumentCommandResult.Success)
                {
                    this.Instrument.Log.Debug("Failed to complete auto sampler reset: " + results.CommandKey + results.Result.ToString());
                }

                if (onCompletion != null)
				{
                    onCompletion.Invoke(results.Result == InstrumentCommandResult.Success);
                }
            });

            return true;
        }
    }
}
