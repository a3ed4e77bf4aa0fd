/*
 * Tests each accessory node of an SDT instrument that SdtHost starts against an in-memory
 * SdtDevice, checking the device's state after every call. Most operations report through a
 * completion callback, and Run turns that callback into a plain bool so each step can be asserted
 * in sequence. The PCU furnace commands, auto sampler loading, unloading, reset and calibration,
 * and the blending GDM's real-time channel values are covered.
 */
using System;
using System.Collections.Generic;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler;
using CalroVex.MercuryDeviceSupport;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class AccessoryTests
    {
        /// <summary>
        /// Hands start a completion callback and returns the bool that SdtHost.Await yields once
        /// start has reported through it.
        /// </summary>
        private static bool Run(Action<Action<bool>> start)
        {
            return SdtHost.Await(start);
        }

        [Fact]
        public void ThePcuOpensAndClosesTheFurnaceAndStopsItsMotion()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);
            var pcu = instrument.SdtPcu;

            // Each PCU command is checked both by the reported result and by the matching flag on
            // the device.
            Assert.True(Run(done => pcu.OpenFurnace(done)));
            Assert.True(device.FurnaceOpen);
            Assert.True(Run(done => pcu.StopMotion(done)));
            Assert.True(device.MotionStopped);
            Assert.True(Run(done => pcu.CloseFurnace(done)));
            Assert.False(device.FurnaceOpen);

            // Once disconnected, the same command reports false and leaves the furnace closed.
            instrument.Disconnect();
            Assert.False(Run(done => pcu.OpenFurnace(done)));
            Assert.False(device.FurnaceOpen);
        }

        [Fact]
        public void SampleAndReferenceAreLoadedIntoTheFurnaceAndReturned()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            // A nonzero pan mass marks a place as holding a pan, so places 5 and 6 start with pans
            // of 20 mg and 25 mg.
            device.Place(5).PanMassMg = 20;
            device.Place(6).PanMassMg = 25;
            var autoSampler = (SDTASNode)SdtHost.Start(device).AutoSampler;

            Assert.True(Run(done => autoSampler.LoadSample(5, done)));
            Assert.True(Run(done => autoSampler.LoadReference(6, done)));
            // Loading moves each mass to the furnace places, 20 mg from 5 to 500 and 25 mg from 6
            // to 501, leaving 0 where each pan came from.
            Assert.Equal((0d, 20d, 0d, 25d), (device.Place(5).PanMassMg, device.Place(500).PanMassMg, device.Place(6).PanMassMg, device.Place(501).PanMassMg));
            Assert.True(device.LidClosed);
            // The node remembers where each pan came from so that unloading can put it back.
            Assert.Equal((5, 6), (autoSampler.SampleReturnLocation, autoSampler.ReferenceReturnLocation));

            Assert.True(Run(done => autoSampler.UnloadSample(done)));
            Assert.True(Run(done => autoSampler.UnloadReference(done)));
            Assert.Equal((20d, 0d, 25d, 0d), (device.Place(5).PanMassMg, device.Place(500).PanMassMg, device.Place(6).PanMassMg, device.Place(501).PanMassMg));
            // Unloading clears both return locations to 0.
            Assert.Equal((0, 0), (autoSampler.SampleReturnLocation, autoSampler.ReferenceReturnLocation));
        }

        [Fact]
        public void AFailedMoveFailsTheLoadOrUnloadAndAnUnloadWithNoReturnDoesNothing()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            var instrument = SdtHost.Start(device);
            var autoSampler = (SDTASNode)instrument.AutoSampler;

            // With no return location recorded, unloading reports success but moves nothing, so
            // the lid stays open.
            Assert.True(Run(done => autoSampler.UnloadSample(done)));
            Assert.False(device.LidClosed);

            // Places 8 and 9 were never given a pan mass, and both loads are expected to fail with
            // nothing reaching 500 or 501.
            Assert.False(Run(done => autoSampler.LoadSample(8, done)));
            Assert.False(Run(done => autoSampler.LoadReference(9, done)));
            Assert.Equal((0d, 0d), (device.Place(500).PanMassMg, device.Place(501).PanMassMg));
            // The failure is also written to the instrument log, with the device's reason
            // appended.
            Assert.Contains("Failed to send AutoSampler Move command during load sample: Failed", instrument.Log.Entries);

            device.Place(5).PanMassMg = 20;
            device.Place(6).PanMassMg = 25;
            Run(done => autoSampler.LoadSample(5, done));
            Run(done => autoSampler.LoadReference(6, done));
            // Refilling places 5 and 6 after loading leaves no free spot to return to, so both
            // unloads fail and the pans stay at 500 and 501.
            device.Place(5).PanMassMg = 30;
            device.Place(6).PanMassMg = 35;
            Assert.False(Run(done => autoSampler.UnloadSample(done)));
            Assert.False(Run(done => autoSampler.UnloadReference(done)));
            Assert.Equal((20d, 25d), (device.Place(500).PanMassMg, device.Place(501).PanMassMg));
        }

        [Fact]
        public void ResetHomesEveryAxisInOrderThenClearsThePanStatus()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            device.Place(5).PanMassMg = 20;
            var autoSampler = (SDTASNode)SdtHost.Start(device).AutoSampler;
            // Loading first sets a sample return location, so the assertion on 95 shows reset
            // clears it.
            Run(done => autoSampler.LoadSample(5, done));

            Assert.True(Run(done => autoSampler.Reset(done)));

            // Homing runs Z, then Y, then X, then the pan grip.
            Assert.Equal(new[] { MotorSelection.ZMotor, MotorSelection.YMotor, MotorSelection.XMotor, MotorSelection.PanGripMotor }, device.HomedMotors);
            Assert.Equal(0, autoSampler.SampleReturnLocation);
        }

        [Fact]
        public void ResetStopsAtTheFirstFailure()
        {
            // Jamming the Y motor makes its homing fail.
            var device = new SdtDevice { AutoSamplerFitted = true, JammedMotor = MotorSelection.YMotor };
            var instrument = SdtHost.Start(device);

            Assert.False(Run(done => instrument.AutoSampler.Reset(done)));

            // Only Z is homed, so nothing after the failing axis is attempted.
            Assert.Equal(new[] { MotorSelection.ZMotor }, device.HomedMotors);
            Assert.Contains(instrument.Log.Entries, e => e.StartsWith("Failed to complete auto sampler reset"));
        }

        [Fact]
        public void CalibrationPointsBecomeTheActiveUserCalibration()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            var autoSampler = (SDTASNode)SdtHost.Start(device).AutoSampler;

            // Applying points writes them to the stored UserCal set, updates the node's copy and
            // makes UserCal the active set.
            Assert.True(autoSampler.ApplyCalPointsToUserCalibration(new AutoSamplerPositionData { Points = { 7, 8, 9 } }));
            Assert.Equal(new[] { 7, 8, 9 }, device.StoredCalibration(CalibrationSet.UserCal));
            Assert.Equal(new[] { 7, 8, 9 }, autoSampler.UserCalibrationPoints.Points);
            Assert.Equal(CalibrationSet.UserCal, device.ActiveCalibrationSet);

            Assert.True(autoSampler.ApplyMfgDefaultsToUserCalibration());
            // Manufacturer defaults are copied into the user calibration.
            Assert.Equal(device.StoredCalibration(CalibrationSet.MfgCal), autoSampler.UserCalibrationPoints.Points);

            // A null point set is refused, and the stored UserCal stays equal to MfgCal from the
            // previous step.
            Assert.False(autoSampler.ApplyCalPointsToUserCalibration(null));
            Assert.Equal(device.StoredCalibration(CalibrationSet.MfgCal), device.StoredCalibration(CalibrationSet.UserCal));
        }

        [Fact]
        public void TheActiveCalibrationActionStatusRefreshesTheUserCalibration()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            var instrument = SdtHost.Start(device);
            // Writes the stored user calibration by a direct command, so the node's copy is not
            // yet {4}.
            instrument.SendCommand(new MercuryAutoSamplerSetStoredCalibrations { Destination = CalibrationSet.UserCal, CalibrationPoints = new AutoSamplerPositionData { Points = { 4 } } });

            // Setting the active calibration makes the node refresh its user points from the
            // device.
            Assert.Equal(InstrumentCommandResult.Success, instrument.SendCommand(new MercuryAutoSamplerSetActiveCalFlash()).Result);

            Assert.Equal(new[] { 4 }, ((SDTASNode)instrument.AutoSampler).UserCalibrationPoints.Points);
        }

        [Fact]
        public void BlendingChannelsFollowTheRealTimeSignals()
        {
            var device = new SdtDevice { BlendingGdmFitted = true, ChannelAPercent = 30, ChannelBPercent = 70 };
            var instrument = SdtHost.Start(device);
            var blending = (SDTBlendingGDMNode)instrument.BlendingGdm;
            var changed = new List<string>();
            // Records every property change so the sequence of notifications can be compared.
            blending.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            Assert.True(instrument.Cortex.RequestRealTimeSignals());
            Assert.Equal((30f, 70f), (blending.CurrentChannelAPercent, blending.CurrentChannelBPercent));
            // A second request with unchanged values must raise no notification.
            Assert.True(instrument.Cortex.RequestRealTimeSignals());
            device.ChannelAPercent = 45;
            Assert.True(instrument.Cortex.RequestRealTimeSignals());

            Assert.Equal(45f, blending.CurrentChannelAPercent);
            // Three names only: both channels on the first request, nothing on the second, and
            // only channel A after it changed from 30 to 45.
            Assert.Equal(new[] { "CurrentChannelAPercent", "CurrentChannelBPercent", "CurrentChannelAPercent" }, changed);
        }
    }
}
