/*
 * Tests the SDT cortex node of an instrument started on an in-memory SdtDevice: procedures sent
 * and read back, settings written to the device, soft limit checks, the HiRes option, signal lists
 * per sample mode, calibration round trips and the derived temperature limits. Procedure reads are
 * checked in both forms the node offers, a direct return and a callback, through AssertReadBack.
 * Waits on asynchronous results go through SdtHost.Await or poll with SdtHost.WaitUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercury;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentMercurySdt.ProcedureClasses;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using CalroVex.MercuryInstrumentService;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class CortexTests
    {
        /// <summary>
        /// Procedures match when their enumerated steps are equal and their signal sections are
        /// equal.
        /// </summary>
        private static void AssertSameProcedure(IMercuryProcedure expected, IMercuryProcedure actual)
        {
            Assert.Equal(expected, actual.AsEnumerable());
            Assert.Equal(expected.SignalSection, actual.SignalSection);
        }

        /// <summary>
        /// Reads the procedure back without and with a callback.
        /// </summary>
        private static void AssertReadBack(IMercuryProcedure expected, Func<Action<bool, IMercuryProcedure>, IMercuryProcedure> read)
        {
            // Passing null exercises the direct return value; the next line passes a callback and
            // waits for it, packing its two arguments into one tuple.
            AssertSameProcedure(expected, read(null));
            var reported = SdtHost.Await<(bool Ok, IMercuryProcedure Procedure)>(done => read((ok, p) => done((ok, p))));
            Assert.True(reported.Ok);
            AssertSameProcedure(expected, reported.Procedure);
        }

        [Fact]
        public void TheStartedProcedureComesBackAsTheInitialProcedure()
        {
            var instrument = SdtHost.Start(new SdtDevice());
            var cortex = (SDTCortexNode)instrument.Cortex;
            var procedure = instrument.GetProcedureOfType(MercuryProcedureType.HeatCoolHeatStandardProcedure, 600, 30);

            Assert.Equal(InstrumentCommandResult.Success, instrument.SendCommand(procedure).Result);

            AssertReadBack(procedure, cortex.GetInitialProcedure);

            instrument.Disconnect();
            // After disconnecting, the callback reports false with no procedure.
            Assert.Equal((false, null), SdtHost.Await<(bool, IMercuryProcedure)>(done => cortex.GetInitialProcedure((ok, p) => done((ok, p)))));
        }

        [Fact]
        public void AModifiedProcedureIsSentUnderTheModifiedIdAndComesBack()
        {
            var instrument = SdtHost.Start(new SdtDevice());
            var cortex = (SDTCortexNode)instrument.Cortex;
            // Before any modification there is no modified procedure to read.
            Assert.Null(cortex.GetModifiedProcedure());
            var procedure = instrument.GetProcedureOfType(MercuryProcedureType.IsothermalStandardProcedure, 600, 30);
            var startId = procedure.Id;

            // Waits for ModifyProcedure's callback and keeps both the result and the command it
            // sent.
            var sent = SdtHost.Await<(bool Ok, InstrumentCommand Command)>(done => cortex.ModifyProcedure(procedure, (ok, c) => done((ok, c))));

            Assert.True(sent.Ok);
            Assert.Equal("SDTCmdModifyProcedureCommand", sent.Command.CommandKey);
            // Polls until the procedure's Id equals the Id it had before the send, so read-back
            // happens only once it carries that Id again.
            SdtHost.WaitUntil(() => procedure.Id == startId);
            AssertReadBack(procedure, cortex.GetModifiedProcedure);
        }

        [Fact]
        public void SettingsGoToTheDevice()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);
            var cortex = (SDTCortexNode)instrument.Cortex;
            var changed = new List<string>();
            cortex.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            cortex.ExothermDirection = MercuryExothermDirectionEnum.Up;
            cortex.ThermocoupleType = MercuryThermocoupleTypeEnum.TypeR;
            cortex.SamplingMode = SampleModeEnum.DualSample;
            cortex.LowSoftLimit = 200;
            cortex.HighSoftLimit = 900;
            // Setting this true is expected to show up as UnloadPansEndOfSequence on the next
            // assertions.
            cortex.OpenFurnaceEndSequence = true;

            Assert.Equal(MercuryExothermDirectionEnum.Up, device.ExothermDirection);
            Assert.Equal(MercuryThermocoupleTypeEnum.TypeR, device.ThermocoupleType);
            Assert.Equal(SampleModeEnum.DualSample, device.SampleMode);
            Assert.Equal((200f, 900f), (device.LowSoftLimit, device.HighSoftLimit));
            Assert.Equal((200f, 900f), (cortex.LowSoftLimit, cortex.HighSoftLimit));
            Assert.True(cortex.UnloadPansEndOfSequence);
            // Every one of the six names must have been raised, while further notifications are
            // allowed.
            Assert.Subset(changed.ToHashSet(), new HashSet<string> { "ExothermDirection", "ThermocoupleType", "SamplingMode", "LowSoftLimit", "HighSoftLimit", "OpenFurnaceEndSequence" });
        }

        [Fact]
        public void SoftLimitsTheWrongWayRoundAreRefusedAndLogged()
        {
            var device = new SdtDevice { LowSoftLimit = 100, HighSoftLimit = 1200 };
            var instrument = SdtHost.Start(device);
            var cortex = (SDTCortexNode)instrument.Cortex;

            // A low limit of 1200 equal to the high limit of 1200 is refused, as is a high of 50
            // below the low of 100.
            cortex.LowSoftLimit = 1200;
            cortex.HighSoftLimit = 50;

            Assert.Equal((100f, 1200f), (cortex.LowSoftLimit, cortex.HighSoftLimit));
            Assert.Equal((100f, 1200f), (device.LowSoftLimit, device.HighSoftLimit));
            // Each refused setter logs once, giving two entries while both limits keep 100 and
            // 1200.
            Assert.Equal(2, instrument.Log.Entries.Count(e => e.StartsWith("Failed to set the soft limits command")));
        }

        [Fact]
        public void AuthorizedOptionsReadTheHiResOption()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);
            var cortex = (SDTCortexNode)instrument.Cortex;
            Assert.False(cortex.IsHiResEnabled);

            device.HiResEnabled = true;
            // The option is read asynchronously, so the following line polls until the flag turns
            // true.
            cortex.GetAuthorizedOptions();

            SdtHost.WaitUntil(() => cortex.IsHiResEnabled);
        }

        [Fact]
        public void SignalListsFollowTheSampleMode()
        {
            var single = (SDTCortexNode)SdtHost.Start(new SdtDevice()).Cortex;
            var dual = (SDTCortexNode)SdtHost.Start(new SdtDevice { SampleMode = SampleModeEnum.DualSample }).Cortex;

            // Single-sample mode uses the fundamental list plus the extended single-sample lists.
            Assert.Equal(SdtSignalLists.FundamentalList, single.GetBasicSignals());
            Assert.Equal(SdtSignalLists.FundamentalExtended.Concat(SdtSignalLists.ExtendedSingleSampleList), single.GetExtendedSignals());
            // Distinct drops signals that appear in both concatenated lists.
            Assert.Equal(SdtSignalLists.ModulatedDSCList.Concat(SdtSignalLists.SingleModeModulatedTGAList).Distinct(), single.GetModulatedBasicSignals());
            Assert.Equal(SdtSignalLists.ModulatedDSCExtendedList.Concat(SdtSignalLists.ExtendedSingleSampleMTGAList).Distinct(), single.GetModulatedExtendedSignals());

            Assert.Equal(SdtSignalLists.FundamentalDualSampleList, dual.GetBasicSignals());
            Assert.Equal(SdtSignalLists.FundamentalExtended, dual.GetExtendedSignals());
            Assert.Equal(SdtSignalLists.DualModeModulatedTGAList, dual.GetModulatedBasicSignals());
            // Dual-sample mode offers no modulated extended signals.
            Assert.Empty(dual.GetModulatedExtendedSignals());
        }

        [Fact]
        public void EverySupportedCalibrationIsSetAndReadBack()
        {
            var instrument = SdtHost.Start(new SdtDevice());
            var calibrations = ((SDTCortexNode)instrument.Cortex).SupportedCalibrations;

            // Sorting the keys shows every CalibrationTypes value has exactly one entry.
            Assert.Equal(Enum.GetValues<CalibrationTypes>(), calibrations.Keys.OrderBy(k => k));
            foreach (var calibration in calibrations.Values)
            {
                // Putting the request's Id among the constants makes each calibration's read-back
                // differ from the others.
                var constants = new List<float> { calibration.SetRequest.Id, 1.5f };
                ((SDTCmdCalibrationCommand)calibration.SetRequest).Constants = constants;
                Assert.Equal(InstrumentCommandResult.Success, instrument.SendCommand(calibration.SetRequest).Result);

                var read = instrument.SendCommand(calibration.GetRequest);
                Assert.Equal(InstrumentCommandResult.Success, read.Result);
                // The response type name is the request's with Command replaced by Response, so a
                // request type named XCommand must answer with XResponse.
                Assert.Equal(calibration.GetRequest.GetType().Name.Replace("Command", "Response"), read.Response.GetType().Name);
                Assert.Equal(constants, ((SDTCmdCalibrationCommand)read.Response).Constants);
            }
        }

        [Fact]
        public void LimitsFollowTheSoftLimitsAndTheThermocouple()
        {
            var device = new SdtDevice { ThermocoupleType = MercuryThermocoupleTypeEnum.Platinel, LowSoftLimit = 10, HighSoftLimit = 1400 };
            var instrument = SdtHost.Start(device);
            var limits = instrument.Limits;

            // A soft low limit of 10 still yields a minimum of 25, the soft high of 1400 is the
            // maximum and the service maximum is 1500.
            Assert.Equal((25f, 1400f, 1500f), (limits.MinTemperature, limits.MaxTemperature, limits.MaxServiceTemperature));

            ((SDTCortexNode)instrument.Cortex).ThermocoupleType = MercuryThermocoupleTypeEnum.Type_K;
            // Switching to Type K caps the maximum at 1200 although the soft high limit stays
            // 1400.
            Assert.Equal(1200f, limits.MaxTemperature);
            ((SDTCortexNode)instrument.Cortex).LowSoftLimit = 300;
            // A soft low limit of 300 is above 25, so it becomes the minimum.
            Assert.Equal(300f, limits.MinTemperature);
        }
    }
}
