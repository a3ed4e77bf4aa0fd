using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.Transducer;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;

namespace CalroVex.InstrumentMercurySdt.Nodes.Transducer
{
    /// <summary>
    /// Interface for the PreWeigh Implementation
    /// </summary>
    public interface IPreWeighImplementation: INotifyPropertyChanged
    {
        /// <summary>
        /// Pre Weigh the selected Pans
        /// </summary>
        bool StartPreWeigh();

        /// <summary>
        /// Stops the Pre-Weighing of the Pans
        /// </summary>
        bool StopPreWeigh();

        /// <summary>
        /// Pre Weighs One Pan at the Selected Location
        /// </summary>
        /// <param name="location">The location.</param>
        void PreWeighOnePan(Int32 location);

        /// <summary>
        /// Gets the Status of the Selected Pans
        /// </summary>
        List<IPreWeighPan> PreWeighPans { get; set; }

        /// <summary>
        /// Gets the current pan preweighing.
        /// </summary>
        /// <value>The current pan preweighing.</value>
        Int32 CurrentSamplePanPreWeighing { get; }

        /// <summary>
        /// Gets the current reference pan pre weighing
        /// </summary>
        /// <value>The current reference pan pre weighing.</value>
        Int32 CurrentRefPanPreWeighing { get; }

        /// <summary>
        /// Gets the cycles Remaining
        /// </summary>
        /// <value>The cycles remaining.</value>
        Int32 CyclesRemaining { get; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        PreWeightState PreWeighState { get; }

        /// <summary>
        /// Populate our properties from a pre weigh status
        /// </summary>
        /// <param name="status">The status.</param>
        void PopulatePropertiesFromPreWeighStatus(SDTTransducerPreWeighStatus status);

        /// <summary>
        /// Populate our pans from a pre weigh status
        /// </summary>
        /// <param name="status">The status.</param>
        void PopulatePansFromPreWeighStatus(SDTTransducerPreWeighDataStatus status);

    }
}
