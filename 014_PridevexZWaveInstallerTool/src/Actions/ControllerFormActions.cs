/*
 * Drives the controller window: it turns the controller's network role, library type and the
 * model's device count into the checked and enabled state of the form's radio buttons and toolbar
 * buttons, and fills an info tree. Toolbar and radio-button handlers pass a HAL call and its
 * arguments to ControllerManager.DoAction, and most then call CommonActions.SetUpController.
 * Controller update events arrive through ControllerUpdated, which runs UpdateControllerData
 * asynchronously and collects its result in a callback. The role chosen with EnableSucSis is kept
 * in enabledRole and affects which radio button is shown checked.
 */
namespace Pridevex.ZWave.InstallerTool.Actions
{
    using System;
    using System.Windows.Forms;

    using Pridevex.Framework;
    using Pridevex.ZWave;
    using Pridevex.ZWave.Devices;
    using Pridevex.ZWave.Enums;
    using Pridevex.ZWave.Events;
    using Pridevex.ZWave.ZWaveHAL;
    using Pridevex.ZWave.ZWaveHAL.Actions;
    using Pridevex.ZWave.InstallerTool.Classes;
    using Pridevex.ZWave.InstallerTool.Controllers;
    using Pridevex.ZWave.InstallerTool.Properties;

    /// <summary>
    /// Handles events from the controller form, reaching the form, document model and other action
    /// sets through the ControllerManager passed to the base class.
    /// </summary>
    public class ControllerFormActions : BaseAction
    {
        /// <summary>
        /// Function identifiers passed to AssignNetworkRoleOptionAction: 0 when the Suc radio
        /// button is checked, 1 when the Sis radio button is checked.
        /// </summary>
        private const int ZW_SUC_FUNC_BASIC_SUC = 0;
        private const int ZW_SUC_FUNC_NODEID_SERVER = 1;

        /// <summary>
        /// HAL action object created by CustomLoader; every controller operation goes through it,
        /// and its assembly supplies the first library version line in the info tree.
        /// </summary>
        private ControllerViewActions ControllerHAL;

        /// <summary>
        /// Last role passed to EnableSucSis; it can keep a radio button checked even when the
        /// controller's reported role does not set it.
        /// </summary>
        private ControllerRoles enabledRole;

        /// <summary>
        /// Set to true by LearnModeStatusChanged when learn mode reports Started.
        /// </summary>
        private bool isNeededCustomAfterLearnModeActions;

        public ControllerFormActions(ControllerManager controller)
            : base(controller)
        {
            // Initialize receives the log, exception and XML data managers right after creation,
            // before any action can be called on the instance.
            this.ControllerHAL = CustomLoader.CreateControllerViewActionsInstance();
            this.ControllerHAL.Initialize(
                controller.LogManager,
                controller.ExceptionManager,
                controller.XmlDataManager);
        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            // These two toolbar buttons are hidden at load, yet OnDocumentModelStateChanged still
            // sets their Enabled state.
            this.ControllerManager.ControllerForm.vcCreateNewPrimaryToolStripButton.Visible = false;
            this.ControllerManager.ControllerForm.vcRequestUpdateToolStripButton.Visible = false;
            // The info tree shares the view control's image list, which supplies the image indices
            // 0 to 2 that FillTreeInfo uses.
            this.ControllerManager.ControllerForm.vcControllerInfoTreeView.ImageList =
                this.ControllerManager.ControllerForm.controllerViewControl.Images;
            // Syncs the controls with whatever controller is already in the document model.
            this.OnDocumentModelStateChanged();
        }

        public void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the window: the menu check is cleared to match, and cancelling
            // the close keeps the form undisposed so it can be shown again.
            this.ControllerManager.MainForm.ControllerToolStripMenuItem.Checked = false;
            this.ControllerManager.ControllerForm.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Event-handler form of the parameterless overload below.
        /// </summary>
        public void OnDocumentModelStateChanged(object sender, EventArgs e)
        {
            this.OnDocumentModelStateChanged();
        }

        private void OnDocumentModelStateChanged()
        {
            // Skips the update when the form is missing or already disposed, since its controls
            // can no longer be touched.
            if (this.ControllerManager.ControllerForm != null && !this.ControllerManager.ControllerForm.IsDisposed)
            {
                if (this.ControllerManager.ControllerForm.InvokeRequired)
                {
                    // When called from a non-UI thread, Invoke reruns this method synchronously on
                    // the form's thread, and the else branch does the work there.
                    this.ControllerManager.ControllerForm.Invoke(
                        new OnDocumentModelStateChangedDelegate(this.OnDocumentModelStateChanged));
                }
                else
                {
                    if (this.ControllerManager.DocumentModel.Controller != null)
                    {
                        // Removing the handler before adding it keeps a single ControllerUpdated
                        // subscription however many times the model state changes.
                        this.ControllerManager.DocumentModel.Controller.ControllerUpdated -= new ControllerUpdatedEventHandler(this.ControllerUpdated);
                        this.ControllerManager.DocumentModel.Controller.ControllerUpdated += new ControllerUpdatedEventHandler(this.ControllerUpdated);

                        ControllerRoles actRole = this.ControllerManager.DocumentModel.Controller.NetworkRole;
                        this.FillTreeInfo();

                        // Checked when the role has IsRealPrimary or IsRealPrimary was the last
                        // role passed to EnableSucSis.
                        this.ControllerManager.ControllerForm.controllerViewControl.vcSisRadioButton.Checked =
                            ((actRole & ControllerRoles.IsRealPrimary) != 0) ||
                            (this.enabledRole == ControllerRoles.IsRealPrimary);

                        // Example: a role with IsPrimary but without IsRealPrimary checks Suc
                        // here, while the line above leaves Sis unchecked unless enabledRole is
                        // IsRealPrimary.
                        this.ControllerManager.ControllerForm.controllerViewControl.vcSucRadioButton.Checked =
                            ((actRole & ControllerRoles.IsRealPrimary) == 0 && (actRole & ControllerRoles.IsPrimary) != 0) ||
                            (this.enabledRole == ControllerRoles.IsPrimary);

                        // Unlike the two lines above, None needs both conditions: no IsPrimary
                        // flag and IsNotSuc as the last enabled role.
                        this.ControllerManager.ControllerForm.controllerViewControl.vcNoneRadioButton.Checked =
                            ((actRole & ControllerRoles.IsPrimary) == 0) &&
                            (this.enabledRole == ControllerRoles.IsNotSuc);

                        this.ControllerManager.ControllerForm.vcControllerInfoTreeView.Enabled = true;
                        // Assign and the three role options are usable only with a SlaveEnhanced
                        // library or when the model holds exactly one device.
                        this.ControllerManager.ControllerForm.vcCmdAssign.Enabled =
                            this.ControllerManager.DocumentModel.Controller.Version.Library == Libraries.SlaveEnhanced ||
                            this.ControllerManager.DocumentModel.Devices.Count == 1;

                        // None is additionally disabled whenever the role has IsPrimary.
                        this.ControllerManager.ControllerForm.vcNoneRadioButton.Enabled =
                            (this.ControllerManager.DocumentModel.Controller.Version.Library ==
                                Libraries.SlaveEnhanced ||
                            this.ControllerManager.DocumentModel.Devices.Count == 1) &&
                            (actRole & ControllerRoles.IsPrimary) == 0;

                        this.ControllerManager.ControllerForm.vcSucRadioButton.Enabled =
                            this.ControllerManager.DocumentModel.Controller.Version.Library ==
                            Libraries.SlaveEnhanced ||
                            this.ControllerManager.DocumentModel.Devices.Count == 1;

                        this.ControllerManager.ControllerForm.vcSisRadioButton.Enabled =
                            this.ControllerManager.DocumentModel.Controller.Version.Library ==
                            Libraries.SlaveEnhanced ||
                            this.ControllerManager.DocumentModel.Devices.Count == 1;

                        // Shift is offered only to a controller whose role has OnNetwork but not
                        // IsPrimary.
                        this.ControllerManager.ControllerForm.vcShiftToolStripButton.Enabled =
                            (actRole & ControllerRoles.IsPrimary) == 0 &&
                            (actRole & ControllerRoles.OnNetwork) != 0;

                        // Example: a role with IsPrimary and OnNetwork but no IsRealPrimary fails
                        // the second group, so learn mode stays disabled whatever the device
                        // count; a role without IsPrimary and a single device passes both groups
                        // and is enabled.
                        this.ControllerManager.ControllerForm.vcStartLearnModeToolStripButton.Enabled =
                            (((actRole & ControllerRoles.IsPrimary) != 0 &&
                            (actRole & ControllerRoles.IsRealPrimary) != 0 &&
                            this.ControllerManager.DocumentModel.Devices.Count == 1) ||
                            (this.ControllerManager.DocumentModel.Devices.Count == 1 ||
                            (actRole & ControllerRoles.OnNetwork) == 0)) &&
                            ((actRole & ControllerRoles.IsPrimary) == 0 ||
                            (actRole & ControllerRoles.IsRealPrimary) != 0 ||
                            (actRole & ControllerRoles.OnNetwork) == 0);

                        // Enabled for IsPrimary without IsRealPrimary, the same case that checks
                        // the Suc radio button.
                        this.ControllerManager.ControllerForm.vcCreateNewPrimaryToolStripButton.Enabled =
                            (actRole & ControllerRoles.IsPrimary) != 0 &&
                            (actRole & ControllerRoles.IsRealPrimary) == 0;

                        // A network update request needs a role without IsPrimary, a nonzero
                        // SucNodeId and the NodeIdServerPresent flag.
                        this.ControllerManager.ControllerForm.vcRequestUpdateToolStripButton.Enabled =
                            (actRole & ControllerRoles.IsPrimary) == 0 &&
                            this.ControllerManager.DocumentModel.Controller.SucNodeId != 0 &&
                            (actRole & ControllerRoles.NodeIdServerPresent) != 0;

                        this.ControllerManager.ControllerForm.vcResetToolStripButton.Enabled = true;
                    }
                    else
                    {
                        // Without a controller the tree is emptied and every role option and
                        // action button is unchecked and disabled; BeginUpdate and EndUpdate hold
                        // off redrawing while the nodes are cleared.
                        this.ControllerManager.ControllerForm.vcControllerInfoTreeView.BeginUpdate();
                        this.ControllerManager.ControllerForm.vcControllerInfoTreeView.Nodes.Clear();
                        this.ControllerManager.ControllerForm.vcControllerInfoTreeView.EndUpdate();

                        this.ControllerManager.ControllerForm.vcSisRadioButton.Checked = false;
                        this.ControllerManager.ControllerForm.vcSucRadioButton.Checked = false;
                        this.ControllerManager.ControllerForm.vcNoneRadioButton.Checked = false;
                        this.ControllerManager.ControllerForm.vcCmdAssign.Enabled = false;
                        this.ControllerManager.ControllerForm.vcControllerInfoTreeView.Enabled = false;
                        this.ControllerManager.ControllerForm.vcCreateNewPrimaryToolStripButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcNoneRadioButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcRequestUpdateToolStripButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcResetToolStripButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcShiftToolStripButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcSisRadioButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcStartLearnModeToolStripButton.Enabled = false;
                        this.ControllerManager.ControllerForm.vcSucRadioButton.Enabled = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the info tree from the current controller, so DocumentModel.Controller must not
        /// be null when it is called.
        /// </summary>
        private void FillTreeInfo()
        {
            this.ControllerManager.ControllerForm.vcControllerInfoTreeView.BeginUpdate();
            this.ControllerManager.ControllerForm.vcControllerInfoTreeView.Nodes.Clear();

            // The root shows the controller Id in hex with image 0; detail nodes use image 1 and
            // library entries image 2.
            TreeNode rootNode = new TreeNode(string.Format("Id: {0}", Tools.ToHexString(this.ControllerManager.DocumentModel.Controller.Id)), 0, 0);
            rootNode.Nodes.Add("Home Id", string.Format("Home Id: {0}", Tools.ToHexString(this.ControllerManager.DocumentModel.Controller.HomeId)), 1, 1);
            rootNode.Nodes.Add("Network Role", string.Format("Network Role: {0}", this.ControllerManager.DocumentModel.Controller.NetworkRole.ToString()), 1, 1);
            rootNode.Nodes.Add("Serial Port", string.Format("Serial Port: {0}", this.ControllerManager.DocumentModel.Controller.SerialPort), 1, 1);
            rootNode.Nodes.Add("Z-Wave library", string.Format("Z-Wave library: {0}", this.ControllerManager.DocumentModel.Controller.Version.Library.ToString()), 1, 1);
            // Chip type and revision are each padded to two digits, so chip type 5 with revision 0
            // shows as ZW0500.
            rootNode.Nodes.Add("Z-Wave device chip", string.Format("Z-Wave device chip: ZW{0}{1}", this.ControllerManager.DocumentModel.Controller.ChipType.ToString("00"), this.ControllerManager.DocumentModel.Controller.ChipRevision.ToString("00")), 1, 1);
            rootNode.Nodes.Add("Z-Wave device firmware", string.Format("Z-Wave device firmware: {0}", this.ControllerManager.DocumentModel.Controller.Version.Version), 1, 1);

            TreeNode libraryNode = new TreeNode("Libraries", 1, 1);
            // Each entry reports the version of the assembly that defines the runtime type of the
            // given layer object.
            libraryNode.Nodes.Add("HAL", string.Format("High Application Layer library: {0}", GetAssemblyVersionString(this.ControllerHAL)), 2, 2);
            libraryNode.Nodes.Add("HAL", string.Format("Application Layer library: {0}", GetAssemblyVersionString(this.ControllerManager.ZWaveManager.ApplicationLayer)), 2, 2);
            libraryNode.Nodes.Add("HAL", string.Format("Session Layer library: {0}", GetAssemblyVersionString(this.ControllerManager.ZWaveManager.SessionLayer)), 2, 2);
            libraryNode.Nodes.Add("HAL", string.Format("Frame Layer library: {0}", GetAssemblyVersionString(this.ControllerManager.ZWaveManager.FrameLayer)), 2, 2);
            libraryNode.Nodes.Add("HAL", string.Format("Transport Layer library: {0}", GetAssemblyVersionString(this.ControllerManager.ZWaveManager.TransportLayer)), 2, 2);
            rootNode.Nodes.Add(libraryNode);
            this.ControllerManager.ControllerForm.vcControllerInfoTreeView.Nodes.Add(rootNode);
            // The root is expanded after it is added to the tree, so the details show without a
            // click.
            rootNode.Expand();
           
            this.ControllerManager.ControllerForm.vcControllerInfoTreeView.EndUpdate();
        }

        private string GetAssemblyVersionString(Object Object)
        {
            Type ObjectType = Object.GetType();
            return string.Format("ver. {0}",ObjectType.Assembly.GetName().Version.ToString());
        }

        public void OnShiftControllerClick(object sender, EventArgs e)
        {
            // Runs the shift through DoAction with a resource message, then refreshes the
            // controller with SetUpController; the reset, network update and create-primary
            // handlers below follow the same pattern.
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.ShiftControllerAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgShiftController,
                true,
                0);
            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnResetControllerClick(object sender, EventArgs e)
        {
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.ResetControllerAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgResetController,
                true,
                0);
            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnStartLearnModeClick(object sender, EventArgs e)
        {
            // The initial Timeout value is replaced by the result of SetLearnModeAction below.
            LearnMode funcRes = LearnMode.Timeout;
            // InitLearnModeAction runs before SetLearnModeAction starts learn mode; both go
            // through DoAction with the same message and final argument.
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.InitLearnModeAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgStartLearnMode,
                true,
                (byte)80);

            // start learn mode
            funcRes = (LearnMode)this.ControllerManager.DoAction(new FunctionCaller<LearnMode, IController>(this.ControllerHAL.SetLearnModeAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgStartLearnMode,
                true,
                (byte)80);

            // Any result other than Done, including Timeout, shows the learn mode error; the
            // controller is refreshed either way.
            if (funcRes != LearnMode.Done)
            {
                this.ControllerManager.ShowMessage(Resources.ErrLearnMode, true);
            }
            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnRequestNetworkUpdateClick(object sender, EventArgs e)
        {
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.RequestNetworkUpdateAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgRequestNetworkUpdate,
                true,
                0);
            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnCreateNewPrimaryClick(object sender, EventArgs e)
        {
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.CreateNewPrimaryAction),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgCreateNewPrimary,
                true,
                0);
            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        public void OnLoadCClassesFromDeviceMemory(object sender, EventArgs e)
        {
            // Loads command classes from device memory into the controller's CommandClassesStore.
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.LoadCClassesFromDeviceMemory),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgControllerUpdate,
                true,
                (byte)35);

            // Then replaces each device's SupportedCommandClasses with the store's list for that
            // device Id.
            foreach (IDeviceInfo deviceInfo in this.ControllerManager.DocumentModel.Devices)
            {
                deviceInfo.SupportedCommandClasses = this.ControllerManager.DocumentModel.Controller.CommandClassesStore
                    .CmdClasses(deviceInfo.Id);
            }
        }

        public void OnSaveCClassesToDeviceMemory(object sender, EventArgs e)
        {
            // Writes the stored command classes back to device memory; unlike most handlers here,
            // it does not call SetUpController afterwards.
            this.ControllerManager.DoAction(new ProcedureCaller<IController>(this.ControllerHAL.SaveCClassesToDeviceMemory),
                new object[] { this.ControllerManager.DocumentModel.Controller },
                Resources.MsgControllerUpdate,
                true,
                (byte)36);
        }

        public void OnSISNetworkRoleOptionClick(object sender, EventArgs e)
        {
            // Each role option passes its role to EnableSucSis: Sis uses IsRealPrimary, Suc uses
            // IsPrimary and None uses IsNotSuc.
            this.EnableSucSis(ControllerRoles.IsRealPrimary);
        }

        public void OnSUCNetworkRoleOptionClick(object sender, EventArgs e)
        {
            this.EnableSucSis(ControllerRoles.IsPrimary);
        }

        public void OnNoneNetworkRoleOptionClick(object sender, EventArgs e)
        {
            this.EnableSucSis(ControllerRoles.IsNotSuc);
        }

        public void OnAssignNetworkRoleOptionClick(object sender, EventArgs e)
        {
            // With neither Suc nor Sis checked, state stays false and funcID stays 0, so
            // AssignNetworkRoleOptionAction receives false and 0.
            bool state = false;
            byte funcID = 0;
            
            if (this.ControllerManager.ControllerForm.controllerViewControl.vcSucRadioButton.Checked)
            {
                funcID = ControllerFormActions.ZW_SUC_FUNC_BASIC_SUC;
                state = true;
            }
            else if (this.ControllerManager.ControllerForm.controllerViewControl.vcSisRadioButton.Checked)
            {
                funcID = ControllerFormActions.ZW_SUC_FUNC_NODEID_SERVER;
                state = true;
            }

            this.ControllerManager.DoAction(new ProcedureCaller<IController, bool, byte>(this.ControllerHAL.AssignNetworkRoleOptionAction),
                new object[] { this.ControllerManager.DocumentModel.Controller, state, funcID },
                Resources.MsgAssignNetworkOption,
                true,
                0);

            this.ControllerManager.Actions.CommonActions.SetUpController();
        }

        /// <summary>
        /// Sends the role to the HAL only when a controller is loaded, but records it in
        /// enabledRole in either case; OnDocumentModelStateChanged then uses it to choose the
        /// checked radio button.
        /// </summary>
        public void EnableSucSis(ControllerRoles controllerRole)
        {
            if (this.ControllerManager.DocumentModel.Controller != null)
            {
                this.ControllerManager.DoAction(new ProcedureCaller<IController, ControllerRoles>(this.ControllerHAL.EnableSucSisAction),
                    new object[] { this.ControllerManager.DocumentModel.Controller, controllerRole },
                    Resources.MsgEnableSucSis,
                    true,
                    0);
            }
            this.enabledRole = controllerRole;
        }

        /// <summary>
        /// Updates with no changed node are ignored. UpdateControllerData runs through the
        /// delegate's BeginInvoke, off the calling thread, and the delegate itself is passed as
        /// state so the callback can call EndInvoke on it.
        /// </summary>
        public void ControllerUpdated(ControllerUpdatedEventArgs args)
        {
            if (args.ChangedNode != null)
            {
                UpdateControllerDataDelegate updateControllerDataDelegate = new UpdateControllerDataDelegate(this.UpdateControllerData);
                updateControllerDataDelegate.BeginInvoke(args.ChangedNode, args.ChangedStatus, new AsyncCallback(this.UpdateControllerDataCallback), updateControllerDataDelegate);
            }
        }

        /// <summary>
        /// Started only sets the flag; Done starts SetUpController through BeginInvoke without
        /// waiting for it. Other statuses are ignored.
        /// </summary>
        public void LearnModeStatusChanged(LearnModeStatusChangedEventArgs args)
        {
            if (args.Status == LearnMode.Started)
            {
                this.isNeededCustomAfterLearnModeActions = true;
            }
            else if (args.Status == LearnMode.Done)
            {
                ProcedureCaller pc = new ProcedureCaller(this.ControllerManager.Actions.CommonActions.SetUpController);
                pc.BeginInvoke(null, null);
            }
        }

        
        /// <summary>
        /// Used to marshal OnDocumentModelStateChanged onto the form's thread.
        /// </summary>
        private delegate void OnDocumentModelStateChangedDelegate();
        /// <summary>
        /// Runs on the worker thread started by ControllerUpdated. For any node other than the
        /// controller, NodeAdded and NodeRemoved update the node list; for the controller itself
        /// only SucIdChanged is handled, and other combinations do nothing.
        /// </summary>
        private void UpdateControllerData(IDeviceInfo node, ApplicationControllerUpdateStatuses changedStatus)
        {
            if (node.Id != this.ControllerManager.DocumentModel.Controller.Id)
            {
                if (changedStatus == ApplicationControllerUpdateStatuses.NodeAdded)
                {
                    // A closed connection is reopened on the stored serial port before
                    // GetProtocolInfo queries the device.
                    if (this.ControllerManager.DocumentModel.Controller.ConnectionStatus == ConnectionStatuses.Closed)
                    {
                        this.ControllerManager.DocumentModel.Controller.Open(this.ControllerManager.DocumentModel.Controller.SerialPort);
                    }

                    // Capability, security and reserved fields are copied from the protocol info
                    // onto the reported node before it is added to the node list.
                    IDeviceInfo protocolInfo = this.ControllerManager.DocumentModel.Controller.GetProtocolInfo(node.Id, false);
                    node.Capability = protocolInfo.Capability;
                    node.Security = protocolInfo.Security;
                    node.Reserved = protocolInfo.Reserved;
                    
                    // Each supported class of the new node is recorded in CommandClassesStore
                    // under its Id; a node with a null list records none.
                    if (node.SupportedCommandClasses != null)
                    {
                        foreach (byte cClass in node.SupportedCommandClasses)
                        {
                            this.ControllerManager.DocumentModel.Controller.CommandClassesStore.Store(node.Id, cClass);
                        }
                    }

                    this.ControllerManager.Actions.NodeFormActions.AddControllerNode(node);
                }
                else if (changedStatus == ApplicationControllerUpdateStatuses.NodeRemoved)
                {
                    this.ControllerManager.Actions.NodeFormActions.RemoveControllerNode(node.Id);
                }
            }
            else
            {
                if (changedStatus == ApplicationControllerUpdateStatuses.SucIdChanged)
                {
                    // Refreshes controller capabilities first, then raises a document model state
                    // change.
                    this.ControllerManager.DocumentModel.Controller.GetControllerCapabilities();
                    this.ControllerManager.DocumentModel.SetDocumentModelStateChanged();
                }
            }
        }

        /// <summary>
        /// Signature of UpdateControllerData, used for its BeginInvoke and EndInvoke calls.
        /// </summary>
        private delegate void UpdateControllerDataDelegate(IDeviceInfo node, ApplicationControllerUpdateStatuses changedStatus);
        /// <summary>
        /// EndInvoke pairs with BeginInvoke to release the async call; any exception raised in
        /// UpdateControllerData goes to the exception manager instead of escaping the thread-pool
        /// callback.
        /// </summary>
        private void UpdateControllerDataCallback(IAsyncResult asyncResult)
        {
            // AsyncState holds the delegate instance that ControllerUpdated passed to BeginInvoke,
            // and EndInvoke has to be called on that same instance.
            UpdateControllerDataDelegate updateControllerDataDelegate = (UpdateControllerDataDelegate)asyncResult.AsyncState;
            try
            {
                updateControllerDataDelegate.EndInvoke(asyncResult);
            }
            catch (Exception ex)
            {
                this.ControllerManager.ExceptionManager.HandleException(ex);
            }
        }
        
    }
}
