namespace CalroVex.InstrumentMercurySdt.Nodes
{
    using System;

    using InstrumentMercury.Nodes;

    using InstrumentSupport;

    using MercuryDeviceSupport;

    using MercuryGenericAction = InstrumentMercury.MercuryGenericAction;

    /// <summary>
    ///   This class represents the PCU node for an SDT product
    /// </summary>
    public class SDTPCUNode : MercuryPCUNode, ISDTPCU
    {
        #region constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="SDTPCUNode" /> class.
        /// </summary>
        /// <param name="instrument"> instrument containing the node </param>
        public SDTPCUNode(IMercuryInstrument instrument)
            : base(instrument)
        {
            // PCU commands
            Instrument.AddCommandDefinition(
                                            new MercuryGenericAction(0x03013000, "GenericAction"), 
                                            null, 
                                            10000);
            // Each id sent by OpenFurnace, CloseFurnace and StopMotion is registered in this
            // constructor with the same 10000 value, so changing an id in a method means changing
            // its registration too.
            Instrument.AddCommandDefinition(
                                            new MercuryGenericAction(0x03013001, "GenericAction"), 
                                            null, 
                                            10000);
            Instrument.AddCommandDefinition(
                                            new MercuryGenericAction(0x03013002, "GenericAction"), 
                                            null, 
                                            10000);
        }

        #endregion

        #region methods

        /// <summary>Sends the OpenFurnace command to the instrument. </summary>
        /// <param name="onCompletion">action to take after the open furnace process completes</param>
        public override void OpenFurnace(Action<bool> onCompletion = null)
        {
            // The delegate yields true only when the instrument replies Success. Any other result
            // yields false, and that bool is what StartNew is given along with onCompletion.
            StartNew(() => Instrument.SendCommand(new MercuryGenericAction(0x03013000, "GenericAction")).Result == InstrumentCommandResult.Success, onCompletion);
        }

        /// <summary>Sends the CloseFurnace command to the instrument</summary>
        /// <param name="onCompletion">action to take after the close furnace process completes</param>
        public override void CloseFurnace(Action<bool> onCompletion = null)
        {
            // Sends the same id registered second in the constructor.
            StartNew(() => Instrument.SendCommand(new MercuryGenericAction(0x03013001, "GenericAction")).Result == InstrumentCommandResult.Success, onCompletion);
        }

        /// <summary>Sends the StopMotion command to the instrument</summary>
        /// <param name="onCompletion">action to take after the stop motion process completes</param>
        public override void StopMotion(Action<bool> onCompletion = null)
        {
            // Sends the same id registered third in the constructor.
            StartNew(
                     () =>
                     Instrument.SendCommand(
                                            new MercuryGenericAction(0x03013002, "GenericAction")).Result
                     == InstrumentCommandResult.Success, 
                     onCompletion);
        }

        #endregion
    }
}
