// Stand-in for the Pridevex.ZWave.Devices library (not in the repo) that the InstallerTool (014) was
// linked against: the node and controller interfaces, the node record and the command class store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;

namespace Pridevex.ZWave.Devices
{
    /// <summary>A node of the network as the controller knows it; a change of its classes tells its list.</summary>
    public interface IDeviceInfo : INotifyPropertyChanged
    {
        byte Id { get; }
        byte Capability { get; set; }
        byte Security { get; set; }
        byte Reserved { get; set; }
        byte Basic { get; set; }
        byte Generic { get; set; }
        byte Specific { get; set; }
        byte[] SupportedCommandClasses { get; set; }
        /// <summary>Text of the node's generic device type.</summary>
        string Type { get; set; }
        bool IsListening { get; }
        bool IsVirtual { get; }
        /// <summary>Commands go out at once even when the node does not listen.</summary>
        bool IsCommandQueueOverrided { get; set; }
    }

    public class VersionInfo
    {
        public VersionInfo(Libraries library, string version)
        {
            Library = library;
            Version = version;
        }

        public Libraries Library { get; private set; }

        public string Version { get; private set; }
    }

    /// <summary>The Z-Wave controller on a serial port.</summary>
    public interface IController
    {
        byte Id { get; }
        uint HomeId { get; }
        ControllerRoles NetworkRole { get; }
        string SerialPort { get; }
        VersionInfo Version { get; }
        byte ChipType { get; }
        byte ChipRevision { get; }
        byte SucNodeId { get; }
        ConnectionStatuses ConnectionStatus { get; }
        CommandClassesStore CommandClassesStore { get; }
        /// <summary>Nodes of the network, as GetNodes last read them.</summary>
        IList<IDeviceInfo> IncludedNodes { get; }

        /// <summary>Opens the port and reads the controller's version and ids.</summary>
        ConnectionStatuses Open(string serialPort);
        void Close();
        void GetControllerCapabilities();
        void GetNodes();
        IDeviceInfo GetProtocolInfo(byte nodeId, bool checkIfVirtual);
        /// <summary>Neighbours of a node, a bit per node id.</summary>
        byte[] GetRoutingInfo(byte nodeId, byte removeBad, byte removeNonRepeaters);
        RequestNeighborUpdateStatuses RequestNodeNeighborUpdate(byte nodeId);
        TransmitStatuses SendData(byte nodeId, byte[] data, TransmitOptions txOptions);
        /// <summary>Asks a node for its node information and waits for it; null when none came.</summary>
        IDeviceInfo RequestNodeInfo(byte nodeId);
        /// <summary>Adds the node that is put in learn mode; null when none was added.</summary>
        IDeviceInfo AddNode();
        /// <summary>Removes the node that is put in learn mode; its id, or 0.</summary>
        byte RemoveNode();
        /// <summary>Enabled, it waits until the controller has joined or left a network.</summary>
        LearnMode SetLearnMode(bool enable);
        NodeStatuses ControllerChange();
        NodeStatuses CreateNewPrimaryController();
        TransmitStatuses RequestNetworkUpdate();
        void SetDefault();
        bool EnableSuc(bool enable, byte capabilities);
        bool SetSucNodeId(byte nodeId, bool sucState, byte capabilities);
        byte[] MemoryGetBuffer(uint offset, byte length);
        void MemoryPutBuffer(uint offset, byte[] buffer);
    }

    /// <summary>The controller of the installer tool, with the events it reports.</summary>
    public interface IInstallerController : IController
    {
        event DeviceAppCommandHandlerEventHandler ApplicationCommandHandlerEvent;
        event ControllerUpdatedEventHandler ControllerUpdated;
        event LearnModeStatusChangedEventHandler LearnModeStatusChanged;
        event NodeStatusChangedEventHandler NodeStatusChanged;
    }

    public class DeviceInfo : IDeviceInfo
    {
        private const byte ListeningCapability = 0x80;
        private byte[] mSupportedCommandClasses;

        public DeviceInfo(byte id)
        {
            Id = id;
        }

        public byte Id { get; private set; }
        public byte Capability { get; set; }
        public byte Security { get; set; }
        public byte Reserved { get; set; }
        public byte Basic { get; set; }
        public byte Generic { get; set; }
        public byte Specific { get; set; }

        public byte[] SupportedCommandClasses
        {
            get { return mSupportedCommandClasses; }
            set
            {
                mSupportedCommandClasses = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SupportedCommandClasses"));
            }
        }

        public string Type { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsCommandQueueOverrided { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsListening
        {
            get { return (Capability & ListeningCapability) != 0; }
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Id, Type);
        }
    }

    /// <summary>
    /// Command classes of the nodes, kept by the tool and saved to the controller's memory:
    /// a two byte length, then per node its id, the number of classes and the classes. The
    /// external storage events keep a copy beside the memory.
    /// </summary>
    public class CommandClassesStore
    {
        private const byte ChunkSize = 64;
        private readonly SortedDictionary<byte, List<byte>> mClasses = new SortedDictionary<byte, List<byte>>();

        public event GetExternalStorageBufferEventHandler GetExternalStorageBuffer;
        public event PutExternalStorageBufferEventHandler PutExternalStorageBuffer;

        public void Store(byte nodeId, byte cmdClass)
        {
            lock (mClasses)
            {
                if (!mClasses.ContainsKey(nodeId))
                    mClasses.Add(nodeId, new List<byte>());
                if (!mClasses[nodeId].Contains(cmdClass))
                    mClasses[nodeId].Add(cmdClass);
            }
        }

        /// <summary>The classes stored for a node, or null when none are.</summary>
        public byte[] CmdClasses(byte nodeId)
        {
            lock (mClasses)
            {
                return mClasses.ContainsKey(nodeId) ? mClasses[nodeId].ToArray() : null;
            }
        }

        public byte[] ToBuffer()
        {
            List<byte> buffer = new List<byte>(new byte[2]);
            lock (mClasses)
            {
                foreach (KeyValuePair<byte, List<byte>> node in mClasses)
                {
                    buffer.Add(node.Key);
                    buffer.Add((byte)node.Value.Count);
                    buffer.AddRange(node.Value);
                }
            }
            int length = buffer.Count - 2;
            buffer[0] = (byte)(length >> 8);
            buffer[1] = (byte)length;
            return buffer.ToArray();
        }

        /// <summary>Takes the classes of a buffer made by ToBuffer, replacing the stored ones.</summary>
        public void FromBuffer(byte[] buffer)
        {
            lock (mClasses)
            {
                mClasses.Clear();
                int end = 2 + ((buffer[0] << 8) | buffer[1]);
                for (int i = 2; i + 1 < end && i + 1 < buffer.Length; i += 2 + buffer[i + 1])
                {
                    for (int j = 0; j < buffer[i + 1] && i + 2 + j < buffer.Length; j++)
                        Store(buffer[i], buffer[i + 2 + j]);
                }
            }
        }

        public void Save(IController controller)
        {
            byte[] buffer = ToBuffer();
            for (int offset = 0; offset < buffer.Length; offset += ChunkSize)
            {
                byte[] chunk = new byte[Math.Min(ChunkSize, buffer.Length - offset)];
                Array.Copy(buffer, offset, chunk, 0, chunk.Length);
                controller.MemoryPutBuffer((uint)offset, chunk);
            }
            if (PutExternalStorageBuffer != null)
                PutExternalStorageBuffer(0, buffer, (uint)buffer.Length);
        }

        /// <summary>
        /// Reads the classes from the controller's memory; an empty memory falls back to the
        /// external storage.
        /// </summary>
        public void Load(IController controller)
        {
            byte[] buffer = Read(delegate(uint offset, byte length) { return controller.MemoryGetBuffer(offset, length); });
            if (buffer == null && GetExternalStorageBuffer != null)
                buffer = Read(delegate(uint offset, byte length) { return GetExternalStorageBuffer(offset, length); });
            if (buffer != null)
                FromBuffer(buffer);
        }

        private static byte[] Read(GetExternalStorageBufferEventHandler read)
        {
            byte[] header = read(0, 2);
            int length = header == null || header.Length < 2 ? 0 : (header[0] << 8) | header[1];
            if (length == 0 || length == 0xFFFF)
                return null;
            List<byte> buffer = new List<byte>(header);
            while (buffer.Count < length + 2)
            {
                byte[] chunk = read((uint)buffer.Count, (byte)Math.Min(ChunkSize, length + 2 - buffer.Count));
                if (chunk == null || chunk.Length == 0)
                    return null;
                buffer.AddRange(chunk);
            }
            return buffer.ToArray();
        }
    }
}
