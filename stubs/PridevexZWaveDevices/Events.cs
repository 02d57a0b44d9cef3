// Stand-in for the Pridevex.ZWave.Events library (not in the repo) that the InstallerTool (014) was
// linked against: the events of the controller and of the node actions.
using System;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;

namespace Pridevex.ZWave.Events
{
    public delegate void DeviceAppCommandHandlerEventHandler(DeviceAppCommandHandlerEventArgs args);
    public delegate void ControllerUpdatedEventHandler(ControllerUpdatedEventArgs args);
    public delegate void LearnModeStatusChangedEventHandler(LearnModeStatusChangedEventArgs args);
    public delegate void NodeStatusChangedEventHandler(NodeStatusChangedEventArgs args);
    public delegate byte[] GetExternalStorageBufferEventHandler(uint offset, byte length);
    public delegate void PutExternalStorageBufferEventHandler(uint offset, byte[] buffer, uint length);

    /// <summary>An application command a node sent to the controller.</summary>
    public class DeviceAppCommandHandlerEventArgs : EventArgs
    {
        public DeviceAppCommandHandlerEventArgs(byte sourceNodeId, byte[] command)
        {
            SourceNodeId = sourceNodeId;
            Command = command;
        }

        public byte SourceNodeId { get; private set; }

        /// <summary>Command class, command and parameters.</summary>
        public byte[] Command { get; private set; }
    }

    public class ControllerUpdatedEventArgs : EventArgs
    {
        public ControllerUpdatedEventArgs(IDeviceInfo changedNode, ApplicationControllerUpdateStatuses changedStatus)
        {
            ChangedNode = changedNode;
            ChangedStatus = changedStatus;
        }

        public IDeviceInfo ChangedNode { get; private set; }

        public ApplicationControllerUpdateStatuses ChangedStatus { get; private set; }
    }

    public class LearnModeStatusChangedEventArgs : EventArgs
    {
        public LearnModeStatusChangedEventArgs(LearnMode status)
        {
            Status = status;
        }

        public LearnMode Status { get; private set; }
    }

    public class NodeStatusChangedEventArgs : EventArgs
    {
        public NodeStatusChangedEventArgs(byte sourceNodeId, NodeStatuses status)
        {
            SourceNodeId = sourceNodeId;
            Status = status;
        }

        public byte SourceNodeId { get; private set; }

        public NodeStatuses Status { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(IDeviceInfo device)
        {
            Device = device;
        }

        public IDeviceInfo Device { get; private set; }
    }
}
