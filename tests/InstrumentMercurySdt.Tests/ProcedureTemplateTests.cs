/*
 * Tests GetProcedureOfType, which turns a named procedure type into a template procedure with a
 * set template type, segment count and signal section. The table pairs each input type with the
 * template it should yield. Several inputs share one template: both verification types give
 * SDTTempVerification, and both temperature calibrations give TempCal. Further tests show how the
 * signal section grows for modulated types and in dual-sample mode. They also show that an online
 * blending GDM swaps in a blending ramp, that CustomMacroProcedure gives an empty bare action, and
 * that a template type passed as input throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercurySdt.ProcedureClasses;
using CalroVex.InstrumentMercuryTypes.Segments;
using CalroVex.InstrumentMercuryTypesSdt.Actions.Commands.CORTEX;
using CalroVex.InstrumentSupport;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    public class ProcedureTemplateTests
    {
        [Fact]
        public void EveryNamedTypeGivesItsTemplateWithDistinctSignals()
        {
            // Key is the requested type; value is the template type and segment count the returned
            // procedure must have.
            var expected = new Dictionary<MercuryProcedureType, (MercuryProcedureType Template, int Segments)>
            {
                { MercuryProcedureType.StepwiseStandardProcedure, (MercuryProcedureType.SDTUserDefined, 0) },
                { MercuryProcedureType.CustomProcedure, (MercuryProcedureType.SDTUserDefined, 0) },
                { MercuryProcedureType.CyclicStandardProcedure, (MercuryProcedureType.SDTCyclic, 4) },
                { MercuryProcedureType.IsothermalStandardProcedure, (MercuryProcedureType.SDTIsothermal, 2) },
                { MercuryProcedureType.RampStandardProcedure, (MercuryProcedureType.SDTRamp, 2) },
                { MercuryProcedureType.HeatCoolHeatStandardProcedure, (MercuryProcedureType.SDTHeatCoolHeat, 4) },
                { MercuryProcedureType.PartialMeltTemperatureVerificationStandardProcedure, (MercuryProcedureType.SDTTempVerification, 2) },
                { MercuryProcedureType.OverMeltTemperatureVerificationStandardProcedure, (MercuryProcedureType.SDTTempVerification, 2) },
                { MercuryProcedureType.RampStandardProcedureHiRes, (MercuryProcedureType.HiResTempDummy, 1) },
                { MercuryProcedureType.CyclicStandardProcedureHiRes, (MercuryProcedureType.HiResDynamicTempDummy, 1) },
                { MercuryProcedureType.MultiMeltTemperatureCalibration, (MercuryProcedureType.TempCal, 2) },
                { MercuryProcedureType.MultipointTemperatureCalibration, (MercuryProcedureType.TempCal, 2) },
                { MercuryProcedureType.MultipointWeight, (MercuryProcedureType.WeightCal, 2) },
                { MercuryProcedureType.HeatFlowCalibration, (MercuryProcedureType.HeatFlowCal, 2) },
                { MercuryProcedureType.RevCpCalibration, (MercuryProcedureType.CpReverseTempCal, 8) },
                { MercuryProcedureType.BaselineCalibration, (MercuryProcedureType.BaseLineCal, 2) },
                { MercuryProcedureType.ModulatedDSC, (MercuryProcedureType.ConvModTempDummy, 6) },
                { MercuryProcedureType.HeatOnlyModulatedDSC, (MercuryProcedureType.ConvHeatOnlyDummy, 6) },
                { MercuryProcedureType.QuasiIsothermal, (MercuryProcedureType.ConvQuasiIsoDummy, 9) },
                { MercuryProcedureType.ModulatedTGA, (MercuryProcedureType.TGQuasiIsoDummy, 6) },
                { MercuryProcedureType.ModulatedTGAHeatingCooling, (MercuryProcedureType.TGConvModTempDummy, 6) },
                { MercuryProcedureType.ModulatedTGAHiResHeatingCooling, (MercuryProcedureType.HiResModTempDummy, 6) },
                { MercuryProcedureType.StepwiseDesorptionProcedure, (MercuryProcedureType.SdtStepwiseIso, 5) }
            };
            // One connected single-sample instrument serves every table entry.
            var instrument = SdtHost.Start(new SdtDevice());

            foreach (var entry in expected)
            {
                // The two numbers are the final and the equilibrate temperatures, as the ramp
                // check below shows: 600 final, 30 start.
                var procedure = instrument.GetProcedureOfType(entry.Key, 600, 30);
                Assert.Equal(entry.Value.Template, procedure.TemplateType);
                Assert.Equal(entry.Value.Segments, procedure.Count());
                // The signal section must begin with FundamentalList, in the same order.
                Assert.Equal(SdtSignalLists.FundamentalList, procedure.SignalSection.Take(SdtSignalLists.FundamentalList.Count));
                // Comparing against Distinct proves the section holds no duplicate signal.
                Assert.Equal(procedure.SignalSection.Distinct(), procedure.SignalSection);
                // Every single-sample fundamental signal must appear somewhere in the section, not
                // only in the leading block.
                Assert.Empty(SdtSignalLists.FundamentalSingleSampleList.Except(procedure.SignalSection));
            }
            // A plain ramp is exactly two segments: an equilibrate at the third argument (30) and
            // then a ramp to the second argument (600).
            Assert.Collection(instrument.GetProcedureOfType(MercuryProcedureType.RampStandardProcedure, 600, 30),
                s => Assert.Equal(30f, ((MercuryEquilibrateSegment)s).EquilibrateTemperature),
                s => Assert.Equal(600f, ((MercuryRampSegment)s).FinalTemperature));
            // Stepwise desorption carries two abort segments in this order: threshold 1 without
            // the less-than flag, then threshold 0.05 with it.
            Assert.Equal(new[] { (1f, false), (0.05f, true) }, instrument.GetProcedureOfType(MercuryProcedureType.StepwiseDesorptionProcedure, 600, 30)
                .OfType<MercuryAbortSegment>().Select(s => (s.Threshold, s.AbortWhenLessThan)));
        }

        [Fact]
        public void ModulatedTypesAddTheModulatedListOfTheSampleMode()
        {
            var single = SdtHost.Start(new SdtDevice());
            var dual = SdtHost.Start(new SdtDevice { SampleMode = SampleModeEnum.DualSample });

            // In single-sample mode, modulated DSC contains all of ModulatedDSCList but not signal
            // id 128.
            var modulatedDsc = single.GetProcedureOfType(MercuryProcedureType.ModulatedDSC, 600, 30).SignalSection;
            Assert.Empty(SdtSignalLists.ModulatedDSCList.Except(modulatedDsc));
            Assert.DoesNotContain(128, modulatedDsc);
            var modulatedTga = single.GetProcedureOfType(MercuryProcedureType.ModulatedTGA, 600, 30).SignalSection;
            Assert.Empty(SdtSignalLists.SingleModeModulatedTGAList.Except(modulatedTga));
            // Modulated TGA contains SingleModeModulatedTGAList but not signal id 30.
            Assert.DoesNotContain(30, modulatedTga);
            var ramp = single.GetProcedureOfType(MercuryProcedureType.RampStandardProcedure, 600, 30).SignalSection;
            // A non-modulated ramp does not carry signal id 114.
            Assert.DoesNotContain(114, ramp);

            var dualModulated = dual.GetProcedureOfType(MercuryProcedureType.ModulatedDSC, 600, 30).SignalSection;
            // In dual-sample mode the section is exactly fundamental, then dual-sample
            // fundamental, then DualModeModulatedTGAList, even for ModulatedDSC. Distinct keeps
            // the first copy of each id, so the order is fixed too.
            Assert.Equal(SdtSignalLists.FundamentalList.Concat(SdtSignalLists.FundamentalDualSampleList).Concat(SdtSignalLists.DualModeModulatedTGAList).Distinct(),
                dualModulated);
            // A dual-sample ramp gets the two fundamental lists and no modulated list.
            Assert.Equal(SdtSignalLists.FundamentalList.Concat(SdtSignalLists.FundamentalDualSampleList).Distinct(),
                dual.GetProcedureOfType(MercuryProcedureType.RampStandardProcedure, 600, 30).SignalSection);
        }

        [Fact]
        public void RampTemplateBlendsWhileTheBlendingGdmIsOnline()
        {
            // With the blending GDM fitted and connected, a ramp request gives a different
            // procedure class.
            var instrument = SdtHost.Start(new SdtDevice { BlendingGdmFitted = true });

            var procedure = instrument.GetProcedureOfType(MercuryProcedureType.RampStandardProcedure, 600, 30);

            // The class is checked by name only, as the string shows.
            Assert.Equal("SdtRampBlendingStandardProcedure", procedure.GetType().Name);
            // The blending variant ends in an isothermal segment, whereas the plain ramp ends with
            // its ramp segment.
            Assert.IsType<MercuryIsothermalSegment>(procedure.Last());
        }

        [Fact]
        public void CustomMacroIsABareProcedureWithNoSignals()
        {
            // Built directly with new and never connected, so this path does not need a device.
            var procedure = new SDTInstrument().GetProcedureOfType(MercuryProcedureType.CustomMacroProcedure, 600, 30);

            // The exact type is compared, so a subclass of SDTCmdSetProcedureAction would fail.
            Assert.Equal(typeof(SDTCmdSetProcedureAction), procedure.GetType());
            Assert.Empty(procedure);
            Assert.Empty(procedure.SignalSection);
        }

        [Fact]
        public void AnUnknownTypeThrows()
        {
            // SDTRamp is a template type, not one of the named input types, so the lookup throws
            // UnknownProcedureTypeException.
            Assert.Throws<UnknownProcedureTypeException>(() => new SDTInstrument().GetProcedureOfType(MercuryProcedureType.SDTRamp, 600, 30));
        }
    }
}
