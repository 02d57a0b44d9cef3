// Stand-in for the Z-Wave controller hardware: the serial API side of a static controller
// (node 1, generic 0x02, specific 0x01) with a small node table. It ACKs every good frame before
// any reply, NAKs a bad checksum, ignores the host's ACK/NAK/CAN, and answers from its node table.
// Nodes added or removed change the table; "pressing the button" of a new node happens by itself
// shortly after add or remove mode starts. Sleeping nodes wake up once a minute; a listening node
// answers Basic Get and the power level test. In learn mode a primary controller (node 0x0A)
// includes this one and replicates its groups and scenes, made from the slaves of the table; this one
// is then a secondary controller of that network, with its home id and a node id it gives.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace ZWaveController
{
    internal class Controller
    {
        private const byte SOF = 0x01, ACK = 0x06, NAK = 0x15, CAN = 0x18;
        private const byte REQUEST = 0x00, RESPONSE = 0x01;
        private const byte CONTROLLER_ID = 1;
        private const byte PRIMARY_ID = 0x0A; // the controller that includes this one in learn mode
        private const int STEP_DELAY = 100; // ms between the callbacks of add, remove and test
        private const int WAKE_UP_INTERVAL = 60000; // ms between the wake-ups of a sleeping node

        private class NodeInfo
        {
            public byte Capability, Security, Reserved, Basic, Generic, Specific, Value;
            public byte[] CmdClasses;

            public NodeInfo(byte capability, byte basic, byte generic, byte specific, params byte[] cmdClasses)
            {
                Capability = capability;
                Basic = basic;
                Generic = generic;
                Specific = specific;
                CmdClasses = cmdClasses;
            }

            public byte[] ProtocolInfo()
            {
                return new byte[] { Capability, Security, Reserved, Basic, Generic, Specific };
            }

            public byte[] NodeInfoFrame(byte id)
            {
                List<byte> frame = new List<byte> { id, (byte)(3 + CmdClasses.Length), Basic, Generic, Specific };
                frame.AddRange(CmdClasses);
                return frame.ToArray();
            }
        }

        private readonly Action<byte[]> send;
        private readonly SortedDictionary<byte, NodeInfo> nodes = new SortedDictionary<byte, NodeInfo>();
        private static readonly byte[] OwnHomeId = { 0xC0, 0xFF, 0xEE, 0x01 }, PrimaryHomeId = { 0xC0, 0xFF, 0xEE, 0x0A };
        private byte[] homeId;
        private byte ownId; // CONTROLLER_ID, or the id the including controller gave in learn mode
        private readonly byte[] memory = new byte[0x10000];
        private volatile bool testRunning;
        private readonly Queue<byte[]> replication = new Queue<byte[]>();
        private bool learning;
        private byte suc;
        private bool primary; // a controller change hands the primary role to the added controller
        private readonly byte library; // serial API library type: 1 static controller, 5 installer

        // Frame parser state
        private int state;
        private byte length, type, command, checksum;
        private List<byte> payload = new List<byte>();

        public Controller(Action<byte[]> send, bool installer)
        {
            this.send = send;
            library = installer ? (byte)0x05 : (byte)0x01;
            SetDefault();
            nodes[2] = new NodeInfo(0x80, 0x04, 0x10, 0x01, 0x20, 0x25);   // listening binary switch
            nodes[3] = new NodeInfo(0x00, 0x04, 0x21, 0x01, 0x31, 0x84);   // sleeping multilevel sensor
            Later(WakeUps);
        }

        /// <summary>
        /// Every sleeping node sends a Wake Up Notification once a minute.
        /// </summary>
        private void WakeUps()
        {
            while (true)
            {
                Thread.Sleep(WAKE_UP_INTERVAL);
                List<byte> sleeping = new List<byte>();
                lock (nodes)
                {
                    foreach (KeyValuePair<byte, NodeInfo> entry in nodes)
                    {
                        if (entry.Key != ownId && (entry.Value.Capability & 0x80) == 0)
                        {
                            sleeping.Add(entry.Key);
                        }
                    }
                }
                foreach (byte id in sleeping)
                {
                    SendFrame(REQUEST, 0x04, 0x00, id, 2, 0x84, 0x07);
                }
            }
        }

        private void SetDefault()
        {
            lock (nodes)
            {
                nodes.Clear();
                ownId = CONTROLLER_ID;
                homeId = OwnHomeId;
                nodes[ownId] = new NodeInfo(0x80, 0x02, 0x02, 0x01);
                suc = 0;
                primary = true;
            }
        }

        /// <summary>
        /// Feeds one byte from the line: SOF, LEN, TYPE, CMD, payload, CHK.
        /// </summary>
        public void Receive(byte b)
        {
            switch (state)
            {
                case 0:
                    if (b == SOF)
                    {
                        state = 1;
                    }
                    // ACK, NAK, CAN and noise between frames are ignored.
                    break;
                case 1:
                    length = b;
                    state = (length < 3) ? 0 : 2;
                    break;
                case 2:
                    type = b;
                    state = 3;
                    break;
                case 3:
                    command = b;
                    payload.Clear();
                    state = (length == 3) ? 5 : 4;
                    break;
                case 4:
                    payload.Add(b);
                    if (payload.Count == length - 3)
                    {
                        state = 5;
                    }
                    break;
                case 5:
                    state = 0;
                    byte[] data = payload.ToArray();
                    if (b != Checksum(length, type, command, data))
                    {
                        Log("bad checksum, NAK");
                        send(new byte[] { NAK });
                        break;
                    }
                    send(new byte[] { ACK });
                    Log("<- " + Hex(command, data));
                    if (type == REQUEST)
                    {
                        Handle(command, data);
                    }
                    break;
            }
        }

        private static byte Checksum(byte length, byte type, byte command, byte[] data)
        {
            byte c = (byte)(0xFF ^ length ^ type ^ command);
            foreach (byte d in data)
            {
                c ^= d;
            }
            return c;
        }

        private void SendFrame(byte frameType, byte cmd, params byte[] data)
        {
            byte[] frame = new byte[data.Length + 5];
            frame[0] = SOF;
            frame[1] = (byte)(data.Length + 3);
            frame[2] = frameType;
            frame[3] = cmd;
            Array.Copy(data, 0, frame, 4, data.Length);
            frame[frame.Length - 1] = Checksum(frame[1], frameType, cmd, data);
            Log("-> " + Hex(cmd, data));
            send(frame);
        }

        private void Respond(byte cmd, params byte[] data)
        {
            SendFrame(RESPONSE, cmd, data);
        }

        /// <summary>
        /// A callback carries the request's callback id first; id 0 asks for none.
        /// </summary>
        private void Callback(byte cmd, byte funcId, params byte[] data)
        {
            if (funcId == 0)
            {
                return;
            }
            byte[] frame = new byte[data.Length + 1];
            frame[0] = funcId;
            Array.Copy(data, 0, frame, 1, data.Length);
            SendFrame(REQUEST, cmd, frame);
        }

        private static byte Last(byte[] p, int minLength)
        {
            return p.Length >= minLength ? p[p.Length - 1] : (byte)0;
        }

        private NodeInfo Find(byte id)
        {
            lock (nodes)
            {
                NodeInfo node;
                return nodes.TryGetValue(id, out node) ? node : null;
            }
        }

        private byte[] NodeMask(byte except)
        {
            byte[] mask = new byte[29];
            lock (nodes)
            {
                foreach (byte id in nodes.Keys)
                {
                    if (id != except)
                    {
                        mask[(id - 1) >> 3] |= (byte)(1 << ((id - 1) & 7));
                    }
                }
            }
            return mask;
        }

        private static void Later(ThreadStart steps)
        {
            Thread thread = new Thread(steps);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Handle(byte cmd, byte[] p)
        {
            switch (cmd)
            {
                case 0x15: // GetVersion: "Z-Wave x.yy\0" and the library type
                    {
                        List<byte> version = new List<byte>(Encoding.ASCII.GetBytes("Z-Wave 2.78\0"));
                        version.Add(library);
                        Respond(cmd, version.ToArray());
                    }
                    break;
                case 0x02: // GetInitData: version, capabilities, node mask, chip type and revision
                    {
                        List<byte> init = new List<byte> { 0x05, (byte)((primary ? 0x00 : 0x04) | (suc == ownId ? 0x08 : 0x00)), 29 };
                        init.AddRange(NodeMask(0));
                        init.Add(0x03);
                        init.Add(0x01);
                        Respond(cmd, init.ToArray());
                    }
                    break;
                case 0x20: // MemoryGetId: home id, own node id
                    Respond(cmd, homeId[0], homeId[1], homeId[2], homeId[3], ownId);
                    break;
                case 0x41: // GetNodeProtocolInfo: zeros for an absent node
                    {
                        NodeInfo node = p.Length > 0 ? Find(p[0]) : null;
                        Respond(cmd, node != null ? node.ProtocolInfo() : new byte[6]);
                    }
                    break;
                case 0x05: // GetControllerCapabilities: real primary or secondary, included elsewhere, own SUC
                    Respond(cmd, (byte)((primary ? 0x08 : 0x01) | (homeId != OwnHomeId ? 0x02 : 0x00) | (suc == ownId ? 0x10 : 0x00)));
                    break;
                case 0x56: // GetSucNodeId: 0 when there is none
                    Respond(cmd, suc);
                    break;
                case 0x52: // EnableSuc: enable, capabilities
                    Respond(cmd, 0x01);
                    break;
                case 0x54: // SetSucNodeId: node, state, options, capabilities, callback id
                    if (p.Length >= 4)
                    {
                        bool present = Find(p[0]) != null;
                        if (present)
                        {
                            suc = p[1] != 0 ? p[0] : (byte)0;
                        }
                        Respond(cmd, 0x01);
                        if (p[0] != ownId)
                        {
                            Callback(cmd, Last(p, 5), present ? (byte)0x05 : (byte)0x06);
                        }
                    }
                    break;
                case 0x53: // RequestNetworkUpdate: done through the SUC, disabled without one
                    Respond(cmd, 0x01);
                    Callback(cmd, Last(p, 1), suc != 0 ? (byte)0x00 : (byte)0x03);
                    break;
                case 0x4C: // CreateNewPrimary and ControllerChange: another controller is found
                case 0x4D: // and added, as by AddNodeToNetwork
                case 0x4A: // AddNodeToNetwork
                    AddNode(cmd, p.Length > 0 ? (byte)(p[0] & 0x0F) : (byte)0, Last(p, 2));
                    break;
                case 0x03: // ApplNodeInformation: listening, generic, specific, length, classes
                    if (p.Length >= 4)
                    {
                        NodeInfo self = Find(ownId);
                        self.Capability = (byte)(((p[0] & 0x01) != 0) ? 0x80 : 0x00);
                        self.Generic = p[1];
                        self.Specific = p[2];
                        self.CmdClasses = new byte[Math.Min(p[3], p.Length - 4)];
                        Array.Copy(p, 4, self.CmdClasses, 0, self.CmdClasses.Length);
                    }
                    break;
                case 0x42: // SetDefault: only the controller stays
                    SetDefault();
                    Callback(cmd, Last(p, 1));
                    break;
                case 0x4B: // RemoveNodeFromNetwork
                    RemoveNode(p.Length > 0 ? (byte)(p[0] & 0x0F) : (byte)0, Last(p, 2));
                    break;
                case 0x50: // SetLearnMode: mode
                    LearnMode(p.Length > 0 && p[0] != 0);
                    break;
                case 0x44: // ReplicationCommandComplete: the next replication frame, or done
                    NextReplication();
                    break;
                case 0x13: // SendData: node, length, data, options, callback id
                    if (p.Length >= 2 && p.Length >= p[1] + 3)
                    {
                        SendData(p[0], SubArray(p, 2, p[1]), p.Length >= p[1] + 4 ? p[p[1] + 3] : (byte)0);
                    }
                    break;
                case 0x48: // RequestNodeNeighborUpdate: started, then done or failed
                    {
                        byte funcId = Last(p, 2);
                        bool present = p.Length > 0 && Find(p[0]) != null;
                        Callback(cmd, funcId, 0x21);
                        Callback(cmd, funcId, present ? (byte)0x22 : (byte)0x23);
                    }
                    break;
                case 0x80: // GetRoutingInfo: every other node is a neighbour of a present node
                    Respond(cmd, p.Length > 0 && Find(p[0]) != null ? NodeMask(p[0]) : new byte[29]);
                    break;
                case 0x60: // RequestNodeInfo: accepted, then the node info as a controller update
                    {
                        NodeInfo node = p.Length > 0 ? Find(p[0]) : null;
                        Respond(cmd, node != null ? (byte)1 : (byte)0);
                        if (node != null)
                        {
                            List<byte> update = new List<byte> { 0x84 };
                            update.AddRange(node.NodeInfoFrame(p[0]));
                            // The node answers over the air a little later.
                            Later(delegate()
                            {
                                Thread.Sleep(STEP_DELAY);
                                SendFrame(REQUEST, 0x49, update.ToArray());
                            });
                        }
                    }
                    break;
                case 0x23: // MemoryGetBuffer: offset high, low, length
                    if (p.Length >= 3)
                    {
                        Respond(cmd, SubArray(memory, (p[0] << 8) | p[1], p[2]));
                    }
                    break;
                case 0x24: // MemoryPutBuffer: offset high, low, length high, low, data, callback id
                    if (p.Length >= 4)
                    {
                        int offset = (p[0] << 8) | p[1];
                        int count = Math.Min((p[2] << 8) | p[3], p.Length - 4);
                        count = Math.Min(count, memory.Length - offset);
                        Array.Copy(p, 4, memory, offset, count);
                        Respond(cmd, 0x01);
                        Callback(cmd, p.Length > count + 4 ? p[p.Length - 1] : (byte)0);
                    }
                    break;
                case 0x95: // SerialApiTest
                    SerialApiTest(p);
                    break;
                default:
                    // Not supported by this controller: ACKed, not answered.
                    break;
            }
        }

        private static byte[] SubArray(byte[] data, int offset, int count)
        {
            count = Math.Max(0, Math.Min(count, data.Length - offset));
            byte[] result = new byte[count];
            Array.Copy(data, offset, result, 0, count);
            return result;
        }

        /// <summary>
        /// AddNodeToNetwork adds a binary switch; CreateNewPrimary (0x4C) and ControllerChange
        /// (0x4D) add a static controller.
        /// </summary>
        private void AddNode(byte cmd, byte mode, byte funcId)
        {
            const byte LearnReady = 1, NodeFound = 2, AddingSlave = 3, AddingController = 4, ProtocolDone = 5, Done = 6;
            if (mode == 5 || mode == 6) // stop, also of learn mode
            {
                LearnMode(false);
                Callback(cmd, funcId, Done, 0, 0);
                return;
            }
            Callback(cmd, funcId, LearnReady, 0, 0);
            Later(delegate()
            {
                Thread.Sleep(STEP_DELAY);
                Callback(cmd, funcId, NodeFound, 0, 0);
                byte id = 2;
                NodeInfo node = (cmd == 0x4A) ? new NodeInfo(0x80, 0x04, 0x10, 0x01, 0x20, 0x25) : new NodeInfo(0x80, 0x02, 0x02, 0x01);
                lock (nodes)
                {
                    while (nodes.ContainsKey(id))
                    {
                        id++;
                    }
                    nodes[id] = node;
                }
                List<byte> adding = new List<byte> { (cmd == 0x4A) ? AddingSlave : AddingController };
                adding.AddRange(node.NodeInfoFrame(id));
                Callback(cmd, funcId, adding.ToArray());
                Thread.Sleep(STEP_DELAY);
                Callback(cmd, funcId, ProtocolDone, id, 0);
                primary &= cmd != 0x4D;
                Callback(cmd, funcId, Done, id, 0);
            });
        }

        private void RemoveNode(byte mode, byte funcId)
        {
            const byte LearnReady = 1, NodeFound = 2, RemovingSlave = 3, Done = 6, Failed = 7;
            if (mode == 5 || mode == 6) // stop
            {
                Callback(0x4B, funcId, Done, 0, 0);
                return;
            }
            Callback(0x4B, funcId, LearnReady, 0, 0);
            Later(delegate()
            {
                Thread.Sleep(STEP_DELAY);
                Callback(0x4B, funcId, NodeFound, 0, 0);
                // The node that "presses its button" is the last slave of the table.
                byte id = 0;
                NodeInfo node = null;
                lock (nodes)
                {
                    foreach (KeyValuePair<byte, NodeInfo> entry in nodes)
                    {
                        if (entry.Key != ownId)
                        {
                            id = entry.Key;
                            node = entry.Value;
                        }
                    }
                    if (node != null)
                    {
                        nodes.Remove(id);
                    }
                }
                if (node == null)
                {
                    Callback(0x4B, funcId, Failed, 0, 0);
                    return;
                }
                List<byte> removing = new List<byte> { RemovingSlave };
                removing.AddRange(node.NodeInfoFrame(id));
                Callback(0x4B, funcId, removing.ToArray());
                Thread.Sleep(STEP_DELAY);
                Callback(0x4B, funcId, Done, id, 0);
            });
        }

        /// <summary>
        /// Learn mode: the primary sends group 1 and scene 1 (every slave, at its value) with their
        /// names, one frame per ReplicationCommandComplete, then learn mode is done. SetLearnMode
        /// carries no callback id, so its callbacks carry 0: id, status, node, length.
        /// </summary>
        private void LearnMode(bool enable)
        {
            lock (replication)
            {
                replication.Clear();
                learning = enable;
                if (!enable)
                {
                    return;
                }
                byte seq = 0;
                List<byte> slaves = new List<byte>();
                lock (nodes)
                {
                    slaves.AddRange(nodes.Keys);
                }
                slaves.Remove(ownId);
                foreach (byte id in slaves)
                {
                    replication.Enqueue(new byte[] { 0x21, 0x31, seq++, 1, id });
                }
                replication.Enqueue(Join(new byte[] { 0x21, 0x32, seq++, 1 }, Encoding.ASCII.GetBytes("Group 1")));
                foreach (byte id in slaves)
                {
                    replication.Enqueue(new byte[] { 0x21, 0x33, seq++, 1, id, Find(id).Value });
                }
                replication.Enqueue(Join(new byte[] { 0x21, 0x34, seq++, 1 }, Encoding.ASCII.GetBytes("Scene 1")));
            }
            SendFrame(REQUEST, 0x50, 0x00, 0x01, 0x00, 0x00);
            Later(delegate()
            {
                Thread.Sleep(STEP_DELAY);
                NextReplication();
            });
        }

        private void NextReplication()
        {
            byte[] command = null;
            lock (replication)
            {
                if (!learning)
                {
                    return;
                }
                if (replication.Count > 0)
                {
                    command = replication.Dequeue();
                }
                learning = command != null;
            }
            if (command != null)
            {
                // ApplicationCommandHandler: rx status, source, length, command
                SendFrame(REQUEST, 0x04, Join(new byte[] { 0x00, PRIMARY_ID, (byte)command.Length }, command));
            }
            else
            {
                Included();
                SendFrame(REQUEST, 0x50, 0x00, 0x06, ownId, 0x00);
            }
        }

        /// <summary>
        /// The including controller's network holds it and the slaves of the table; it gives this
        /// controller its home id and its next free node id, and keeps the primary role.
        /// </summary>
        private void Included()
        {
            lock (nodes)
            {
                NodeInfo self = nodes[ownId];
                nodes.Remove(ownId);
                nodes[PRIMARY_ID] = new NodeInfo(0x80, 0x02, 0x02, 0x01);
                ownId = PRIMARY_ID;
                while (nodes.ContainsKey(ownId))
                {
                    ownId++;
                }
                nodes[ownId] = self;
                homeId = PrimaryHomeId;
                suc = 0;
                primary = false;
            }
        }

        private static byte[] Join(byte[] head, byte[] tail)
        {
            byte[] result = new byte[head.Length + tail.Length];
            head.CopyTo(result, 0);
            tail.CopyTo(result, head.Length);
            return result;
        }

        /// <summary>
        /// A frame reaches a present, listening node; a sleeping or absent node does not answer
        /// (no acknowledge). Basic Set stores the value, Basic Get is answered with a Basic Report.
        /// </summary>
        private void SendData(byte nodeId, byte[] data, byte funcId)
        {
            NodeInfo node = Find(nodeId);
            bool reached = node != null && nodeId != ownId && (node.Capability & 0x80) != 0;
            Respond(0x13, 0x01);
            Callback(0x13, funcId, reached ? (byte)0x00 : (byte)0x01);
            if (reached && data.Length >= 3 && data[0] == 0x20 && data[1] == 0x01)
            {
                node.Value = data[2];
            }
            if (reached && data.Length >= 2 && data[0] == 0x20 && data[1] == 0x02)
            {
                // ApplicationCommandHandler: rx status, source, length, Basic Report
                SendFrame(REQUEST, 0x04, 0x00, nodeId, 3, 0x20, 0x03, node.Value);
            }
            if (reached && data.Length >= 6 && data[0] == 0x73 && data[1] == 0x04)
            {
                // Powerlevel Test Node Set (test node, power level, frame count): the node sends
                // the test frames and reports test node, status (1 success) and frames acknowledged.
                NodeInfo test = Find(data[2]);
                bool ok = test != null && (test.Capability & 0x80) != 0;
                Later(delegate()
                {
                    Thread.Sleep(STEP_DELAY);
                    SendFrame(REQUEST, 0x04, 0x00, nodeId, 6, 0x73, 0x06, data[2], (byte)(ok ? 1 : 0),
                        ok ? data[4] : (byte)0, ok ? data[5] : (byte)0);
                });
            }
        }

        /// <summary>
        /// Command 0 stops a running test. Any other command sends test frames to the nodes of the
        /// mask, count rounds (0xFFFF: until stopped), reporting state 2 with node and tx status
        /// for each frame and state 1 at the end.
        /// Request: command, delay (2), payload length, count (2), options, mask length, mask.
        /// </summary>
        private void SerialApiTest(byte[] p)
        {
            byte funcId = Last(p, 2);
            Respond(0x95, 0x01);
            if (p.Length < 9 || p[0] == 0)
            {
                testRunning = false;
                return;
            }
            int delay = Math.Max(10, Math.Min(1000, (p[1] << 8) | p[2]));
            int count = (p[4] << 8) | p[5];
            byte[] mask = SubArray(p, 8, p[7]);
            testRunning = true;
            Later(delegate()
            {
                for (int round = 1; testRunning && (count == 0xFFFF || round <= count); round++)
                {
                    for (int i = 0; i < mask.Length * 8 && testRunning; i++)
                    {
                        if ((mask[i >> 3] & (1 << (i & 7))) == 0)
                        {
                            continue;
                        }
                        byte id = (byte)(i + 1);
                        NodeInfo node = Find(id);
                        byte status = (node != null && (node.Capability & 0x80) != 0) ? (byte)0x00 : (byte)0x01;
                        Thread.Sleep(delay);
                        Callback(0x95, funcId, 0x02, id, status, (byte)(round >> 8), (byte)round);
                    }
                }
                if (testRunning)
                {
                    testRunning = false;
                    Callback(0x95, funcId, 0x01, 0, 0, 0, 0);
                }
            });
        }

        private static string Hex(byte cmd, byte[] data)
        {
            StringBuilder text = new StringBuilder(cmd.ToString("X2"));
            text.Append(':');
            foreach (byte b in data)
            {
                text.Append(' ').Append(b.ToString("X2"));
            }
            return text.ToString();
        }

        private static void Log(string line)
        {
            Console.WriteLine(line);
        }
    }
}
