// Stand-in for the Pridevex.ZWave.ZWaveHAL library (not in the repo) that the InstallerTool (014)
// was linked against: the actions of the controller and node views, run on the controller, and the
// queued actions of sleeping nodes.
using System;
using System.Collections.Generic;
using Pridevex.ZCmdClass;
using Pridevex.ZWave.Application;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.HALTypeDefs;
using Pridevex.ZWave.ZWaveHAL.Actions;

namespace Pridevex.ZWave.HALTypeDefs
{
    public delegate void AddQueueCommandCallback(byte nodeId, QueueAction queueAction);
    public delegate void ExecuteQueueCommandCallback(byte nodeId);
}

namespace Pridevex.ZWave.ZWaveHAL
{
    /// <summary>Makes the action sets of the views.</summary>
    public static class CustomLoader
    {
        public static ControllerViewActions CreateControllerViewActionsInstance()
        {
            return new ControllerViewActions();
        }

        public static NodesViewActions CreateNodesViewActionsInstance()
        {
            return new NodesViewActions();
        }
    }
}

namespace Pridevex.ZWave.ZWaveHAL.Actions
{
    /// <summary>An action kept until its node wakes up, with what DoAction needs to run it.</summary>
    public class QueueAction
    {
        public QueueAction(Delegate action, object[] args, string progressText, bool isCancelable, byte functionId, string name, int priority)
        {
            Action = action;
            Args = args;
            ProgressText = progressText;
            IsCancelable = isCancelable;
            FunctionId = functionId;
            Name = name;
        }

        public Delegate Action { get; private set; }
        public object[] Args { get; private set; }
        public string ProgressText { get; private set; }
        public bool IsCancelable { get; private set; }
        public byte FunctionId { get; private set; }
        public string Name { get; private set; }
    }

    public class ActionsHAL
    {
        protected LogManager LogManager { get; private set; }
        protected ExceptionManager ExceptionManager { get; private set; }
        protected XmlDataManager XmlDataManager { get; private set; }

        public void Initialize(LogManager logManager, ExceptionManager exceptionManager, XmlDataManager xmlDataManager)
        {
            LogManager = logManager;
            ExceptionManager = exceptionManager;
            XmlDataManager = xmlDataManager;
        }
    }

    /// <summary>Controller view actions.</summary>
    public class ControllerViewActions : ActionsHAL
    {
        private const byte SisCapability = 0x01;

        public void ResetControllerAction(IController controller)
        {
            controller.SetDefault();
            LogManager.LogMessage("Controller reset to default.");
        }

        /// <summary>Presents the controller's own node information before it learns.</summary>
        public void InitLearnModeAction(IController controller)
        {
            ((InstallerController)controller).SetNodeInformation();
        }

        public LearnMode SetLearnModeAction(IController controller)
        {
            LearnMode status = controller.SetLearnMode(true);
            LogManager.LogMessage(string.Format("Learn mode: {0}.", status));
            return status;
        }

        public void ShiftControllerAction(IController controller)
        {
            LogManager.LogMessage(string.Format("Shift controller: {0}.", controller.ControllerChange()));
        }

        public void CreateNewPrimaryAction(IController controller)
        {
            LogManager.LogMessage(string.Format("Create new primary: {0}.", controller.CreateNewPrimaryController()));
        }

        public void RequestNetworkUpdateAction(IController controller)
        {
            LogManager.LogMessage(string.Format("Request network update: {0}.", controller.RequestNetworkUpdate()));
        }

        public void LoadCClassesFromDeviceMemory(IController controller)
        {
            controller.CommandClassesStore.Load(controller);
            LogManager.LogMessage("Command classes loaded from device memory.");
        }

        public void SaveCClassesToDeviceMemory(IController controller)
        {
            controller.CommandClassesStore.Save(controller);
            LogManager.LogMessage("Command classes saved to device memory.");
        }

        /// <summary>Makes the controller itself SUC (function 0) or SIS (function 1), or neither.</summary>
        public void AssignNetworkRoleOptionAction(IController controller, bool state, byte functionId)
        {
            bool isDone = controller.SetSucNodeId(controller.Id, state, functionId);
            LogManager.LogMessage(string.Format("Assign role {0} {1}: {2}.", functionId, state, isDone ? "done" : "failed"));
        }

        public void EnableSucSisAction(IController controller, ControllerRoles role)
        {
            bool isDone = controller.EnableSuc(role != ControllerRoles.IsNotSuc, role == ControllerRoles.IsRealPrimary ? SisCapability : (byte)0);
            LogManager.LogMessage(string.Format("Enable {0}: {1}.", role, isDone ? "done" : "failed"));
        }
    }

    /// <summary>Node view actions.</summary>
    public class NodesViewActions : ActionsHAL
    {
        private const byte BasicOn = 0xFF;
        private const byte BasicOff = 0x00;
        private const TransmitOptions DefaultTransmitOptions = TransmitOptions.TransmitOptionAcknowledge | TransmitOptions.TransmitOptionAutoRoute;

        public AddQueueCommandCallback AddQueueCommandCallback { get; set; }
        public ExecuteQueueCommandCallback ExecuteQueueCommandCallback { get; set; }

        /// <summary>Raised with the changed IDeviceInfo as sender.</summary>
        public event EventHandler ItemChanged;
        public event EventHandler<NodeEventArgs> NodeAdded;

        public IDeviceInfo AddNodeAction(IController controller)
        {
            IDeviceInfo device = controller.AddNode();
            if (device != null && NodeAdded != null)
                NodeAdded(this, new NodeEventArgs(device));
            return device;
        }

        public byte RemoveNodeAction(IController controller)
        {
            byte nodeId = controller.RemoveNode();
            LogManager.LogMessage(nodeId > 0 ? string.Format("Node {0} removed from the network...", nodeId) : "Remove Node from the network failed...");
            return nodeId;
        }

        /// <summary>Asks the node for its node information and keeps it in the device.</summary>
        public IDeviceInfo NodeInfoAction(IController controller, byte nodeId, IDeviceInfo device)
        {
            IDeviceInfo info = controller.RequestNodeInfo(nodeId);
            if (info == null)
            {
                LogManager.LogOperationFailure(string.Format("No node information from Node {0}.", nodeId));
                return device;
            }
            device.Basic = info.Basic;
            device.Generic = info.Generic;
            device.Specific = info.Specific;
            device.SupportedCommandClasses = info.SupportedCommandClasses;
            if (info.SupportedCommandClasses != null)
            {
                foreach (byte cmdClass in info.SupportedCommandClasses)
                    controller.CommandClassesStore.Store(nodeId, cmdClass);
            }
            LogManager.LogMessage(string.Format("Node information received from Node {0}.", nodeId));
            if (ItemChanged != null)
                ItemChanged(device, EventArgs.Empty);
            return device;
        }

        public void SendBasicSetOnOffAction(IController controller, IList<IDeviceInfo> devices, bool isOn)
        {
            Send(controller, devices, ZW_class.ZW_BasicSetFrame(isOn ? BasicOn : BasicOff), "Basic Set");
        }

        public void SendSwitchOnOffAction(IController controller, IList<IDeviceInfo> devices, bool isOn)
        {
            Send(controller, devices, isOn ? ZW_class.ZW_AllSwitchOnFrame() : ZW_class.ZW_AllSwitchOffFrame(), "Switch All");
        }

        /// <summary>Sets the nodes to the toggle's state, then asks them for their value.</summary>
        public void BasicGetAction(IController controller, IList<IDeviceInfo> devices, bool isChecked)
        {
            SendBasicSetOnOffAction(controller, devices, isChecked);
            Send(controller, devices, ZW_class.ZW_BasicGetFrame(), "Basic Get");
        }

        /// <summary>Sends a frame to every device but the controller itself.</summary>
        private void Send(IController controller, IList<IDeviceInfo> devices, byte[] frame, string name)
        {
            List<IDeviceInfo> targets = new List<IDeviceInfo>(devices);
            foreach (IDeviceInfo device in targets)
            {
                if (device.Id == controller.Id)
                    continue;
                TransmitStatuses status = controller.SendData(device.Id, frame, DefaultTransmitOptions);
                LogManager.LogMessage(string.Format("{0} to Node {1}: {2}.", name, device.Id, status));
            }
        }
    }
}
