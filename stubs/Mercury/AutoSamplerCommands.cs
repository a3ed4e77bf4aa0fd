// Stand-in for the host program's Mercury instrument framework: auto-sampler commands.
using System.Collections.Generic;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler
{
    public enum CalibrationSet
    {
        UserCal,
        MfgCal
    }

    public enum MotorSelection
    {
        XMotor,
        YMotor,
        ZMotor,
        PanGripMotor
    }

    public enum MercuryMoveLidState
    {
        OPEN,
        CLOSE
    }

    /// <summary>
    /// The auto-sampler's calibrated positions.
    /// </summary>
    public class AutoSamplerPositionData
    {
        public List<int> Points { get; set; } = new List<int>();
    }

    public class MercuryAutoSamplerGetStoredCalibrations : MercuryCommand
    {
        public MercuryAutoSamplerGetStoredCalibrations() : base(0x03002001)
        {
        }

        public CalibrationSet SelectedCalSet { get; set; }
    }

    public class MercuryAutoSamplerGetStoredCalibrationsResponse : MercuryCommand
    {
        public MercuryAutoSamplerGetStoredCalibrationsResponse() : base(0x03002001)
        {
        }

        public AutoSamplerPositionData CalibrationPoints { get; set; }
    }

    public class MercuryAutoSamplerSetStoredCalibrations : MercuryCommand
    {
        public MercuryAutoSamplerSetStoredCalibrations() : base(0x03032001)
        {
        }

        public CalibrationSet Destination { get; set; }
        public AutoSamplerPositionData CalibrationPoints { get; set; }
    }

    public class MercuryAutoSamplerSetActiveCalFlash : MercuryCommand
    {
        public const uint ID = 0x03032002;

        public MercuryAutoSamplerSetActiveCalFlash() : base(ID)
        {
        }

        public CalibrationSet Destination { get; set; }
    }

    public class MercuryCmdASMovePanAction : MercuryCommand
    {
        public MercuryCmdASMovePanAction() : base(0x03012001)
        {
        }

        public int FromLocation { get; set; }
        public int ToLocation { get; set; }
        public MercuryPanTypesEnum PanType { get; set; }
    }

    public class MercuryCmdASMoveLidAction : MercuryCommand
    {
        public MercuryCmdASMoveLidAction() : base(0x03012002)
        {
        }

        public MercuryMoveLidState MoveLid { get; set; }
    }

    public class MercuryCmdASSingleAxisResetHomeAction : MercuryCommand
    {
        public MercuryCmdASSingleAxisResetHomeAction() : base(0x03012003)
        {
        }

        public MotorSelection MotorResetHome { get; set; }
    }
}

namespace CalroVex.InstrumentMercuryTypes.Actions.Commands.Transducer
{
    public class MercuryTransducerSetPanTypeForTareCommand : MercuryCommand
    {
        public MercuryTransducerSetPanTypeForTareCommand() : base(0x03031002)
        {
        }

        public uint TrayLocation { get; set; }
        public MercuryPanTypesEnum PanType { get; set; }
    }
}
