// Stand-in for the host program's Mercury instrument framework: command items and results.
using System;
using System.Collections.Generic;
using System.IO;

namespace CalroVex.MercuryDeviceSupport
{
    public interface IInstrumentItem
    {
        uint Id { get; set; }
    }

    public class InstrumentItemBase : IInstrumentItem, ICloneable
    {
        public uint Id { get; set; }

        public virtual void ReadFromBinary(BinaryReader reader, int instrumentVersion)
        {
        }

        public virtual void WriteToBinary(BinaryWriter writer, int instrumentVersion)
        {
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public virtual void CopyFrom(object o)
        {
            if (o is IInstrumentItem item)
                Id = item.Id;
        }
    }

    /// <summary>
    /// Base of every command, response and status that goes to or comes from the instrument.
    /// </summary>
    public class MercuryCommand : InstrumentItemBase
    {
        public MercuryCommand(uint id)
        {
            Id = id;
        }

        public List<uint> IgnoreList { get; set; }
    }

    public enum InstrumentCommandResult
    {
        Succeeded = 0,
        Success = Succeeded,
        Failed,
        NotConnected,
        UnknownCommand
    }

    public class InstrumentCommand
    {
        public IInstrumentItem Response { get; set; }
        public InstrumentCommandResult Result { get; set; }
        public int ErrorCode { get; set; }
        public string CommandKey { get; set; }
    }

    public enum MercuryCommandItemId : uint
    {
    }

    public enum MercuryControllerCommand : uint
    {
        GenericAction = 0x03012010,
        RealTimeSignals = 0x03010100
    }
}
