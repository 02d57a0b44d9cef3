// Stand-in for the manager classes of the Pridevex.ZWave library (not in the repo) that the
// InstallerTool (014) was linked against: the log, the exception handling and the Z-Wave stack of
// the active controller.
using System;
using System.Collections.Generic;
using Pridevex.ZWave.Communication;
using Pridevex.ZWave.Devices;

namespace Pridevex.ZWave
{
    public delegate void MessageLoggedEventHandler(string message);

    /// <summary>Log of the tool's messages, kept in memory and raised to the log view.</summary>
    public class LogManager
    {
        private readonly List<string> mMessages = new List<string>();

        public event MessageLoggedEventHandler MessageLogged;

        public IList<string> Messages
        {
            get
            {
                lock (mMessages)
                    return mMessages.ToArray();
            }
        }

        public void LogMessage(string message)
        {
            Log(message);
        }

        public void LogOperationFailure(string message)
        {
            Log("Failure: " + message);
        }

        private void Log(string message)
        {
            string line = string.Format("{0:HH:mm:ss} {1}", DateTime.Now, message);
            lock (mMessages)
                mMessages.Add(line);
            if (MessageLogged != null)
                MessageLogged(line);
        }
    }

    public class ExceptionManager
    {
        private readonly LogManager mLogManager;

        public ExceptionManager(LogManager logManager)
        {
            mLogManager = logManager;
        }

        public void HandleException(Exception exception)
        {
            mLogManager.LogOperationFailure(exception.Message);
        }
    }

    /// <summary>The request timeout of the active controller's session layer.</summary>
    public class SessionLayerSettings
    {
        private TimeSpan mRequestTimeout = TimeSpan.FromSeconds(10);

        public TimeSpan RequestTimeout
        {
            get { return mRequestTimeout; }
            set { mRequestTimeout = value; }
        }
    }

    /// <summary>Makes the controllers and tells the layers of the one opened last.</summary>
    public class ZWaveManager
    {
        private readonly SessionLayerSettings mSessionLayer = new SessionLayerSettings();
        private InstallerController mActiveController;

        public IInstallerController CreateController()
        {
            return new InstallerController(this);
        }

        internal void SetActiveController(InstallerController controller)
        {
            mActiveController = controller;
        }

        public IApplicationLayer ApplicationLayer
        {
            get { return mActiveController == null ? null : mActiveController.ApplicationLayer; }
        }

        public SessionLayerSettings SessionLayer
        {
            get { return mSessionLayer; }
        }

        public IFrameLayer FrameLayer
        {
            get { return ApplicationLayer == null ? null : ApplicationLayer.GetFrameLayer(); }
        }

        public ITransportLayer TransportLayer
        {
            get { return ApplicationLayer == null ? null : ApplicationLayer.GetTransportLayer; }
        }
    }
}
