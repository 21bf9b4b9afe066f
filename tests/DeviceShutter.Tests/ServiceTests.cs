/*
 * Runs the built DeviceShutterService.exe as a child mono-service process and drives it through
 * standard input, one line per control as "control eventType". Each test prepares the device file,
 * white list and registry values, starts the service, waits until its output reports OnStart, then
 * checks device states. xUnit builds a new instance per test and calls Dispose after it, which
 * kills a service still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using DeviceShutterStaticLib;
using Xunit;
using static DeviceShutter.Tests.Fixture;

namespace DeviceShutter.Tests
{
    /// <summary>
    /// DeviceShutterService.exe under mono-service, its standard input the control channel of the control manager's stand-in.
    /// </summary>
    public sealed class ServiceTests : IDisposable
    {
        /// <summary>
        /// Climbs five levels from the test output folder to the repository root, then enters the
        /// service's bin folder for the same configuration folder name as this test build.
        /// </summary>
        static readonly string ServiceExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
            "src", "DeviceShutterService", "bin",
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48", "DeviceShutterService.exe");

        readonly StringBuilder output = new StringBuilder();
        Process service;

        void Start()
        {
            // the child takes this process's environment: MONO_IOMAP, MONO_REGISTRY_PATH, DEVICESHUTTER_DEVICES
            var info = new ProcessStartInfo("mono-service", string.Format("--debug \"-l:{0}\" \"{1}\"", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lock"), ServiceExe))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            service = Process.Start(info);
            // Output lines arrive on another thread, so appends and reads lock the same builder.
            service.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            service.BeginOutputReadLine();
            // Start returns only after OnStart is printed; on timeout the assert message carries
            // the captured output.
            Assert.True(WaitFor(() => Output.Contains("DeviceShutterService OnStart")), Output);
        }

        string Output
        {
            get { lock (output) return output.ToString(); }
        }

        void Send(string control)
        {
            service.StandardInput.WriteLine(control);
            // Flushing sends the line to the child at once instead of leaving it buffered.
            service.StandardInput.Flush();
        }

        static bool WaitFor(Func<bool> condition)
        {
            // Polls every 100 ms for up to 30 seconds.
            for (var waited = Stopwatch.StartNew(); waited.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(100))
            {
                if (condition()) return true;
            }
            return false;
        }

        public void Dispose()
        {
            if (service != null && !service.HasExited) service.Kill();
            // The wait is bounded to 10 seconds so a stuck child cannot hang the test run.
            service?.WaitForExit(10000);
        }

        [Fact]
        public void Start_AppliesTheFlagOfEachClassAndTheWhiteList()
        {
            var devices = WriteDevices(
                USB + @" 1 USBSTOR\DISK&VEN_AB\1 Kept Stick",
                USB + @" 1 USBSTOR\DISK&VEN_CD\2 Other Stick",
                CDROM + @" 0 IDE\CDROM\3 DVD Drive",
                WPD + @" 1 USB\VID_1\4 Phone",
                SD + @" 0 PCI\SD\5 SD Host");
            WriteWhiteList(new DeviceParam("Kept Stick", @"USBSTOR\DISK&VEN_AB\1", "USB"));
            // Expected "10101": USB off except the white-listed stick, DVD switched on, phone off,
            // and SD switched on although sdcardEnable is absent.
            RegistryLocalMachine.setValue("usbEnable", "false");
            RegistryLocalMachine.setValue("dvdEnable", "true");
            RegistryLocalMachine.setValue("mediaEnable", "false");
            RegistryLocalMachine.deleteValue("sdcardEnable");
            Start();
            Assert.Equal("10101", States(devices));
        }

        [Fact]
        public void DeviceArrival_DisablesTheNewDeviceUnlessItIsWhiteListed()
        {
            var devices = WriteDevices(USB + @" 1 USBSTOR\DISK&VEN_AB\1 Stick");
            WriteWhiteList(new DeviceParam("Kept Stick", @"USBSTOR\DISK&VEN_CD\3", "USB"));
            RegistryLocalMachine.setValue("usbEnable", "false");
            Start();
            // The new lines appear after start; "11 32768" is SERVICE_CONTROL_DEVICEEVENT with
            // DBT_DEVICEARRIVAL in decimal, and "001" keeps only the white-listed new stick on.
            File.AppendAllLines(devices, new[] { USB + @" 1 USBSTOR\DISK&VEN_CD\2 New Stick", USB + @" 1 USBSTOR\DISK&VEN_CD\3 Kept Stick" });
            Send("11 32768");
            Assert.True(WaitFor(() => States(devices) == "001"), States(devices) + Output);
        }

        [Fact]
        public void StopControl_StopsTheService()
        {
            WriteDevices();
            Start();
            // "1 0" is SERVICE_CONTROL_STOP with no event type.
            Send("1 0");
            Assert.True(WaitFor(() => Output.Contains("IxlarexDRSService OnStop")), Output);
        }
    }
}
