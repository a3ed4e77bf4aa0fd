using System;
using System.Collections.Generic;
using CalroVex.InstrumentMercurySdt.Properties;
using CalroVex.InstrumentMercuryTypes;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.InstrumentSupportComms;
using CalroVex.MercuryInstrumentService;

namespace CalroVex.InstrumentMercurySdt.Nodes.Transducer
{
    /// <summary>
    /// SDT transducer: extends the Mercury transducer with reference pan taring, per-pan tare
    /// setup, pre-weighing and furnace life. SetPansToTare sends the whole selection at once, and
    /// an empty list clears it. SetTarePanPanType returns false for a pan number outside the
    /// instrument's range or with no tare item. PreWeigh is exposed as the concrete
    /// PreWeighImplementation rather than its interface.
    /// </summary>
    public interface ISDTTransducer : IMercuryTransducer
    {
        /// <summary>
        /// Gets the current reference pan that is taring.  (Null if a sample pan is currently tarring).
        /// </summary>
        /// <value>The current reference pan taring.</value>
        MercuryTareStatusItem CurrentReferencePanTaring { get; }

        /// <summary>
        /// Sets the type of the pan tare pan.
        /// </summary>
        /// <param name="panNumber">The pan number.</param>
        /// <param name="panType">Type of the pan.</param>
        /// <returns></returns>
        bool SetTarePanPanType(int panNumber, MercuryPanTypesEnum panType);

        /// <summary>
        /// Sets the SDT sensor to use when doing this process
        /// </summary>
        /// <param name="panNumber">The pan number.</param>
        /// <param name="location">The location.</param>
        /// <returns></returns>
        bool SetPanSensorLocation(int panNumber, MercurySensorLocation location);

        /// <summary>
        /// Uses a list of pan positions to tell SDT which pan positions we want to do a force tare on
        /// </summary>
        /// <param name="panLocations">The pan locations.</param>
        bool SetPansToTare(List<Int32> panLocations);

        /// <summary>
        /// Unselects all pans for a Force Tare
        /// </summary>
        void UnSelectAllTarePans();

        /// <summary>
        /// Gets the implementation for Sdt Pre-Weighing
        /// </summary>
        /// <value>The pre weigh.</value>
        PreWeighImplementation PreWeigh { get; }

        /// <summary>
        /// Starts the tare
        /// </summary>
        bool ForceTare();

        /// <summary>
        /// Select all pans of tare
        /// </summary>
        void SelectAllTarePans();

        /// <summary>
        /// Resets the furnace life
        /// </summary>
        bool ResetFurnaceLife();

        /// <summary>
        /// Refresh the furnace over time
        /// </summary>
        void RefreshFurnaceTime();

        /// <summary>
        /// Gets the furnace life status
        /// </summary>
        SDTTransducerGetFurnaceLifeParametersResponse FurnaceLifeInfo { get; }
    }
}
