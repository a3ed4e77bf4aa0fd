// The host's part: loads the SDT plug-in's module, creates the instrument on a device stand-in, connects,
// prints what the instrument read and disconnects.
// Options: --autosampler --blending --dual --exotherm-up --type-k --hires --limits LOW HIGH --settings FOLDER
using System;
using System.Linq;
using System.Threading;
using CalroVex.InstrumentMercurySdt;
using CalroVex.InstrumentMercurySdt.Nodes;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryInstrumentService;

// Each flag is only checked for being present somewhere in args, so the order does not matter;
// with no flags the device is single-sample, exotherm down, Platinel thermocouple, and has no
// auto-sampler, blending GDM or HiRes.
var device = new CalroVex.SdtDevice.SdtDevice
{
    AutoSamplerFitted = args.Contains("--autosampler"),
    BlendingGdmFitted = args.Contains("--blending"),
    HiResEnabled = args.Contains("--hires"),
    SampleMode = args.Contains("--dual") ? SampleModeEnum.DualSample : SampleModeEnum.SingleSample,
    ExothermDirection = args.Contains("--exotherm-up") ? MercuryExothermDirectionEnum.Up : MercuryExothermDirectionEnum.Down,
    ThermocoupleType = args.Contains("--type-k") ? MercuryThermocoupleTypeEnum.Type_K : MercuryThermocoupleTypeEnum.Platinel
};
// The two arguments after --limits are read as the low and high soft limits, so two numbers must
// follow the flag; for example "--limits -20 1500" gives LowSoftLimit -20 and HighSoftLimit 1500.
var limits = Array.IndexOf(args, "--limits");
if (limits >= 0)
{
    device.LowSoftLimit = float.Parse(args[limits + 1]);
    device.HighSoftLimit = float.Parse(args[limits + 2]);
}

// The module type is looked up by its assembly-qualified name; passing true makes a missing type
// throw instead of returning null, and the second true allows a non-public constructor. Initialize
// is called before CreateInstrument.
var module = (CalroVex.PrismUtility.Module)Activator.CreateInstance(
    Type.GetType("CalroVex.InstrumentMercurySdt.Module, CalroVex.InstrumentMercurySdt", true), true);
module.Initialize();

var instrument = InstrumentService.CreateInstrument("Mercury SDT", device);
// The settings folder is assigned before Connect, so connecting uses the folder given on the
// command line.
var folder = Array.IndexOf(args, "--settings");
if (folder >= 0)
    instrument.SettingsFolder = args[folder + 1];
// The handler is attached before Connect, so a Settings change raised while connecting still sets
// the event, and the event stays set after that.
var settingsReady = new ManualResetEventSlim();
instrument.PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == nameof(instrument.Settings))
        settingsReady.Set();
};

instrument.Connect();
// Wait returns false after 10 seconds without a Settings change, but the result is not checked, so
// the printout goes ahead either way.
settingsReady.Wait(TimeSpan.FromSeconds(10));

// These casts assume the instrument created as "Mercury SDT" exposes the SDT cortex, transducer
// and settings types, and a cast fails if it does not.
var cortex = (SDTCortexNode)instrument.Cortex;
var transducer = ((ISDTInstrument)instrument).SdtTransducer;
var settings = (SDTInstrumentSettings)instrument.Settings;
Console.WriteLine($"Instrument:        {instrument.InstrumentTypeName} ({instrument.GetInstrumentTypeUserString})");
Console.WriteLine($"Sampling mode:     {cortex.SamplingMode}");
Console.WriteLine($"Thermocouple:      {cortex.ThermocoupleType} ({LocalizedEnumsValues.ThermalCoupleType(cortex.ThermocoupleType)})");
Console.WriteLine($"Exotherm:          {cortex.ExothermDirection}");
Console.WriteLine($"Soft limits:       {cortex.LowSoftLimit} to {cortex.HighSoftLimit} °C");
Console.WriteLine($"Limits:            {instrument.Limits.MinTemperature} to {instrument.Limits.MaxTemperature} °C (service {instrument.Limits.MaxServiceTemperature} °C)");
// The second count only counts tare items whose SelectForTare is true; for example, 4 items with 1
// selected prints "4, selected for tare: 1".
Console.WriteLine($"Tare items:        {transducer.TareItems.Count}, selected for tare: {transducer.TareItems.Count(x => x.SelectForTare)}");
Console.WriteLine($"Pre-weigh state:   {transducer.PreWeigh.PreWeighState}");
// If FurnaceLifeInfo is null, the null-conditional gives null and the line prints nothing after
// the label.
Console.WriteLine($"Furnace hours:     {transducer.FurnaceLifeInfo?.FurnaceHours}");
// If there are no user calibration points, the empty list makes string.Join print nothing after
// "user calibration:".
Console.WriteLine($"Auto-sampler:      {(instrument.AutoSampler.IsAvailable ? "fitted" : "not fitted")}, user calibration: " +
                  $"{string.Join(", ", ((SDTASNode)instrument.AutoSampler).UserCalibrationPoints?.Points ?? new System.Collections.Generic.List<int>())}");
Console.WriteLine($"Blending GDM:      {(instrument.BlendingGdm.IsOnline ? "fitted" : "not fitted")}");
// The file name is the instrument type name with ".settings" added. The "loaded from" or
// "defaults" text only reflects whether that file exists.
var settingsFile = System.IO.Path.Combine(instrument.SettingsFolder, instrument.InstrumentTypeName + ".settings");
Console.WriteLine($"Settings:          auto-sampler enabled {settings.AutoSamplerEnabled}, data {settings.Data} " +
                  $"({(System.IO.File.Exists(settingsFile) ? "loaded from " + settingsFile : "defaults")})");

instrument.Disconnect();
Console.WriteLine("Disconnected.");
