/*
 * Helpers that bring up an SDT instrument for the tests and wait on its asynchronous work. Create
 * builds a disconnected instrument with its own settings folder. Start calls Create, then connects
 * and blocks until the Settings property reports a change. Await and WaitUntil turn callbacks and
 * polled conditions into blocking calls. All four fail the test through Assert after the shared
 * Timeout instead of hanging.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CalroVex.InstrumentMercurySdt;
using CalroVex.MercuryInstrumentService;
using CalroVex.SdtDevice;
using Xunit;

namespace InstrumentMercurySdt.Tests
{
    /// <summary>
    /// Does the host's part: loads the module by name, creates the instrument on the device through the service and connects.
    /// </summary>
    internal static class SdtHost
    {
        /// <summary>
        /// One limit shared by Start, Await and WaitUntil; when it runs out, the assertion fails.
        /// </summary>
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        public static SDTInstrument Create(SdtDevice device, string settingsFolder = null)
        {
            // The module type is resolved by assembly-qualified name with throwOnError true, and
            // the nonPublic flag lets a non-public constructor be used.
            var module = (CalroVex.PrismUtility.Module)Activator.CreateInstance(
                Type.GetType("CalroVex.InstrumentMercurySdt.Module, CalroVex.InstrumentMercurySdt", true), true);
            // Initialize runs before the service is asked for "Mercury SDT" by name.
            module.Initialize();
            var instrument = (SDTInstrument)InstrumentService.CreateInstrument("Mercury SDT", device);
            // Without a folder, each instrument gets a new temporary one so tests do not read each
            // other's settings file.
            instrument.SettingsFolder = settingsFolder ?? Directory.CreateTempSubdirectory().FullName;
            return instrument;
        }

        public static SDTInstrument Start(SdtDevice device, string settingsFolder = null)
        {
            var instrument = Create(device, settingsFolder);
            var settingsReady = new ManualResetEventSlim();
            // The handler is attached before Connect so a Settings notification raised during
            // Connect is not missed.
            instrument.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(instrument.Settings))
                    settingsReady.Set();
            };
            instrument.Connect();
            // Wait returns false on timeout, which fails the test.
            Assert.True(settingsReady.Wait(Timeout));
            return instrument;
        }

        /// <summary>
        /// Starts work that reports through a callback and returns what it reported.
        /// </summary>
        public static T Await<T>(Action<Action<T>> start)
        {
            var reported = new TaskCompletionSource<T>();
            // SetResult is the callback, so the work must report exactly once; a second report
            // would throw.
            start(reported.SetResult);
            Assert.True(reported.Task.Wait(Timeout));
            return reported.Task.Result;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            // SpinUntil polls the condition until it is true or the timeout returns false.
            Assert.True(SpinWait.SpinUntil(condition, Timeout));
        }
    }
}
