using System;
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Actions;
using Pridevex.ZWave.InstallerTool.Common;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.HALTypeDefs;


namespace Pridevex.ZWave.InstallerTool.Classes
{
    /// <summary>
    /// This class is a gateway for sharing actions in the container class
    /// </summary>
    public class ActionCollection : BaseAction
    {
        /// <summary>
        /// Action collection constructor
        /// </summary>
        /// <param name="controller">ControllerManager instance</param>
        public ActionCollection(ControllerManager controller)
            : base(controller)
        {
        }
        /// <summary>
        /// Gets Actions which belongs to routing table form
        /// </summary>
        public RoutingTableFormActions RoutingTableFormActions
        {
            // Each action set is created on first access and then cached, so every form shares one
            // instance per set. The check is not locked, so first access from two threads at once
            // can create two instances.
            get
            {
                if (mRoutingTableFormActions == null)
                {
                    mRoutingTableFormActions = new RoutingTableFormActions(ControllerManager);
                }
                return mRoutingTableFormActions;
            }
        }
        /// <summary>
        /// Gets Actions which are common to all forms
        /// </summary>
        public CommonActions CommonActions
        {
            // CommonActions and the form action sets are also reached through
            // ControllerManager.Instance when a controller is set up. Those subscriptions are
            // bound to the instance cached here, so replacing a cached field would leave the old
            // instance subscribed.
            get
            {
                if (mCommonActions == null)
                {
                    // Every action set gets the same ControllerManager passed to this collection,
                    // so they all work on one shared model and controller.
                    mCommonActions = new CommonActions(ControllerManager);
                }
                return mCommonActions;
            }
        }
        /// <summary>
        /// Gets actions which belongs to main form
        /// </summary>
        public MainFormActions MainFormActions
        {
            get
            {
                if (mMainFormActions == null)
                {
                    mMainFormActions = new MainFormActions(ControllerManager);
                }
                return mMainFormActions;
            }
        }
        /// <summary>
        /// Gets actions which belongs to log form 
        /// </summary>
        public LogFormActions LogFormActions
        {
            get
            {
                if (mLogFormActions == null)
                {
                    mLogFormActions = new LogFormActions(ControllerManager);
                }
                return mLogFormActions;
            }
        }
        /// <summary>
        /// Gets actions which belongs to controller form 
        /// </summary>
        public ControllerFormActions ControllerFormActions
        {
            get
            {
                if (mControllerFormActions == null)
                {
                    mControllerFormActions = new ControllerFormActions(ControllerManager);
                }
                return mControllerFormActions;
            }
        }
        /// <summary>
        /// Gets actions which belongs to Node form 
        /// </summary>
        public NodeFormActions NodeFormActions
        {
            get
            {
                if (mNodeFormActions == null)
                {
                    mNodeFormActions = new NodeFormActions(ControllerManager);
                }
                return mNodeFormActions;
            }
        }

        /// <summary>
        /// These stay null until their property is first read. Read them only through the
        /// properties, or a field may still be null.
        /// </summary>
        private MainFormActions mMainFormActions = null;
        private LogFormActions mLogFormActions = null;
        private ControllerFormActions mControllerFormActions = null;
        private NodeFormActions mNodeFormActions = null;
        private CommonActions mCommonActions = null;
        private RoutingTableFormActions mRoutingTableFormActions = null;

    }
}
