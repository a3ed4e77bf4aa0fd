/*
 * Drives the SDT transducer by extending the base Mercury transducer node with tare, pre-weigh and
 * furnace-life handling. The constructor creates the PreWeigh model and registers the SDT status
 * and command definitions with the instrument. Init then queries tare status, pre-weigh status,
 * pre-weigh data and furnace life on a background task, bracketed by StartInit and EndInit.
 * StatusReceived feeds the same state from unsolicited statuses: TareItems, the current sample and
 * reference pans, and PreWeigh. The public operations send one command each and report whether the
 * instrument returned Success, while _canSendPanUpdates mutes per-item change forwarding during
 * bulk selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercury.Nodes;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercurySdt.Nodes.Transducer
{
	public class SDTTransducerNode : MercuryTransducerNode, ISDTTransducer
	{
		private MercuryTareStatusItem _currentReferencePanTaring;

		/// <summary>
		/// Reference pan currently being tared, looked up from the tare state change status; null
		/// when no tare item has the reported ReferencePanId.
		/// </summary>
		public MercuryTareStatusItem CurrentReferencePanTaring
		{
			get { return _currentReferencePanTaring; }
			set
			{
				_currentReferencePanTaring = value;
				RaisePropertyChanged(nameof(CurrentReferencePanTaring));
			}
		}

		/// <summary>
		/// Returns false without sending when panNumber is outside the instrument's pan range or no
		/// tare item sits at that tray location. The item's PanType is changed locally before the
		/// command goes out, so it stays changed even if the instrument rejects it.
		/// </summary>
		public bool SetTarePanPanType(int panNumber, MercuryPanTypesEnum panType)
		{
			Instrument.Log.Debug($"Sending Set Pan Type to instrument");
			if (panNumber > Instrument.MaxPanNumber || panNumber < Instrument.MinPanNumber) return false;

			var item = TareItems.FirstOrDefault(x => x.TrayLocation == panNumber);
			if (item == null) return false;

			item.PanType = panType;
			return Instrument.SendCommand(new MercuryTransducerSetPanTypeForTareCommand
			{
				TrayLocation = item.TrayLocation, PanType = item.PanType
			}).Result == InstrumentCommandResult.Success;
		}

		public bool SetPanSensorLocation(int panNumber, MercurySensorLocation location)
		{
			Instrument.Log.Debug("Sending Set Sensor Location to instrument");
			return Instrument.SendCommand(new SDTTransducerSetTrayLocationTareTypeCommand
			{
				TrayLocation = (uint)panNumber, SensorLocation = location
			}).Result == InstrumentCommandResult.Success;
		}

		/// <summary>
		/// While false, ItemOnPropertyChanged drops tare item changes; it is lowered only inside
		/// the bulk select and unselect loops.
		/// </summary>
		private bool _canSendPanUpdates = true;
		public SDTTransducerNode(IMercuryInstrument instrument) :
			base(instrument)
		{
			// PreWeigh is created before any status definition is registered, because
			// StatusReceived, UpdateTrayLocation and Init all dereference it.
			PreWeigh = new PreWeighImplementation(instrument);
			//Status definitions
			Instrument.AddStatusDefinition(this, new SDTTransducerTareStatus());
			Instrument.AddStatusDefinition(this, new SDTTransducerTareStateChangeStatus());
			Instrument.AddStatusDefinition(this, new SDTTransducerPreWeighStatus());
			Instrument.AddStatusDefinition(this, new SDTTransducerPreWeighDataStatus());

			//Command definitions
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x03001004), new SDTTransducerGetTareStatusResponse());
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x0300102D), new SDTTransducerGetPreWeighDataResponse());
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x0300102C), new SDTTransducerGetPreWeighStatusResponse());
			// Set commands are registered with a null response because no payload is decoded for
			// them.
			Instrument.AddCommandDefinition(new SDTTransducerSetTrayLocationTareTypeCommand(), null);
			Instrument.AddCommandDefinition(new SDTTransducerSetPanTypeForTareCommand(), null);
			Instrument.AddCommandDefinition(new SDTTransducerSelectTrayLocationForTareCommand(), null );

			// The action sent by StartTareCalibration and the one sent by ForceTare.
			Instrument.AddCommandDefinition(new MercuryGenericAction(0x0301100A), null);
			Instrument.AddCommandDefinition(new MercuryGenericAction(0x0301100C), null);

			Instrument.AddStatusDefinition(this, new SDTTransducerPreWeighDataStatus());
			Instrument.AddStatusDefinition(this, new SDTTransducerPreWeighStatus());
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x0300102D), new SDTTransducerGetPreWeighDataResponse());
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x0300102C), new SDTTransducerGetPreWeighStatusResponse());
			Instrument.AddCommandDefinition(new SDTTransducerSelectTrayLocationForPreweighCommand(), null);
			// The 0x0301102E action below is the one ResetFurnaceLife sends.
			Instrument.AddCommandDefinition(new MercuryGenericAction(0x0301102B), null);
			Instrument.AddCommandDefinition(new MercuryGenericAction(0x0301102C), null);
			Instrument.AddCommandDefinition(new MercuryGenericAction(0x0301102E), null);
			// Pairs the furnace-life query with the response type that RefreshFurnaceTime checks
			// for.
			Instrument.AddCommandDefinition(new MercuryGenericGet(0x0300102E), new SDTTransducerGetFurnaceLifeParametersResponse());
		}

		/// <summary>
		/// Forwards tare item changes through RaiseTareItemChanged only when not muted, so a bulk
		/// selection does not forward one change per pan.
		/// </summary>
		protected override void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (_canSendPanUpdates)
			{
				RaiseTareItemChanged(sender, propertyChangedEventArgs);
			}
		}

		[SuppressMessage("ReSharper", "BitwiseOperatorOnEnumWithoutFlags")]
		public override void StatusReceived(IMercuryStatus status)
		{
			// The base node handles the status first, and the switch below adds the SDT handling
			// chosen by status id.
			base.StatusReceived(status);
			switch (status.Id)
			{
				case 0x03021003:
					var tareStatus = status as SDTTransducerTareStatus;
					foreach (var item in tareStatus.TareItems)
					{
						// Entries with tray location 0 are skipped. Each other entry goes through
						// the UpdateTrayLocation override, which also syncs the matching pre-weigh
						// pan.
						if (item.TrayLocation != 0)
						{
							UpdateTrayLocation(item);
						}
					}
					break;
				case 0x03021004:
					if (status is SDTTransducerTareStateChangeStatus tareStateChangeStatus)
					{
						TareCyclesRemaining = (int)tareStateChangeStatus.TareCyclesRemaining;
						// Both pans are resolved against the current TareItems, so a pan id with
						// no matching tare item gives null.
						CurrentSamplePanTaring = TareItems.FirstOrDefault(pan => pan.TrayLocation == tareStateChangeStatus.SamplePanId);
						CurrentReferencePanTaring = TareItems.FirstOrDefault(pan => pan.TrayLocation == tareStateChangeStatus.ReferencePanId);
						// All three at zero is treated as the end of a tare run and reloads
						// TareItems. For example, sample 0, reference 0 and cycles 0 triggers a
						// refresh, but sample 0, reference 0 and cycles 2 does not.
						if (tareStateChangeStatus.ReferencePanId == 0 &&
						    tareStateChangeStatus.SamplePanId == 0 && TareCyclesRemaining == 0)
						{
							RefreshTareItems();
						}
					}
					break;
				case 0x0302100D:
					if (status is SDTTransducerPreWeighStatus preWeighStatus)
					{
						PreWeigh.PopulatePropertiesFromPreWeighStatus(preWeighStatus);
					}
					break;
				case 0x0302100E:
					if (status is SDTTransducerPreWeighDataStatus preWeighDataStatus)
					{
						PreWeigh.PopulatePansFromPreWeighStatus(preWeighDataStatus);
					}
					break;
			}
		}

		/// <summary>
		/// Init returns before the queries finish, because they run on a background task and
		/// EndInit is called only after the last one. A failed query is logged and the following
		/// queries still run.
		/// </summary>
		public override void Init()
		{
			StartInit();
			base.Init();
			Task.Factory.StartNew(() =>
			{
				var response = Instrument.SendCommand(new MercuryGenericGet(0x03001004));

				if (response.Result == InstrumentCommandResult.Success)
				{
					TareItems = (response.Response as SDTTransducerGetTareStatusResponse).TareStatus.TareItems;
					RaisePropertyChanged(nameof(TareItems));
				}
				else
				{
					Instrument.Log.Debug($"Failed to get tare status: {response.Result}");
				}
				
				response = Instrument.SendCommand(new MercuryGenericGet(0x0300102C));
				if (response.Result == InstrumentCommandResult.Success)
				{
					if (response.Response is SDTTransducerGetPreWeighStatusResponse getPreWeighStatus)
					{
						PreWeigh.PopulatePropertiesFromPreWeighStatus(getPreWeighStatus.PreWeighStatus);
						RaisePropertyChanged(nameof(PreWeigh));
					}
					else
					{
						Instrument.Log.Debug("Failed to cast response to Get Pre Weigh Status Response");
					}
				}
				else
				{
					Instrument.Log.Debug($"Get Pre Weigh Status Command Failed: Result = {response.Result}");
				}

				response = Instrument.SendCommand(new MercuryGenericGet(0x0300102D));
				if (response.Result == InstrumentCommandResult.Success)
				{
					if (response.Response is SDTTransducerGetPreWeighDataResponse getPreWeighData)
					{
						PreWeigh.PopulatePansFromPreWeighStatus(getPreWeighData.PreWeighData);
						RaisePropertyChanged(nameof(PreWeigh));
					}
					else
					{
						Instrument.Log.Debug("Failed to cast response to Get Pre Weigh Data Status Response");
					}
				}
				else
				{
					Instrument.Log.Debug($"Get Pre Weigh Data Status Command Failed: Result = {response.Result}");
				}

				// Furnace life is read on the same background task, so it is settled before
				// EndInit.
				RefreshFurnaceTime();
				EndInit();
			});
		}

		/// <summary>
		/// Weight calibration is not offered on this node, so nothing is sent and the result is
		/// always false.
		/// </summary>
		public override bool StopWeightCal()
		{
			return false;
		}

		/// <summary>
		/// After the base update, the sensor location is copied onto the pre-weigh pan with the
		/// same tray number, if there is one.
		/// </summary>
		protected override void UpdateTrayLocation(MercuryTareStatusItem tareItem)
		{
			base.UpdateTrayLocation(tareItem);
			var panItem = PreWeigh.PreWeighPans.FirstOrDefault(x => x.TrayNumber == tareItem.TrayLocation);
			if (panItem != null)
			{
				panItem.SensorPosition = tareItem.SensorLocation;
			}
		}

		/// <summary>
		/// Sends nothing and always reports true, and onCompletion is not invoked here.
		/// </summary>
		public override bool ApplyTrayConfiguration(Action<bool> onCompletion = null)
		{
			return true;
		}

		/// <summary>
		/// Returns false without sending when disconnected. On success TareItems is replaced by a
		/// new list of the returned items. On failure the existing items are kept, and the return
		/// value mirrors the command result.
		/// </summary>
		public override bool RefreshTareItems()
		{
			if (!Instrument.IsConnected)
			{
				return false;
			}

			var result = Instrument.SendCommand(new MercuryGenericGet(0x03001004));
			if (result.Result == InstrumentCommandResult.Success)
			{
				var tareStatusCommand = result.Response as SDTTransducerGetTareStatusResponse;
				var tareItems = new List<MercuryTareStatusItem>();
				tareItems.AddRange(tareStatusCommand.TareStatus.TareItems);
				TareItems = tareItems;
				Instrument.Log.Debug($"Get Tare Status successfully sent to the instrument");
			}
			else
			{
				Instrument.Log.Debug($"Get Tare Status failed: result = {result.Result}");
			}

			return result.Result == InstrumentCommandResult.Success;
		}

		/// <summary>
		/// Every blocking condition is checked before deciding, so the log names all of them: a
		/// major or critical error on Cortex, PCU or Transducer, or a busy Cortex. If any applies,
		/// nothing is sent.
		/// </summary>
		public override bool StartTareCalibration(Action<bool> onCompletion = null)
		{
			bool tareAllowed = true;
			System.Text.StringBuilder reasons = new System.Text.StringBuilder();
			reasons.Append("Cannot tare due to: ");
			if (Instrument.Cortex.IsMajorErrorActive ||
			    Instrument.Cortex.IsCriticalErrorActive)
			{
				tareAllowed = false;
				reasons.Append("Cortex Has Errors. ");
			}
			if (Instrument.PCU.IsMajorErrorActive ||
			    Instrument.PCU.IsCriticalErrorActive)
			{
				tareAllowed = false;
				reasons.Append("PCU Has Errors. ");
			}
			if (Instrument.Transducer.IsMajorErrorActive ||
			    Instrument.Transducer.IsCriticalErrorActive)
			{
				tareAllowed = false;
				reasons.Append("Transducer Has Errors. ");
			}
			if (Instrument.Cortex.InstrumentIsBusy)
			{
				tareAllowed = false;
				reasons.Append("Cortex is busy: " + Instrument.Cortex.ProgressMode);
			}

			if (!tareAllowed)
			{
				Instrument.Log.Debug("Cannot tare: " + reasons);
				return false;
			}

			// The send runs through StartNew together with onCompletion, and the delegate returns
			// true only when the instrument reports Success.
			return StartNew(() =>
			{
				var result = Instrument.SendCommand(new MercuryGenericAction(0x0301100A));
				if (result.Result != InstrumentCommandResult.Success)
				{
					Instrument.Log.Debug($"Start Tare failed: result = {result.Result}");
					return false;
				}

				Instrument.Log.Debug($"Start Tare successfully sent to the instrument");
				return true;
			}, onCompletion);
		}

		/// <summary>
		/// The only assignment in this class is in the constructor. The Populate calls change the
		/// object in place, which is why Init raises PreWeigh changed explicitly after each one.
		/// </summary>
		public PreWeighImplementation PreWeigh
		{
			get { return _preWeigh; }
			private set
			{
				_preWeigh = value;
				RaisePropertyChanged(nameof(PreWeigh));
			}
		}

		/// <summary>
		/// Sends the force-tare action without the error and busy checks that StartTareCalibration
		/// applies.
		/// </summary>
		public bool ForceTare()
		{
			Instrument.Log.Debug($"Sending Force Tare to the instrument");
			var result = Instrument.SendCommand(new MercuryGenericAction(0x0301100C));
			if (result.Result != InstrumentCommandResult.Success)
			{
				Instrument.Log.Debug($"Force Tare Command Failed: result = {result.Result}");
				return false;
			}

			Instrument.Log.Debug($"Force Tare Successful");
			return true;
		}

		private PreWeighImplementation _preWeigh;

		/// <summary>
		/// Returns true without sending when disconnected. Convert.ToUInt32 throws
		/// OverflowException for a negative location.
		/// </summary>
		public bool SetPansToTare(List<int> panLocations)
		{
			if (!Instrument.IsConnected)
			{
				return true;
			}
			Instrument.Log.Debug("Sending Set Pan List to Tare to instrument");
			var panNumbers = panLocations.Select(Convert.ToUInt32).ToList();
			var result = Instrument.SendCommand(new SDTTransducerSelectTrayLocationForTareCommand
			{
				PansToTare = panNumbers
			});

			if (result.Result != InstrumentCommandResult.Success)
			{
				Instrument.Log.Debug("Failed to send set tray location for tare: " + result.Result);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Updates are muted while SelectForTare is set on every item, then restored before the
		/// single SetPansToTare call. For example, items at locations 1, 2 and 5 send the list [1,
		/// 2, 5], and then the whole collection is announced as changed once.
		/// </summary>
		public void SelectAllTarePans()
		{
			_canSendPanUpdates = false;
			foreach (var traypan in TareItems)
			{
				traypan.SelectForTare = true;
			}

			_canSendPanUpdates = true;
			SetPansToTare(TareItems.Where(x => x.SelectForTare).Select(x => (int)x.TrayLocation).ToList());
			RaisePropertyChanged(nameof(TareItems));
		}

		/// <summary>
		/// Furnace life is re-read on both success and failure, so FurnaceLifeInfo follows the
		/// instrument either way.
		/// </summary>
		public bool ResetFurnaceLife()
		{
			var result = Instrument.SendCommand(new MercuryGenericAction(0x0301102E));
			if (result.Result != InstrumentCommandResult.Success)
			{
				Instrument.Log.Debug($"Reset Furnace Life Command Failed: result = {result.Result}");
				RefreshFurnaceTime();
				return false;
			}

			Instrument.Log.Debug($"Reset Furnace Life Command successfully sent to the instrument");
			RefreshFurnaceTime();
			return true;
		}

		public SDTTransducerGetFurnaceLifeParametersResponse FurnaceLifeInfo
		{
			get { return _furnaceLifeInfo; }
			private set
			{
				_furnaceLifeInfo = value;
				RaisePropertyChanged(nameof(FurnaceLifeInfo));
			}
		}

		/// <summary>
		/// FurnaceLifeInfo changes only on a successful response of the expected type. Otherwise
		/// the previous value is kept and the problem is logged.
		/// </summary>
		public void RefreshFurnaceTime()
		{
			var result = Instrument.SendCommand(new MercuryGenericGet(0x0300102E));
			if (result.Result == InstrumentCommandResult.Success)
			{
				if (result.Response is SDTTransducerGetFurnaceLifeParametersResponse getFurnaceTime)
				{
					FurnaceLifeInfo = getFurnaceTime;
					return;
				}

				Instrument.Log.Debug("Failed to cast response to SDTTransducerGetFurnaceLifeParametersResponse");
			}
			else
			{
				Instrument.Log.Debug($"SDTTransducerGetFurnaceLifeParametersResponse Command Failed: Result = {result.Result}");
			}
		}
		private SDTTransducerGetFurnaceLifeParametersResponse _furnaceLifeInfo;

		/// <summary>
		/// Mirrors SelectAllTarePans, except every item is cleared and an empty location list is
		/// sent.
		/// </summary>
		public void UnSelectAllTarePans()
		{
			_canSendPanUpdates = false;
			foreach (var traypan in TareItems)
			{
				traypan.SelectForTare = false;
			}

			_canSendPanUpdates = true;
			SetPansToTare(new List<int>());
			RaisePropertyChanged(nameof(TareItems));
		}
	}
}
