namespace Pridevex.ZWave.InstallerTool {
    using System;
    using Pridevex.ZWave.InstallerTool.Controllers;
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            // All startup, including the command-line arguments, is handed to ControllerManager.
            ControllerManager.Start(args);
        }		
    }
}
