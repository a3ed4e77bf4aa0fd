/*
 * Tests SDTInstrument's instrument-level behaviour. Each test builds its instrument through
 * SdtHost, using either Create (never connected) or Start (connected and settings loaded). The
 * properties set on the SdtDevice before Connect, or changed before a reconnect, are what each
 * case varies. The tests cover settings kept in a file and copied between objects, a pan-type list
 * that depends on whether an autosampler is fitted, position and thermocouple names, the
 * conditions that block a tare, and the run check with its reason string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.MercuryInstrumentService;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class InstrumentTests
    {
        [Fact]
        public void SettingsSavedToTheFileAreLoadedOnConnect()
        {
            // Both hosts get this same folder, so the second Start reads the file the first one
            // saved.
            var folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            var first = SdtHost.Start(new SdtDevice(), folder);
            var defaults = (SDTInstrumentSettings)first.Settings;
            // Before anything is saved, a new instrument's settings read true and 7.
            Assert.Equal((true, 7), (defaults.AutoSamplerEnabled, defaults.Data));

            defaults.AutoSamplerEnabled = false;
            defaults.Data = 3;
            // The second instrument runs on a fresh device with the same folder, so only the saved
            // file can carry false and 3 across.
            first.SaveSettingsFile();
            var loaded = (SDTInstrumentSettings)SdtHost.Start(new SdtDevice(), folder).Settings;

            Assert.Equal((false, 3), (loaded.AutoSamplerEnabled, loaded.Data));
        }

        [Fact]
        public void SettingsCopyBothValuesAndRefuseOtherTypes()
        {
            var settings = new SDTInstrumentSettings();
            settings.AutoSamplerEnabled = false;
            settings.Data = 11;

            var clone = (SDTInstrumentSettings)settings.Clone();
            var copy = new SDTInstrumentSettings();
            copy.CopyFrom(settings);

            Assert.Equal((false, 11), (clone.AutoSamplerEnabled, clone.Data));
            Assert.Equal((false, 11), (copy.AutoSamplerEnabled, copy.Data));
            // CopyFrom refuses null with ArgumentNullException and an object of another type with
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => copy.CopyFrom(null));
            Assert.Throws<ArgumentException>(() => copy.CopyFrom(new object()));
        }

        [Fact]
        public void PanTypesFollowTheAutoSamplersAvailability()
        {
            var device = new SdtDevice { AutoSamplerFitted = true };
            // Create rather than Start, so the list is read before any Connect; at that point it
            // holds all five pan types.
            var instrument = SdtHost.Create(device);
            var everyPan = new[] { MercuryPanTypesEnum.None, MercuryPanTypesEnum.Platinum110ul, MercuryPanTypesEnum.Platinum40uL, MercuryPanTypesEnum.Alumina90ul, MercuryPanTypesEnum.Alumina40ul };
            Assert.Equal(everyPan, instrument.PanTypesList.Select(p => p.PanType));
            var changed = new List<string>();
            // The handler is attached before Connect so the PanTypesList notification raised
            // during Connect is recorded.
            instrument.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            instrument.Connect();

            Assert.Contains("PanTypesList", changed);
            // With the autosampler fitted, Connect removes the two 40 uL pans and keeps None,
            // Platinum110ul and Alumina90ul in that order.
            Assert.Equal(new[] { MercuryPanTypesEnum.None, MercuryPanTypesEnum.Platinum110ul, MercuryPanTypesEnum.Alumina90ul },
                instrument.PanTypesList.Select(p => p.PanType));

            // The fitted flag is read again only on a new Connect, so the test disconnects and
            // reconnects before the full list comes back.
            device.AutoSamplerFitted = false;
            instrument.Disconnect();
            instrument.Connect();
            Assert.Equal(everyPan, instrument.PanTypesList.Select(p => p.PanType));
        }

        [Fact]
        public void SensorLocationsAndThermocouplesAreNamed()
        {
            var single = SdtHost.Start(new SdtDevice()).SensorLocationList;
            var dual = SdtHost.Start(new SdtDevice { SampleMode = SampleModeEnum.DualSample }).SensorLocationList;

            Assert.Equal(("Sample", "Reference"), (single[MercurySensorLocation.Sample], single[MercurySensorLocation.Reference]));
            // In dual-sample mode the same two positions are named Sample A and Sample B.
            Assert.Equal(("Sample A", "Sample B"), (dual[MercurySensorLocation.Sample], dual[MercurySensorLocation.Reference]));
            Assert.Equal("Platinel", LocalizedEnumsValues.ThermalCoupleType(MercuryThermocoupleTypeEnum.Platinel));
            Assert.Equal("Type R", LocalizedEnumsValues.ThermalCoupleType(MercuryThermocoupleTypeEnum.TypeR));
            // Type_K has no name of its own and maps to Unknown.
            Assert.Equal("Unknown", LocalizedEnumsValues.ThermalCoupleType(MercuryThermocoupleTypeEnum.Type_K));
        }

        [Fact]
        public void TaringNeedsAnIdleCortexAndNoErrors()
        {
            var instrument = SdtHost.Start(new SdtDevice());
            Assert.True(instrument.CanTare);

            instrument.AutoSampler.IsMajorErrorActive = true; // not fitted: does not count
            Assert.True(instrument.CanTare);
            // Each blocking condition is cleared again before the next is set, so every assertion
            // tests one condition alone.
            instrument.Cortex.InstrumentIsBusy = true;
            Assert.False(instrument.CanTare);
            instrument.Cortex.InstrumentIsBusy = false;
            instrument.PCU.IsMajorErrorActive = true;
            Assert.False(instrument.CanTare);
            instrument.PCU.IsMajorErrorActive = false;
            instrument.Transducer.IsCriticalErrorActive = true;
            Assert.False(instrument.CanTare);

            // Once the autosampler is fitted, its critical error does block taring, unlike the
            // major error above.
            var withAutoSampler = SdtHost.Start(new SdtDevice { AutoSamplerFitted = true });
            withAutoSampler.AutoSampler.IsCriticalErrorActive = true;
            Assert.False(withAutoSampler.CanTare);
        }

        [Fact]
        public void RunChecks()
        {
            // Never connected, so the check fails and the reason string is Not connected.
            var offline = SdtHost.Create(new SdtDevice());
            Assert.False(offline.ValidateInstrumentCanRun());
            Assert.Equal("Not connected", offline.CanRunString);

            var instrument = SdtHost.Start(new SdtDevice());
            Assert.True(instrument.ValidateInstrumentCanRun());
            instrument.Cortex.InstrumentIsBusy = true;
            // While the cortex is busy, the reason string is the progress mode's name, and CanRun
            // turns false with it.
            instrument.Cortex.ProgressMode = MercuryProgressMode.Equilibrating;
            Assert.False(instrument.ValidateInstrumentCanRun());
            Assert.False(instrument.CanRun);
            Assert.Equal("Equilibrating", instrument.CanRunString);
        }
    }
}
