using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Controllers;
using Tests.ZWaveStack;

namespace Tests.InstallerTool
{
    /// <summary>
    /// The InstallerTool started the way its user starts it (ControllerManager.Start with the port)
    /// on its own user interface thread, against the controller stand-in. Tests run the program's
    /// handlers on that thread through Run; message boxes are closed as they come up. One program
    /// runs in the test process: under Mono the list changes of a second program, marshalled to
    /// its user interface thread, were seen to hang.
    /// </summary>
    public sealed class InstallerToolProgram : IDisposable
    {
        private readonly ControllerStandIn standIn = new ControllerStandIn("installer");
        private readonly Thread uiThread;

        public ControllerManager Manager { get; private set; }

        public string Port
        {
            get { return standIn.Port; }
        }

        /// <summary>The program's settings (user scoped, kept between runs).</summary>
        public static ApplicationSettingsBase Settings
        {
            get
            {
                return (ApplicationSettingsBase)typeof(ControllerManager).Assembly
                    .GetType("Pridevex.ZWave.InstallerTool.Properties.Settings").GetProperty("Default").GetValue(null, null);
            }
        }

        public InstallerToolProgram()
        {
            // Each run starts from the default layout.
            Settings["UserLayout"] = Settings["DefaultLayout"];
            var started = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            form.BeginInvoke(new MethodInvoker(form.Close));
                        }
                    }
                };
                closer.Start();
                // Started once the main window is up and no action of its start is running.
                EventHandler idle = null;
                idle = delegate
                {
                    ControllerManager manager = ControllerManager.Instance;
                    if (manager != null && manager.MainForm != null && manager.MainForm.Visible &&
                        !manager.MainForm.UseWaitCursor && manager.DocumentModel.Controller != null)
                    {
                        Application.Idle -= idle;
                        Manager = manager;
                        started.Set();
                    }
                };
                Application.Idle += idle;
                ControllerManager.Start(new[] { standIn.Port });
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            if (!started.WaitOne(60000))
                throw new TimeoutException("the InstallerTool did not start");
        }

        /// <summary>Runs an action on the program's user interface thread and waits for it.</summary>
        public void Run(Action action)
        {
            IAsyncResult result = Manager.MainForm.BeginInvoke(action);
            if (!result.AsyncWaitHandle.WaitOne(60000))
                throw new TimeoutException("the action did not end");
            Manager.MainForm.EndInvoke(result);
        }

        public T Run<T>(Func<T> function)
        {
            T value = default(T);
            Run(() => { value = function(); });
            return value;
        }

        /// <summary>Exit, as the user leaves the program.</summary>
        public void Dispose()
        {
            try
            {
                Run(() => Manager.Actions.MainFormActions.OnExitToolStripMenuItemClick(null, EventArgs.Empty));
                uiThread.Join(10000);
            }
            finally
            {
                standIn.Dispose();
            }
        }
    }
}
