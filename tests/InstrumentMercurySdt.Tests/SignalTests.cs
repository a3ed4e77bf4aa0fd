/*
 * Tests which real-time signals GetRealTimeSignalList returns for each user level and what
 * GetAccessoryBasedSignals adds. Service, Develop and Manufacturing get every SdtSignalIds value
 * except two. Operator, SuperUser and Internal get a fixed list chosen by sample mode: 11 signals
 * in single mode, 14 in dual. An online blending GDM adds its four flow signals after the operator
 * list.
 */
using System.Linq;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercuryTypesSdt;
using CalroVex.InstrumentSupport;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class SignalTests
    {
        /// <summary>
        /// The four GDM flow ids, in the order they are expected to follow the operator list.
        /// </summary>
        private static readonly int[] GdmSignals =
            { (int)SdtSignalIds.O2_FLOW, (int)SdtSignalIds.N2_FLOW, (int)SdtSignalIds.TOTAL_FLOW, (int)SdtSignalIds.TARGET_FLOW };

        [Fact]
        public void ServiceLevelsGetEverySignalButNoneAndControlTemperature()
        {
            var instrument = SdtHost.Start(new SdtDevice());

            foreach (var level in new[] { ApplicationUserLevel.Service, ApplicationUserLevel.Develop, ApplicationUserLevel.Manufacturing })
            {
                var signals = instrument.GetRealTimeSignalList(level);
                // Every enum value but NONE and CONTROL_TEMPERATURE, so the count is the enum size
                // minus two.
                Assert.Equal(System.Enum.GetValues<SdtSignalIds>().Length - 2, signals.Count);
                Assert.DoesNotContain((int)SdtSignalIds.NONE, signals);
                Assert.DoesNotContain((int)SdtSignalIds.CONTROL_TEMPERATURE, signals);
            }
        }

        [Fact]
        public void OperatorLevelsGetTheListOfTheSampleMode()
        {
            var single = SdtHost.Start(new SdtDevice());
            var dual = SdtHost.Start(new SdtDevice { SampleMode = SampleModeEnum.DualSample });

            foreach (var level in new[] { ApplicationUserLevel.Operator, ApplicationUserLevel.SuperUser, ApplicationUserLevel.Internal })
            {
                var singleList = single.GetRealTimeSignalList(level);
                // The single-sample operator list has 11 entries and includes WEIGHT_PERCENT.
                Assert.Equal(11, singleList.Count);
                Assert.Contains((int)SdtSignalIds.WEIGHT_PERCENT, singleList);
                var dualList = dual.GetRealTimeSignalList(level);
                // The dual-sample list has 14 entries, swaps WEIGHT_PERCENT for per-sample signals
                // such as WEIGHT_B, and holds no flow signal without a GDM.
                Assert.Equal(14, dualList.Count);
                Assert.Contains((int)SdtSignalIds.WEIGHT_B, dualList);
                Assert.DoesNotContain((int)SdtSignalIds.WEIGHT_PERCENT, dualList);
                Assert.Empty(dualList.Intersect(GdmSignals));
            }
        }

        [Fact]
        public void AnOnlineBlendingGdmAddsItsFourSignals()
        {
            var instrument = SdtHost.Start(new SdtDevice { BlendingGdmFitted = true });

            // Skip(11) drops the single-sample operator list, leaving exactly the four flow
            // signals in GdmSignals order.
            Assert.Equal(GdmSignals, instrument.GetRealTimeSignalList(ApplicationUserLevel.Operator).Skip(11));
            Assert.Equal(GdmSignals, instrument.GetAccessoryBasedSignals());
        }
    }
}
