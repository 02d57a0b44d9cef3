using System;

namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Event data that carries one received packet.
    /// </summary>
    public class PacketEventArgs : EventArgs
    {
        private DataPacket packet;

        public PacketEventArgs(DataPacket packet)
        {
            this.packet = packet;
        }

        public DataPacket GetPacket
        {
            get { return packet; }
        }
    }

    /// <summary>
    /// A command from another node: [rxStatus, source, length, command class, command, ...].
    /// </summary>
    public class ApplicationCommandEventArgs : PacketEventArgs
    {
        public ApplicationCommandEventArgs(DataPacket packet) : base(packet)
        {
        }
    }

    /// <summary>
    /// A command to one of the virtual slaves of a bridge controller.
    /// </summary>
    public class ApplicationSlaveCommandEventArgs : PacketEventArgs
    {
        public ApplicationSlaveCommandEventArgs(DataPacket packet) : base(packet)
        {
        }
    }

    /// <summary>
    /// A packet the application layer has no handling for.
    /// </summary>
    public class UnknownCommandEventArgs : PacketEventArgs
    {
        public UnknownCommandEventArgs(DataPacket packet) : base(packet)
        {
        }
    }

    public class AddNodeEventArgs : EventArgs
    {
        private Node node;
        private DataFrame.CommandType command;
        private NodeStatus nodeStatus;

        public AddNodeEventArgs(Node node, DataFrame.CommandType command, NodeStatus nodeStatus)
        {
            this.node = node;
            this.command = command;
            this.nodeStatus = nodeStatus;
        }

        public Node Node
        {
            get { return node; }
        }

        public DataFrame.CommandType Command
        {
            get { return command; }
        }

        public NodeStatus NodeStatus
        {
            get { return nodeStatus; }
        }
    }

    public class RemoveNodeEventArgs : EventArgs
    {
        private Node node;
        private DataFrame.CommandType command;

        public RemoveNodeEventArgs(Node node, DataFrame.CommandType command)
        {
            this.node = node;
            this.command = command;
        }

        public Node Node
        {
            get { return node; }
        }

        public DataFrame.CommandType Command
        {
            get { return command; }
        }
    }

    /// <summary>
    /// The node whose info was requested, or null when the request failed.
    /// </summary>
    public class RequestNodeInfoEventArgs : EventArgs
    {
        private Node node;

        public RequestNodeInfoEventArgs(Node node)
        {
            this.node = node;
        }

        public Node Node
        {
            get { return node; }
        }
    }

    public class UpdateEventArgs : EventArgs
    {
        private byte status;
        private byte id;

        public UpdateEventArgs(byte status, byte id)
        {
            this.status = status;
            this.id = id;
        }

        public byte Status
        {
            get { return status; }
        }

        public byte Id
        {
            get { return id; }
        }
    }

    /// <summary>
    /// Progress of a failed-node replacement: a node id (IsResult false) or a result byte
    /// (IsResult true).
    /// </summary>
    public class NodeFailedEventArgs : EventArgs
    {
        private byte value;
        private bool isResult;

        public NodeFailedEventArgs(byte value, bool isResult)
        {
            this.value = value;
            this.isResult = isResult;
        }

        public byte Value
        {
            get { return value; }
        }

        public bool IsResult
        {
            get { return isResult; }
        }
    }

    /// <summary>
    /// The slave learn mode's state; the old and new node ids it is given are not kept.
    /// </summary>
    public class SlaveEventArgs : EventArgs
    {
        private byte state;

        public SlaveEventArgs(byte state, byte oldId, byte newId)
        {
            this.state = state;
        }

        public byte State
        {
            get { return state; }
        }
    }

    /// <summary>
    /// One report of the serial API test: [state, node id, tx status, count high, count low]; the
    /// count bytes are not kept.
    /// </summary>
    public class TestEventArgs : EventArgs
    {
        private byte state;
        private byte nodeId;
        private byte status;

        public TestEventArgs(byte state, byte nodeId, byte status, byte countHigh, byte countLow)
        {
            this.state = state;
            this.nodeId = nodeId;
            this.status = status;
        }

        public byte GetState
        {
            get { return state; }
        }

        public byte NodeId
        {
            get { return nodeId; }
        }

        public byte Status
        {
            get { return status; }
        }
    }
}
