/*
 * Connects the installer tool's document model to a controller on a serial port and reacts to
 * application commands the controller passes up. SetUpController reuses the model's controller
 * only if it is on the last used port, runs the opening and reading through
 * ControllerManager.DoAction with a loading message, and on failure closes the controller and
 * clears the model. The settings handlers fill the interface list with one DeviceWrapper per
 * serial port. Detection opens a fresh controller on each port without a device, keeps it in the
 * wrapper only when it connects, and closes it in every case.
 */
namespace Pridevex.ZWave.InstallerTool.Actions
{
    using System;
    using System.Collections.Generic;

    using Pridevex.Framework;
    using Pridevex.ZWave.Application;
    using Pridevex.ZWave.Devices;
    using Pridevex.ZWave.Enums;
    using Pridevex.ZWave.Events;
    using Pridevex.ZWave.InstallerTool.Classes;
    using Pridevex.ZWave.InstallerTool.Controllers;
    using Pridevex.ZWave.InstallerTool.Properties;
    using Pridevex.ZWave.InstallerTool.UI;

    /// <summary>
    /// Actions shared by the views: setting up the controller of the last used interface, the
    /// application commands the controller receives, and the interface list of the settings.
    /// </summary>
    public class CommonActions : BaseAction
    {
        /// <summary>Status of a power level test report: the test frames reached the node.</summary>
        private const byte PowerLevelTestSuccess = 0x01;

        public CommonActions(ControllerManager controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Opens the last used interface, checks that it holds a controller library, reads the
        /// controller's capabilities and nodes into the document model and reloads the topology.
        /// </summary>
        public void SetUpController()
        {
            IInstallerController controller = ControllerManager.DocumentModel.Controller;
            // A controller on another port than the last used one is closed and replaced by a new,
            // unopened one; ReadController opens it.
            if (controller == null || controller.SerialPort != Settings.Default.LastUsedDevice)
            {
                if (controller != null)
                {
                    controller.Close();
                }
                controller = ControllerManager.ZWaveManager.CreateController();
            }

            // The returned object is cast to bool, the result type of the FunctionCaller that
            // wraps ReadController.
            bool isSetUp = (bool)ControllerManager.DoAction(new FunctionCaller<bool, IInstallerController>(ReadController),
                new object[] { controller }, Resources.MsgLoadingNodes, false, 0);

            // Both failure paths leave the model in the same state: no controller, no devices, and
            // the controller closed.
            if (!isSetUp)
            {
                controller.Close();
                ControllerManager.DocumentModel.Devices.Clear();
                ControllerManager.DocumentModel.SetUpController(null);
                ControllerManager.ShowMessage(Resources.MsgNoControllerDevice, true);
                return;
            }
            if (!IsControllerLibrary(controller.Version.Library))
            {
                // The rejected controller's port is closed, or its reader keeps the program alive.
                controller.Close();
                ControllerManager.DocumentModel.Devices.Clear();
                ControllerManager.DocumentModel.SetUpController(null);
                ControllerManager.ShowMessage(Resources.MsgNoControllerLibrary, true);
                return;
            }

            // Devices are cleared before the nodes are added, so a repeated setup does not list a
            // node twice; the model gets the controller only after its nodes are in, and the
            // topology reload comes last.
            ControllerManager.DocumentModel.Devices.Clear();
            foreach (IDeviceInfo device in controller.IncludedNodes)
            {
                ControllerManager.Actions.NodeFormActions.AddControllerNode(device);
            }
            ControllerManager.DocumentModel.SetUpController(controller);
            // Passing null sender and args calls the click handler directly, as if a topology
            // reload had been asked for.
            ControllerManager.Actions.RoutingTableFormActions.OnReloadTopologyClick(null, null);
        }

        private bool ReadController(IInstallerController controller)
        {
            // A controller already connected is not reopened; any status other than Connected ends
            // the read with false.
            if (controller.ConnectionStatus != ConnectionStatuses.Connected)
            {
                if (controller.Open(Settings.Default.LastUsedDevice) != ConnectionStatuses.Connected)
                {
                    return false;
                }
            }
            // Both reads happen within the DoAction call, before SetUpController checks the
            // library and walks IncludedNodes.
            controller.GetControllerCapabilities();
            controller.GetNodes();
            return true;
        }

        /// <summary>
        /// A wake up notification runs the commands queued for the node that woke up; a power
        /// level test report tells the result of a link quality check.
        /// </summary>
        public void ControllerApplicationCommandHandlerEvent(DeviceAppCommandHandlerEventArgs args)
        {
            CommandClassValue[] values = null;
            ControllerManager.XmlDataManager.ParseApplicationObject(args.Command, ref values);
            // Only the first parsed command class is looked at; an empty parse or a class without
            // a command value is ignored.
            if (values == null || values.Length == 0 || values[0].CommandValue == null)
            {
                return;
            }

            string className = values[0].CommandClassDefinition.Name;
            string commandName = values[0].CommandValue.CommandDefinition.Name;
            // Matched by the name strings of the parsed definitions; ExecuteQueueCommand gets the
            // id of the node that sent the notification.
            if (className == "COMMAND_CLASS_WAKE_UP" && commandName == "WAKE_UP_NOTIFICATION")
            {
                ControllerManager.ExecuteQueueCommand(args.SourceNodeId);
            }
            else if (className == "COMMAND_CLASS_POWERLEVEL" && commandName == "POWERLEVEL_TEST_NODE_REPORT")
            {
                List<ParamValue> paramValues = values[0].CommandValue.ParamValues;
                // The second parameter holds the test status; fewer than two parameters or an
                // empty status counts as failure. Example: a status byte of 0x01 shows the success
                // message, any other value shows the failure message.
                if (paramValues.Count > 1 && paramValues[1].ByteValueList.Count > 0 &&
                    paramValues[1].ByteValueList[0] == PowerLevelTestSuccess)
                {
                    // The third parameter's bytes, when present, are appended in parentheses as
                    // Tools.GetHex renders them with an empty separator; without it the
                    // parentheses stay empty.
                    ControllerManager.ShowMessage(string.Format("{0} ({1})", Resources.MsgCheckLinkQualitySuccesfulInfo,
                        paramValues.Count > 2 ? Tools.GetHex(paramValues[2].ByteValueList.ToArray(), "", false) : ""), false);
                }
                else
                {
                    ControllerManager.ShowMessage(Resources.MsgCheckLinkQualityFailed, true);
                }
            }
        }

        /// <summary>
        /// Lists the serial ports in the settings, the last used one selected.
        /// </summary>
        public void OnSettingsLoadInterfaces(object sender, EventArgs e)
        {
            // The sender must be the SettingsForm; any other sender throws InvalidCastException.
            SettingsForm settingsForm = (SettingsForm)sender;
            settingsForm.InterfacesListBox.Items.Clear();
            foreach (Win32PnPEntityClass port in Win32PnPEntityClass.GetSerialPorts(Settings.Default.LastUsedDevice))
            {
                IInstallerController device = null;
                // Only the port of the model's current controller gets that controller in its
                // wrapper; other ports start with no device.
                if (ControllerManager.DocumentModel.Controller != null &&
                    ControllerManager.DocumentModel.Controller.SerialPort == port.DeviceID)
                {
                    device = ControllerManager.DocumentModel.Controller;
                }
                int index = settingsForm.InterfacesListBox.Items.Add(new DeviceWrapper(port, device));
                // If the last used port is not among those listed, nothing is selected.
                if (port.DeviceID == Settings.Default.LastUsedDevice)
                {
                    settingsForm.InterfacesListBox.SelectedIndex = index;
                }
            }
            settingsForm.NoCommInterfacesLabel.Text =
                settingsForm.InterfacesListBox.Items.Count == 0 ? Resources.MsgNoCommInterfaces : string.Empty;
        }

        /// <summary>
        /// Looks for a controller on every listed port and selects the first port that has one.
        /// </summary>
        public void OnSettingsDetectInterface(object sender, EventArgs e)
        {
            SettingsForm settingsForm = (SettingsForm)sender;
            // The wrappers are copied out of the list box so DetectControllers works on a plain
            // list; the same wrapper objects are put back afterwards.
            List<DeviceWrapper> wrappers = new List<DeviceWrapper>();
            foreach (DeviceWrapper wrapper in settingsForm.InterfacesListBox.Items)
            {
                wrappers.Add(wrapper);
            }

            ControllerManager.DoAction(new ProcedureCaller<List<DeviceWrapper>>(DetectControllers),
                new object[] { wrappers }, Resources.MsgSettingsDetectInterface, false, 0);

            // Rebuilt from the same wrappers; the first one with a device, in list order, is
            // selected.
            settingsForm.InterfacesListBox.Items.Clear();
            DeviceWrapper found = null;
            foreach (DeviceWrapper wrapper in wrappers)
            {
                settingsForm.InterfacesListBox.Items.Add(wrapper);
                if (found == null && wrapper.Device != null)
                {
                    found = wrapper;
                }
            }
            if (found != null)
            {
                settingsForm.InterfacesListBox.SelectedItem = found;
            }
            // The no-interfaces text now appears whenever no wrapper has a device, even when ports
            // are listed.
            settingsForm.NoCommInterfacesLabel.Text = found == null ? Resources.MsgNoCommInterfaces : string.Empty;
        }

        private void DetectControllers(List<DeviceWrapper> wrappers)
        {
            foreach (DeviceWrapper wrapper in wrappers)
            {
                // A wrapper that already has a device, such as the model's own controller, is not
                // probed again.
                if (wrapper.Device != null)
                {
                    continue;
                }
                IInstallerController controller = ControllerManager.ZWaveManager.CreateController();
                try
                {
                    // Only a Connected status marks the port; an exception is logged with the port
                    // id and the loop goes on to the next port.
                    if (controller.Open(wrapper.PortInfo.DeviceID) == ConnectionStatuses.Connected)
                    {
                        wrapper.Device = controller;
                    }
                }
                catch (Exception ex)
                {
                    ControllerManager.LogManager.LogOperationFailure(string.Format("{0}: {1}", wrapper.PortInfo.DeviceID, ex.Message));
                }
                finally
                {
                    // The probe controller is closed whether it connected, failed or threw, so
                    // detection leaves no port open.
                    controller.Close();
                }
            }
        }
    }
}
