/*
 * Tests the SDT transducer node: tare pan settings, selecting all tare pans, a full tare and its
 * refusal, ForceTare with RefreshTareItems, pre-weighing, and furnace life. Each test keeps the
 * SdtDevice so it can seed places before Start or check through device.Place(n) that a call
 * reached the device. Tray locations run from 1 to 30, while PreWeighPans is zero-based, so
 * location n is index n - 1. Calls that report through a callback are waited on with
 * SdtHost.Await.
 */
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.InstrumentSupport.TrayAndPans;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class TransducerTests
    {
        [Fact]
        public void PanTypeAndSensorOfATarePanReachTheDevice()
        {
            var device = new SdtDevice();
            var transducer = SdtHost.Start(device).SdtTransducer;

            // Locations 31, 0 and 40 fall outside 1 to 30 and are refused with false.
            Assert.False(transducer.SetTarePanPanType(31, MercuryPanTypesEnum.Platinum110ul));
            Assert.False(transducer.SetTarePanPanType(0, MercuryPanTypesEnum.Platinum110ul));
            Assert.True(transducer.SetTarePanPanType(4, MercuryPanTypesEnum.Platinum110ul));
            Assert.True(transducer.SetPanSensorLocation(4, MercurySensorLocation.Reference));
            Assert.False(transducer.SetPanSensorLocation(40, MercurySensorLocation.Reference));

            // Accepted changes are written through to the device place, not only kept on the node.
            Assert.Equal(MercuryPanTypesEnum.Platinum110ul, device.Place(4).PanType);
            Assert.Equal(MercurySensorLocation.Reference, device.Place(4).Sensor);
        }

        [Fact]
        public void SelectingAllTarePansSelectsThemOnTheDevice()
        {
            var device = new SdtDevice();
            var transducer = SdtHost.Start(device).SdtTransducer;

            transducer.SelectAllTarePans();
            Assert.All(transducer.TareItems, item => Assert.True(item.SelectForTare));
            // Both the node's items and all 30 device places change together, and unselecting does
            // the same.
            Assert.All(Enumerable.Range(1, 30), location => Assert.True(device.Place(location).SelectedForTare));

            transducer.UnSelectAllTarePans();
            Assert.All(transducer.TareItems, item => Assert.False(item.SelectForTare));
            Assert.All(Enumerable.Range(1, 30), location => Assert.False(device.Place(location).SelectedForTare));
        }

        [Fact]
        public void ATareReportsItsPansAndRefreshesTheTareItemsAtItsEnd()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);
            var transducer = instrument.SdtTransducer;
            // Making location 4 a reference pan means the tare handles 3 as a sample pan and 4 as
            // a reference pan.
            transducer.SetPanSensorLocation(4, MercurySensorLocation.Reference);
            transducer.SetPansToTare(new List<int> { 3, 4 });
            var taring = new List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)transducer).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentSamplePanTaring")
                    taring.Add("sample " + instrument.Transducer.CurrentSamplePanTaring?.TrayLocation);
                if (e.PropertyName == "CurrentReferencePanTaring")
                    taring.Add("reference " + transducer.CurrentReferencePanTaring?.TrayLocation);
            };

            Assert.True(SdtHost.Await<bool>(done => transducer.StartTareCalibration(done)));

            // Two cycles, then an end state. First sample 3 with no reference, then reference 4
            // with no sample, and finally both slots cleared.
            Assert.Equal(new[] { "sample 3", "reference ", "sample ", "reference 4", "sample ", "reference " }, taring);
            Assert.Equal(0, instrument.Transducer.TareCyclesRemaining);
            // After the tare the items are refreshed, and no pan stays selected.
            Assert.All(transducer.TareItems, item => Assert.False(item.SelectForTare));
            // Index 3 is tray location 4, whose reference sensor also shows in the pre-weigh data.
            Assert.Equal(MercurySensorLocation.Reference, transducer.PreWeigh.PreWeighPans[3].SensorPosition);
        }

        [Fact]
        public void ATareIsRefusedWithItsReasons()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);
            // The selection is set on the device directly, before the refusal is provoked by a PCU
            // critical error and a busy, running cortex.
            device.Place(5).SelectedForTare = true;
            instrument.PCU.IsCriticalErrorActive = true;
            instrument.Cortex.InstrumentIsBusy = true;
            instrument.Cortex.ProgressMode = MercuryProgressMode.Running;

            Assert.False(instrument.SdtTransducer.StartTareCalibration());

            // The log line lists both reasons, PCU first and then the cortex with its progress
            // mode.
            Assert.Contains("Cannot tare: Cannot tare due to: PCU Has Errors. Cortex is busy: Running", instrument.Log.Entries);
            // A refused tare leaves the device selection untouched.
            Assert.True(device.Place(5).SelectedForTare);
        }

        [Fact]
        public void ForceTareNeedsSelectedPans()
        {
            var device = new SdtDevice();
            var instrument = SdtHost.Start(device);

            Assert.False(instrument.SdtTransducer.ForceTare());
            // With nothing selected the callback form also reports false.
            Assert.False(SdtHost.Await<bool>(done => instrument.SdtTransducer.StartTareCalibration(done)));
            device.Place(6).SelectedForTare = true;
            // ForceTare reads the selection straight from the device, so a place selected there is
            // enough.
            Assert.True(instrument.SdtTransducer.ForceTare());
            device.Place(9).SelectedForTare = true;
            Assert.True(instrument.SdtTransducer.RefreshTareItems());

            // After RefreshTareItems only location 9 shows as selected; location 6 no longer does
            // once ForceTare has run.
            Assert.Equal(new uint[] { 9 }, instrument.SdtTransducer.TareItems.Where(item => item.SelectForTare).Select(item => item.TrayLocation));
        }

        [Fact]
        public void PreWeighWeighsThePansOnTheSelectedPositions()
        {
            var device = new SdtDevice();
            // Location 2 holds a 51.5 mg sample pan, location 7 a 48.25 mg reference pan, and
            // location 10 holds nothing.
            device.Place(2).PanMassMg = 51.5;
            device.Place(7).PanMassMg = 48.25;
            device.Place(7).Sensor = MercurySensorLocation.Reference;
            var preWeigh = SdtHost.Start(device).SdtTransducer.PreWeigh;
            var referencePans = new List<int>();
            preWeigh.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(preWeigh.CurrentRefPanPreWeighing))
                    referencePans.Add(preWeigh.CurrentRefPanPreWeighing);
            };
            foreach (var location in new[] { 2, 7, 10 })
                preWeigh.PreWeighPans[location - 1].IsSelected = true;

            Assert.True(preWeigh.StartPreWeigh());

            var pans = preWeigh.PreWeighPans;
            Assert.Equal((true, 51.5, PreWeightState.Complete), (pans[1].Available, pans[1].MeasuredWeightMg, pans[1].Status));
            Assert.Equal((true, 48.25, MercurySensorLocation.Reference), (pans[6].Available, pans[6].MeasuredWeightMg, pans[6].SensorPosition));
            // An empty position still completes, but reports Available false.
            Assert.Equal((false, PreWeightState.Complete), (pans[9].Available, pans[9].Status));
            // Location 1 was not selected and stays Idle.
            Assert.Equal(PreWeightState.Idle, pans[0].Status);
            // The reference pan being weighed goes to 7 and then back to 0 at the end.
            Assert.Equal(new[] { 7, 0 }, referencePans);
            Assert.Equal((PreWeightState.Complete, 0, 0), (preWeigh.PreWeighState, preWeigh.CurrentSamplePanPreWeighing, preWeigh.CyclesRemaining));

            // Stopping after completion still returns true and leaves the state Stopped.
            Assert.True(preWeigh.StopPreWeigh());
            Assert.Equal(PreWeightState.Stopped, preWeigh.PreWeighState);
        }

        [Fact]
        public void PreWeighingOnePanSelectsOnlyThatPan()
        {
            var device = new SdtDevice();
            device.Place(12).PanMassMg = 20;
            var preWeigh = SdtHost.Start(device).SdtTransducer.PreWeigh;
            preWeigh.PreWeighPans[2].IsSelected = true;

            // The argument is a tray number, not an index; the earlier selection at location 3 is
            // dropped.
            preWeigh.PreWeighOnePan(12);

            Assert.Equal(new[] { 12 }, preWeigh.PreWeighPans.Where(p => p.IsSelected).Select(p => p.TrayNumber));
            Assert.Equal(20d, preWeigh.PreWeighPans[11].MeasuredWeightMg);
        }

        [Fact]
        public void APreWeighWithNothingSelectedIsRefusedAndShortDataIsIgnored()
        {
            var device = new SdtDevice();
            device.Place(1).PanMassMg = 30;
            var preWeigh = SdtHost.Start(device).SdtTransducer.PreWeigh;

            Assert.False(preWeigh.StartPreWeigh());
            // A status carrying one item instead of a full set of pans is ignored, so pan 1 stays
            // unavailable at 0 mg even though the device holds 30 mg.
            preWeigh.PopulatePansFromPreWeighStatus(new SDTTransducerPreWeighDataStatus { PreWeighItems = { new PreWeighPan(true, true, 30, 1) } });

            Assert.Equal((false, 0d), (preWeigh.PreWeighPans[0].Available, preWeigh.PreWeighPans[0].MeasuredWeightMg));
        }

        [Fact]
        public void FurnaceLifeIsReadAndReset()
        {
            var device = new SdtDevice { FurnaceHours = 42 };
            var transducer = SdtHost.Start(device).SdtTransducer;
            Assert.Equal(42f, transducer.FurnaceLifeInfo.FurnaceHours);

            device.FurnaceHours = 50;
            // A change on the device shows only after RefreshFurnaceTime.
            transducer.RefreshFurnaceTime();
            Assert.Equal(50f, transducer.FurnaceLifeInfo.FurnaceHours);

            // A reset zeroes the hours on both the device and the node.
            Assert.True(transducer.ResetFurnaceLife());
            Assert.Equal(0f, device.FurnaceHours);
            Assert.Equal(0f, transducer.FurnaceLifeInfo.FurnaceHours);
        }
    }
}
