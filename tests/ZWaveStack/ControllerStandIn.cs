using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.ZWaveStack
{
    /// <summary>
    /// Starts the controller stand-in (stubs/ZWaveController) on a fresh lower-case pty link and
    /// stops it on Dispose. Open the stack with ConnectionString.
    /// </summary>
    public sealed class ControllerStandIn : IDisposable
    {
        private readonly Process process;

        public string Port { get; private set; }

        public string ConnectionString
        {
            get { return "port=" + Port + ";baudrate=115200"; }
        }

        /// <param name="library">"installer" for a module with the installer library, else a static controller</param>
        public ControllerStandIn(string library = "")
        {
            Port = Path.Combine(Path.GetTempPath(), "zwave-" + Guid.NewGuid().ToString("N"));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZWaveController.exe");
            var ready = new ManualResetEvent(false);
            process = new Process();
            process.StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " " + library)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("ready "))
                    ready.Set();
            };
            process.Start();
            process.BeginOutputReadLine();
            if (!ready.WaitOne(20000))
            {
                Dispose();
                throw new TimeoutException("the controller stand-in did not start");
            }
        }

        public void Dispose()
        {
            try
            {
                // The stand-in stops at the end of its input and removes its link.
                process.StandardInput.Close();
                if (!process.WaitForExit(5000))
                    process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
