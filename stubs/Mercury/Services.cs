// Stand-in for the host program's Mercury instrument framework: the instrument service, the comms contract,
// the Prism module base and the localized resources.
using System;
using System.Collections.Generic;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentSupportComms
{
    /// <summary>
    /// The connection to one instrument.
    /// </summary>
    public interface IMercuryCommsEx
    {
        event Action<IMercuryStatus> StatusReceived;

        void Open();
        void Close();
        bool IsFitted(MercuryNodeRole role);
        InstrumentCommandResult Execute(IInstrumentItem command, IInstrumentItem response);
    }
}

namespace CalroVex.MercuryInstrumentService
{
    using CalroVex.InstrumentSupportComms;

    public enum MercuryThermocoupleTypeEnum
    {
        T,
        Type_K,
        TypeR,
        Platinel
    }

    /// <summary>
    /// The host's registry of instrument types: a plug-in registers how to create its instrument for a connection.
    /// </summary>
    public static class InstrumentService
    {
        private static readonly Dictionary<string, Func<IMercuryCommsEx, MercuryInstrument>> Factories =
            new Dictionary<string, Func<IMercuryCommsEx, MercuryInstrument>>();

        public static void RegisterInstrument(string instrumentTypeName, Func<IMercuryCommsEx, MercuryInstrument> factory)
        {
            lock (Factories)
                Factories[instrumentTypeName] = factory;
        }

        public static MercuryInstrument CreateInstrument(string instrumentTypeName, IMercuryCommsEx comms)
        {
            lock (Factories)
                return Factories[instrumentTypeName](comms);
        }
    }
}

namespace CalroVex.PrismUtility
{
    /// <summary>
    /// A module the host loads by type name and initializes.
    /// </summary>
    public abstract class Module
    {
        public abstract void Initialize();
    }
}

namespace CalroVex.ThermalResources.Properties
{
    public static class Resources
    {
        public static string None => "None";
        public static string Platinum110ul => "Platinum 110 µL";
        public static string Platinum40uL => "Platinum 40 µL";
        public static string Alumina90ul => "Alumina 90 µL";
        public static string Alumina40ul => "Alumina 40 µL";
        public static string Sample => "Sample";
        public static string SampleA => "Sample A";
        public static string Reference => "Reference";
        public static string SampleB => "Sample B";
        public static string Platinel => "Platinel";
        public static string TypeR => "Type R";
        public static string Unknown => "Unknown";
    }
}
