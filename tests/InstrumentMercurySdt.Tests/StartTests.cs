/*
 * Tests that Connect fills the instrument's nodes from the device: cortex configuration and soft
 * limits, tare items, pre-weigh results, furnace hours and autosampler user calibration. The
 * instrument's Limits follow the cortex soft limits. The first test writes pre-weigh and
 * calibration data through one instrument, disconnects it, then starts a second on the same
 * device. Only state kept on the device can explain what the second one sees. The second test
 * shows the 25 and 1500 defaults and an unavailable autosampler when the device sets neither.
 */
using System.Linq;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentMercuryTypes.Actions.Commands.AutoSampler;
using CalroVex.InstrumentMercuryTypesSdt.Statuses;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryInstrumentService;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConnectingReadsEveryNodeFromTheDevice()
        {
            var device = new SdtDevice
            {
                ExothermDirection = MercuryExothermDirectionEnum.Up,
                ThermocoupleType = MercuryThermocoupleTypeEnum.Type_K,
                SampleMode = SampleModeEnum.DualSample,
                LowSoftLimit = 100,
                HighSoftLimit = 1200,
                HiResEnabled = true,
                FurnaceHours = 42,
                AutoSamplerFitted = true
            };
            // Tray location 3 is selected for tare, and location 2 holds a 51.5 mg pan to be
            // pre-weighed.
            device.Place(3).SelectedForTare = true;
            device.Place(2).PanMassMg = 51.5;
            var earlier = SdtHost.Start(device);
            // The pre-weigh and the calibration points go through the first instrument so they are
            // stored on the device.
            earlier.SdtTransducer.PreWeigh.PreWeighOnePan(2);
            ((SDTASNode)earlier.AutoSampler).ApplyCalPointsToUserCalibration(new AutoSamplerPositionData { Points = { 7, 8, 9 } });
            // The first instrument disconnects before the second connects to the same device.
            earlier.Disconnect();

            var instrument = SdtHost.Start(device);

            var cortex = (SDTCortexNode)instrument.Cortex;
            Assert.Equal(MercuryExothermDirectionEnum.Up, cortex.ExothermDirection);
            Assert.Equal(MercuryThermocoupleTypeEnum.Type_K, cortex.ThermocoupleType);
            Assert.Equal(SampleModeEnum.DualSample, cortex.SamplingMode);
            Assert.True(cortex.IsHiResEnabled);
            Assert.Equal(100f, cortex.LowSoftLimit);
            Assert.Equal(1200f, cortex.HighSoftLimit);
            // Only location 3 comes back selected, out of 30 tare items.
            Assert.Equal(new uint[] { 3 }, instrument.SdtTransducer.TareItems.Where(x => x.SelectForTare).Select(x => x.TrayLocation));
            Assert.Equal(30, instrument.SdtTransducer.TareItems.Count);
            // PreWeighPans is zero-based, so tray location 2 is index 1.
            Assert.Equal((PreWeightState.Complete, 51.5), (instrument.SdtTransducer.PreWeigh.PreWeighState, instrument.SdtTransducer.PreWeigh.PreWeighPans[1].MeasuredWeightMg));
            Assert.Equal(42f, instrument.SdtTransducer.FurnaceLifeInfo.FurnaceHours);
            Assert.Equal(new[] { 7, 8, 9 }, ((SDTASNode)instrument.AutoSampler).UserCalibrationPoints.Points);
            // The instrument's temperature limits mirror the cortex soft limits, 100 and 1200.
            Assert.Equal(100f, instrument.Limits.MinTemperature);
            Assert.Equal(1200f, instrument.Limits.MaxTemperature);
        }

        [Fact]
        public void UnsetSoftLimitsStartAt25And1500()
        {
            // The device sets no soft limits and fits no autosampler.
            var instrument = SdtHost.Start(new SdtDevice());

            var cortex = (SDTCortexNode)instrument.Cortex;
            Assert.Equal(25f, cortex.LowSoftLimit);
            Assert.Equal(1500f, cortex.HighSoftLimit);
            Assert.False(instrument.AutoSampler.IsAvailable);
        }
    }
}
