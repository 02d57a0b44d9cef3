// Stand-in for the controller class of the Pridevex.ZWave.Devices library (not in the repo): it does
// its work by handing on to the project's own serial API stack (012 ApplicationLayer over the 015
// ZWaveRS232 transport), and turns the stack's callbacks into the controller's events.
using System;
using System.Collections.Generic;
using System.Threading;
using Pridevex.ZWave.Communication;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;
using LearnMode = Pridevex.ZWave.Enums.LearnMode;

namespace Pridevex.ZWave.Devices
{
    public class InstallerController : IInstallerController
    {
        private const string TransportLibrary = "ZWaveRS232";
        private const byte SucIdUpdate = 0x10;
        private const byte GetRoutingInfoCommand = 0x80;
        private static readonly TimeSpan OperationTimeout = TimeSpan.FromSeconds(60);
        private static readonly TimeSpan NodeInfoTimeout = TimeSpan.FromSeconds(5);

        private readonly ZWaveManager mManager;
        private readonly CommandClassesStore mCommandClassesStore = new CommandClassesStore();
        private readonly object mOperationLock = new object();
        private readonly ManualResetEvent mOperationDone = new ManualResetEvent(false);
        private ApplicationLayer mLayer;
        private DataFrame.CommandType mOperationCommand;
        private NodeStatus mOperationStatus;
        private Node mOperationNode;
        private LearnMode mLearnStatus;
        private string mSerialPort;
        private ConnectionStatuses mConnectionStatus = ConnectionStatuses.Closed;
        private VersionInfo mVersion = new VersionInfo(Libraries.NoLib, string.Empty);
        private List<IDeviceInfo> mIncludedNodes = new List<IDeviceInfo>();
        private readonly Dictionary<byte, DeviceInfo> mDevices = new Dictionary<byte, DeviceInfo>();

        public event DeviceAppCommandHandlerEventHandler ApplicationCommandHandlerEvent;
        public event ControllerUpdatedEventHandler ControllerUpdated;
        public event LearnModeStatusChangedEventHandler LearnModeStatusChanged;
        public event NodeStatusChangedEventHandler NodeStatusChanged;

        public InstallerController(ZWaveManager manager)
        {
            mManager = manager;
        }

        public byte Id { get; private set; }
        public uint HomeId { get; private set; }
        public ControllerRoles NetworkRole { get; private set; }
        public byte ChipType { get; private set; }
        public byte ChipRevision { get; private set; }
        public byte SucNodeId { get; private set; }

        public string SerialPort
        {
            get { return mSerialPort; }
        }

        public VersionInfo Version
        {
            get { return mVersion; }
        }

        public ConnectionStatuses ConnectionStatus
        {
            get { return mConnectionStatus; }
        }

        public CommandClassesStore CommandClassesStore
        {
            get { return mCommandClassesStore; }
        }

        public IList<IDeviceInfo> IncludedNodes
        {
            get { return mIncludedNodes; }
        }

        internal ApplicationLayer ApplicationLayer
        {
            get { return mLayer; }
        }

        public ConnectionStatuses Open(string serialPort)
        {
            Close();
            mSerialPort = serialPort;
            ApplicationLayer layer = new ApplicationLayer();
            try
            {
                layer.Open(TransportLibrary, string.Format("port={0};baudrate=115200", serialPort));
                mLayer = layer;
                mLayer.ApplicationCommandEvent += OnApplicationCommand;
                mLayer.AddNodeEvent += OnAddNode;
                mLayer.RemoveNodeEvent += OnRemoveNode;
                mLayer.UpdateEvent += OnUpdate;
                mLayer.RequestNodeInfoEvent += OnRequestNodeInfo;
                layer.ZWaveVersion();
                if (layer.LibraryVersion == null)
                {
                    throw new ApplicationLayerException("CMD_ZWaveGET_VERSION");
                }
                mVersion = new VersionInfo((Libraries)(int)layer.LibraryType, layer.LibraryVersion);
                mConnectionStatus = ConnectionStatuses.Connected;
                mManager.SetActiveController(this);
                GetNodes();
            }
            catch (Exception)
            {
                Close();
                mConnectionStatus = ConnectionStatuses.Error;
            }
            return mConnectionStatus;
        }

        public void Close()
        {
            if (mLayer != null)
            {
                mLayer.ApplicationCommandEvent -= OnApplicationCommand;
                mLayer.AddNodeEvent -= OnAddNode;
                mLayer.RemoveNodeEvent -= OnRemoveNode;
                mLayer.UpdateEvent -= OnUpdate;
                mLayer.RequestNodeInfoEvent -= OnRequestNodeInfo;
                mLayer.Close();
                mLayer = null;
                mConnectionStatus = ConnectionStatuses.Closed;
            }
        }

        public void GetControllerCapabilities()
        {
            bool isSecondary;
            mLayer.ZWaveGetControllerCapabilities(out isSecondary);
            ControllerRoles role = isSecondary ? ControllerRoles.IsSecondary : ControllerRoles.IsPrimary;
            if (mLayer.ControllerIsRealPrimary)
                role |= ControllerRoles.IsRealPrimary;
            if (mLayer.ControllerOnOtherNetwork || mIncludedNodes.Count > 1)
                role |= ControllerRoles.OnNetwork;
            if (mLayer.NodeIdServerPresent)
                role |= ControllerRoles.NodeIdServerPresent;
            if (mLayer.ControllerIsSuc)
                role |= ControllerRoles.IsSuc;
            NetworkRole = role;
            SucNodeId = mLayer.ZWaveGetSucNodeId();
        }

        public void GetNodes()
        {
            Node[] nodes = mLayer.EnumerateNodes();
            int homeId;
            byte id;
            mLayer.ZWaveMemoryGetId(out homeId, out id);
            HomeId = (uint)homeId;
            Id = id;
            ChipType = (byte)mLayer.ChipType();
            ChipRevision = mLayer.ChipRev();
            List<IDeviceInfo> included = new List<IDeviceInfo>();
            foreach (Node node in nodes)
            {
                included.Add(ToDevice(node));
            }
            mIncludedNodes = included;
        }

        public IDeviceInfo GetProtocolInfo(byte nodeId, bool checkIfVirtual)
        {
            return ToDevice(mLayer.ZWaveGetNodeProtocolInfo(nodeId, checkIfVirtual));
        }

        /// <summary>The serial API's routing info request, which the application layer lacks.</summary>
        public byte[] GetRoutingInfo(byte nodeId, byte removeBad, byte removeNonRepeaters)
        {
            DataPacket request = new DataPacket();
            request.AddPayload(new byte[] { nodeId, removeBad, removeNonRepeaters, 0 });
            DataPacket response;
            TXStatus status = mLayer.GetSessionLayer.RequestWithResponse((DataFrame.CommandType)GetRoutingInfoCommand, request, out response, false);
            if (status != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_GET_ROUTING_INFO");
            return response.GetPayload();
        }

        public RequestNeighborUpdateStatuses RequestNodeNeighborUpdate(byte nodeId)
        {
            return (RequestNeighborUpdateStatuses)(int)mLayer.ZWaveRequestNodeNeighborUpdate(nodeId);
        }

        public TransmitStatuses SendData(byte nodeId, byte[] data, TransmitOptions txOptions)
        {
            return (TransmitStatuses)(int)mLayer.ZWaveSendData(nodeId, data, (TXOption)(int)txOptions,
                (int)mManager.SessionLayer.RequestTimeout.TotalMilliseconds);
        }

        public IDeviceInfo RequestNodeInfo(byte nodeId)
        {
            lock (mOperationLock)
            {
                StartOperation(DataFrame.CommandType.CmdZWaveRequestNodeInfo);
                if (mLayer.ZWaveRequestNodeInfo(nodeId) != TXStatus.CompleteOk)
                    return null;
                if (mOperationDone.WaitOne(NodeInfoTimeout))
                    return mOperationNode == null ? null : ToDevice(mOperationNode);
                return null;
            }
        }

        public IDeviceInfo AddNode()
        {
            Node node = RunNetworkOperation(DataFrame.CommandType.CmdZWaveAddNodeToNetwork,
                delegate { mLayer.ZWaveAddNodeToNetwork(Mode.NodeAny); },
                delegate { mLayer.ZWaveAddNodeToNetwork(Mode.NodeStop); });
            if (node == null)
                return null;
            IDeviceInfo device = ToDevice(node);
            IncludedNodesChanged();
            return device;
        }

        public byte RemoveNode()
        {
            Node node = RunNetworkOperation(DataFrame.CommandType.CmdZWaveRemoveNodeFromNetwork,
                delegate { mLayer.ZWaveRemoveNodeFromNetwork(Mode.NodeAny); },
                delegate { mLayer.ZWaveRemoveNodeFromNetwork(Mode.NodeStop); });
            if (node == null)
                return 0;
            IncludedNodesChanged();
            return node.Id;
        }

        public NodeStatuses ControllerChange()
        {
            Node node = RunNetworkOperation(DataFrame.CommandType.CmdZWaveControllerChange,
                delegate { mLayer.ZWaveControllerChange(ControllerChangeMode.Start); },
                delegate { mLayer.ZWaveControllerChange(ControllerChangeMode.Stop); });
            return node == null ? NodeStatuses.Failed : NodeStatuses.Done;
        }

        public NodeStatuses CreateNewPrimaryController()
        {
            Node node = RunNetworkOperation(DataFrame.CommandType.CmdZWaveCreateNewPrimary,
                delegate { mLayer.ZWaveCreateNewPrimaryCtrl(CreateNewPrimaryControllerMode.Start); },
                delegate { mLayer.ZWaveCreateNewPrimaryCtrl(CreateNewPrimaryControllerMode.Stop); });
            return node == null ? NodeStatuses.Failed : NodeStatuses.Done;
        }

        public LearnMode SetLearnMode(bool enable)
        {
            if (!enable)
            {
                mLayer.ZWaveSetLearnMode(false);
                return LearnMode.Unknown;
            }
            lock (mOperationLock)
            {
                StartOperation(DataFrame.CommandType.CmdZWaveSetLearnMode);
                mLearnStatus = LearnMode.Timeout;
                mLayer.ZWaveSetLearnMode(true);
                RaiseLearnModeStatusChanged(LearnMode.Started);
                mOperationDone.WaitOne(OperationTimeout);
                mLayer.ZWaveSetLearnMode(false);
                return mLearnStatus;
            }
        }

        /// <summary>Sends the controller's own node information, as its protocol info tells it.</summary>
        public void SetNodeInformation()
        {
            Node self = mLayer.ZWaveGetNodeProtocolInfo(Id);
            mLayer.ZWaveSetNodeInformation((byte)(self.IsNodeListening() ? 1 : 0), self.Generic, self.Specific,
                mCommandClassesStore.CmdClasses(Id) ?? new byte[0]);
        }

        public TransmitStatuses RequestNetworkUpdate()
        {
            return (TransmitStatuses)(int)mLayer.ZWaveRequestNetworkUpdate();
        }

        public void SetDefault()
        {
            mLayer.ZWaveSetDefault();
            GetNodes();
        }

        public bool EnableSuc(bool enable, byte capabilities)
        {
            return mLayer.ZWaveEnableSuc(enable, capabilities);
        }

        public bool SetSucNodeId(byte nodeId, bool sucState, byte capabilities)
        {
            return mLayer.ZWaveSetSucNodeId(nodeId, sucState, TXOption.TransmitOptionAcknowledge | TXOption.TransmitOptionAutoRoute, capabilities);
        }

        public byte[] MemoryGetBuffer(uint offset, byte length)
        {
            return mLayer.ZWaveMemoryGetBuffer(offset, length);
        }

        public void MemoryPutBuffer(uint offset, byte[] buffer)
        {
            mLayer.ZWaveMemoryPutBuffer(offset, buffer, (uint)buffer.Length);
        }

        /// <summary>
        /// Starts an add, remove or controller operation, waits for the controller to tell it is
        /// done and stops it. The node it reported, or null when it failed or timed out.
        /// </summary>
        private Node RunNetworkOperation(DataFrame.CommandType command, ThreadStart start, ThreadStart stop)
        {
            lock (mOperationLock)
            {
                StartOperation(command);
                start();
                bool isDone = mOperationDone.WaitOne(OperationTimeout);
                try
                {
                    stop();
                }
                catch (ApplicationLayerException)
                {
                    // The stop is answered by some controllers only.
                }
                return isDone && mOperationStatus == NodeStatus.Done ? mOperationNode : null;
            }
        }

        private void StartOperation(DataFrame.CommandType command)
        {
            mOperationCommand = command;
            mOperationStatus = NodeStatus.Unknown;
            mOperationNode = null;
            mOperationDone.Reset();
        }

        private void CompleteOperation(DataFrame.CommandType command, NodeStatus status, Node node)
        {
            if (command == mOperationCommand)
            {
                mOperationStatus = status;
                mOperationNode = node;
                mOperationDone.Set();
            }
        }

        private void IncludedNodesChanged()
        {
            try
            {
                GetNodes();
            }
            catch (ApplicationLayerException)
            {
            }
        }

        /// <summary>
        /// The record of the node, the same one each time the node is read, so that what the tool
        /// keeps in it (its type text) stays.
        /// </summary>
        private IDeviceInfo ToDevice(Node node)
        {
            DeviceInfo device;
            lock (mDevices)
            {
                if (!mDevices.TryGetValue(node.Id, out device))
                {
                    device = new DeviceInfo(node.Id);
                    mDevices.Add(node.Id, device);
                }
            }
            device.Capability = node.Capability;
            device.Security = node.Security;
            device.Reserved = node.Reserved;
            device.Basic = node.Basic;
            device.Generic = node.Generic;
            device.Specific = node.Specific;
            device.IsVirtual = node.IsVirtual;
            device.SupportedCommandClasses = node.SupportedCmdClasses ?? device.SupportedCommandClasses ?? mCommandClassesStore.CmdClasses(node.Id);
            return device;
        }

        private void OnApplicationCommand(object sender, ApplicationCommandEventArgs e)
        {
            // [rxStatus, source, length, command class, command, parameters...]
            byte[] payload = e.GetPacket.GetPayload();
            // Controller replication frames (learn mode) are acknowledged so the sender goes on.
            if (payload.Length >= 4 && payload[3] == 0x21)
                mLayer.ZWaveReplicationReceiveComplete();
            if (payload.Length < 4 || ApplicationCommandHandlerEvent == null)
                return;
            byte[] command = new byte[Math.Min(payload[2], payload.Length - 3)];
            Array.Copy(payload, 3, command, 0, command.Length);
            ApplicationCommandHandlerEvent(new DeviceAppCommandHandlerEventArgs(payload[1], command));
        }

        private void OnAddNode(object sender, AddNodeEventArgs e)
        {
            if (e.Command == DataFrame.CommandType.CmdApplicationControllerUpdate)
            {
                RaiseControllerUpdated(ToDevice(e.Node), ApplicationControllerUpdateStatuses.NodeAdded);
                return;
            }
            if (e.NodeStatus == NodeStatus.Failed && e.Node != null && NodeStatusChanged != null)
            {
                NodeStatusChanged(new NodeStatusChangedEventArgs(e.Node.Id, NodeStatuses.Failed));
            }
            if (e.NodeStatus == NodeStatus.Done || e.NodeStatus == NodeStatus.Failed)
            {
                CompleteOperation(e.Command, e.NodeStatus, e.Node);
            }
        }

        private void OnRemoveNode(object sender, RemoveNodeEventArgs e)
        {
            if (e.Command == DataFrame.CommandType.CmdApplicationControllerUpdate)
            {
                if (e.Node != null)
                    RaiseControllerUpdated(ToDevice(e.Node), ApplicationControllerUpdateStatuses.NodeRemoved);
                return;
            }
            CompleteOperation(e.Command, e.Node != null ? NodeStatus.Done : NodeStatus.Failed, e.Node);
        }

        private void OnUpdate(object sender, UpdateEventArgs e)
        {
            if (mOperationCommand == DataFrame.CommandType.CmdZWaveSetLearnMode && e.Status == (byte)LearnMode.Done)
            {
                mLearnStatus = LearnMode.Done;
                CompleteOperation(DataFrame.CommandType.CmdZWaveSetLearnMode, NodeStatus.Done, null);
                RaiseLearnModeStatusChanged(LearnMode.Done);
            }
            else if (e.Status == SucIdUpdate)
            {
                RaiseControllerUpdated(new DeviceInfo(Id), ApplicationControllerUpdateStatuses.SucIdChanged);
            }
        }

        private void OnRequestNodeInfo(object sender, RequestNodeInfoEventArgs e)
        {
            CompleteOperation(DataFrame.CommandType.CmdZWaveRequestNodeInfo, e.Node != null ? NodeStatus.Done : NodeStatus.Failed, e.Node);
        }

        private void RaiseControllerUpdated(IDeviceInfo node, ApplicationControllerUpdateStatuses status)
        {
            if (ControllerUpdated != null)
                ControllerUpdated(new ControllerUpdatedEventArgs(node, status));
        }

        private void RaiseLearnModeStatusChanged(LearnMode status)
        {
            if (LearnModeStatusChanged != null)
                LearnModeStatusChanged(new LearnModeStatusChangedEventArgs(status));
        }
    }
}
