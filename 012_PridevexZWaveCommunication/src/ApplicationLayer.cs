/*
 * Implements the application layer of a Z-Wave serial controller stack: Open loads a transport
 * from an assembly and stacks a frame layer and a session layer on it, and each public command
 * method builds a DataPacket payload, sends it through the session layer and reads status bytes at
 * fixed offsets of the reply packets. Unsolicited packets come back through DataPacketReceived,
 * which queues them to the thread pool, where DataPacketRX_CF updates a node table keyed by node
 * id and raises events. EnumerateNodes rebuilds that table from the controller's init data.
 * ZWaveVersion and ZWaveGetControllerCapabilities fill the cached library type and capability byte
 * that the bridge-only methods and the capability properties read, so they need to run before
 * those members give meaningful answers.
 */
namespace Pridevex.ZWave.Communication
{
    using System;
    using System.Threading;
    using System.Collections.Generic;
    using System.Collections;
	using System.Reflection;
	using System.Text;

    /// <summary>
    /// The session layer reports received packets back to this object through
    /// ISessionLayerAsyncCallback, because Open registers it as the callback handler; everything
    /// else is driven by calls from the application.
    /// </summary>
    public class ApplicationLayer : IApplicationLayer, ISessionLayerAsyncCallback, IDisposable
    {
		/// <summary>
		/// Both values are in milliseconds. DEFAULT_TIMEOUT is passed by ZWaveSendSucId and the
		/// short ZWaveSendSlaveNodeInformation overload, and TIMEOUT by the send-data overloads,
		/// ZWaveRequestNetworkUpdate, ZWaveRemoveFailedNodeId and as the due time of the node info
		/// timer.
		/// </summary>
		private const int DEFAULT_TIMEOUT = 10000; // (10 sec) Default timeout
		private const int TIMEOUT = 180000; // (180 sec) Generic timeout

        private ISessionLayer						sessionLayer;
        private IFrameLayer							frameLayer;
        private ITransportLayer						transportLayer;

        /// <summary>
        /// Node cache keyed by node id, filled by EnumerateNodes and by the add, learn and node
        /// info callbacks, and trimmed by the remove and failed-node paths; the initial capacity of
        /// 100 only sizes the hashtable and is not a limit.
        /// </summary>
        private NodeTable							nodeTable=new NodeTable(100);
        /// <summary>
        /// Starts with no mask array, so Length is 0 until ZWaveSerialApiGetCapabilities stores the
        /// command bitmask from the device.
        /// </summary>
        private NodeBitmask							serialCapabilityMask = new NodeBitmask();
		/// <summary>
		/// These hold the node from the last add or remove callback so that later status callbacks
		/// of the same operation, which carry no node data of their own, can still report it in
		/// their event arguments.
		/// </summary>
		private Node								removedNode;
		private Node								addedNode;

        private bool                                disposed = false;

        /// <summary>
        /// Raw payload of the last controller capabilities response; it stays null until
        /// ZWaveGetControllerCapabilities succeeds, and the capability properties test bits of its
        /// byte 0.
        /// </summary>
        private byte[]								ctrlCapabilities;
        /// <summary>
        /// Set only by a successful ZWaveVersion call; every check for the bridge or installer
        /// library reads its lib member.
        /// </summary>
        private VersionInfoType						libraryType;
        /// <summary>
        /// Home id and own node id of the controller, refreshed by EnumerateNodes and
        /// ZWaveSetSelfAsSuc; ZWaveSetSucNodeId compares against the node id to pick its request
        /// form.
        /// </summary>
        private byte								_controllerNodeId;
        private int									_controllerHomeId;
        /// <summary>
        /// True while a node info request is waiting for its answer; a NODE_INFO_RECEIVED update is
        /// only processed while it is set.
        /// </summary>
        private bool								_requestNodeInfo;
        private bool								slaveApi;
        private bool								slaveController;
        /// <summary>
        /// One-shot timer created per ZWaveRequestNodeInfo call; it ends the wait with a null node
        /// if no answer arrives before TIMEOUT.
        /// </summary>
        private Timer								waitForNodeInfoTimer;
        /// <summary>
        /// Chip type, chip revision and serial API version are read from the init data in
        /// EnumerateNodes and stay zero until that succeeds; the chip bytes are only set when the
        /// init data carries them.
        /// </summary>
        private byte								chipType;
        private byte								chipRev;
        private byte								serialAPIver;

        /// <summary>
        /// Bits of the capabilities byte in the init data response; EnumerateNodes reads only the
        /// slave API and secondary controller bits.
        /// </summary>
        private const byte							GET_INIT_DATA_FLAG_SLAVE_API		= 1 << 0;
		private const byte							GET_INIT_DATA_FLAG_TIMER_SUPPORT	= 1 << 1;
		private const byte							GET_INIT_DATA_FLAG_SECONDARY_CTRL	= 1 << 2;
		private const byte							GET_INIT_DATA_FLAG_IS_SUC			= 1 << 3;

		private const int							ZWavePROTECT_TIME = 30000;

        /// <summary>
        /// Each read builds a new array from the node table, so later table changes do not show in
        /// an array already returned.
        /// </summary>
        public Node[] NodeList { get { return nodeTable.getList(); } }

		// Controller capability flags
        private enum CtrlCapabilities : byte
        {
		    /// <summary>
		    /// Bit values tested against byte 0 of the controller capabilities response by
		    /// ZWaveGetControllerCapabilities and the capability properties; for example a byte of
		    /// 0x14 sets both IS_SUC and NODEID_SERVER_PRESENT.
		    /// </summary>
		    IS_SECONDARY				= 1 << 0,
		    ON_OTHER_NETWORK			= 1 << 1,
		    NODEID_SERVER_PRESENT		= 1 << 2,
		    IS_REAL_PRIMARY				= 1 << 3,
		    IS_SUC						= 1 << 4
        };

        // APPLICATION EVENTS
        public event EventHandler<ApplicationCommandEventArgs>			ApplicationCommandEvent;
        public event EventHandler<ApplicationSlaveCommandEventArgs>		ApplicationSlaveCommandEvent;
        public event EventHandler<UnknownCommandEventArgs>				UnknownCommandEvent;
        public event EventHandler<AddNodeEventArgs>						AddNodeEvent;
        public event EventHandler<RemoveNodeEventArgs>					RemoveNodeEvent;
        public event EventHandler<RequestNodeInfoEventArgs>				RequestNodeInfoEvent;
        public event EventHandler<UpdateEventArgs>						UpdateEvent;
        public event EventHandler<NodeFailedEventArgs>					NodeFailedEvent;
        public event EventHandler<SlaveEventArgs>						SlaveEvent;
        public event EventHandler<TestEventArgs>						TestEvent;

		// Commands from device (unsolicitated commands)
		private enum AppCtrlUpdateStatus : byte
		{
			/// <summary>
			/// Status values found in byte 0 of an application controller update packet, where byte
			/// 1 carries the node id.
			/// </summary>
			SUC_ID							= 0x10,	// Request succeeded
			DELETE_DONE						= 0x20,	// Node has been removed
			ADD_DONE						= 0x40,	// Node has been added 
			ROUTING_PENDING					= 0x80,	// Controller is learning the return routes
			NODE_INFO_REQ_FAILED			= 0x81,	/* Info of neighbor failed */
			NODE_INFO_REQ_DONE				= 0x82, // Info of neighbor received
			NODE_INFO_RECEIVED				= 0x84, // Info received on request for it
		};

        // Class constructors
        public ApplicationLayer()
        {
        }


        /// <summary>
        /// Releases the node info timer; the session and transport layers are not closed here,
        /// which is what Close does.
        /// </summary>
        public void Dispose ()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; only the timer is released, whether
        /// called with disposing true or false.
        /// </summary>
        protected virtual void Dispose (bool disposing)
        {
            if (!this.disposed)
            {
                // The timer exists only after ZWaveRequestNodeInfo has run at least once, hence
                // the null check.
                if (this.waitForNodeInfoTimer != null)
                    this.waitForNodeInfoTimer.Dispose();
                this.disposed = true;

                if (disposing)
                {
                    // Take yourself off of the finalization queue
                    // to prevent finalization code for this object
                    // from executing a second time.
                    GC.SuppressFinalize(this);
                }
            }
        } 

        /// <summary>
        /// Must run before any command method, since all of them go through sessionLayer and
        /// GetStatistics also reads the frame and transport layers.
        /// </summary>
        public void Open(string transportLayerLibrary, string connectionString)
        {
            // The transport library is loaded by assembly name, and the first type in it
            // implementing an interface named ITransportLayer is instantiated; if none matches,
            // FindInterface returns null and that null is cast and passed on.
            Assembly assembly = Assembly.Load(transportLayerLibrary);
            transportLayer = (ITransportLayer)FindInterface(assembly, "ITransportLayer");

            frameLayer = new Pridevex.ZWave.Communication.FrameLayer();
            frameLayer.EnableTracing(false);
            sessionLayer = new Pridevex.ZWave.Communication.SessionLayer();
            // The callback handler is set before the session layer is opened, so packets that
            // arrive as soon as the connection is up already reach DataPacketReceived.
            sessionLayer.SetCallbackHandler(this);

            sessionLayer.Open(frameLayer,transportLayer,connectionString);
        }

        // Close transport layer
        public void Close()
        {
            // Does nothing when Open has never run; only the session layer is closed here.
            if(sessionLayer != null)
            {
                sessionLayer.Close();
            }
        }

        public ISessionLayer GetSessionLayer
        {
            get { return sessionLayer;}
        }


        // Get the framelayer
        public IFrameLayer GetFrameLayer()
        {
            return frameLayer;
        }

        public ITransportLayer GetTransportLayer
        {
            get {return transportLayer;}
        }

        // Get the statistics
        public ZWStatistics GetStatistics()
        {
            // Copies counters from the transport, frame and session layers into one ZWStatistics
            // object; each layer's values are read at a slightly different moment, so the figures
            // are not a single atomic snapshot.
            ZWStatistics statistics = new ZWStatistics();

            // Transport statistics
            TransportStatistics transportStatistics = transportLayer.GetStatistics(); ;
            statistics.bytesReceived = transportStatistics.ReceivedBytes;
            statistics.bytesTransmitted = transportStatistics.TransmittedBytes;

            // Frame layer statistics
            FrameStatistics frameStatistics = frameLayer.GetStatistics();
            statistics.receivedAcks = frameStatistics.receivedAcks;
            statistics.receivedNaks = frameStatistics.receivedNaks;
            statistics.transmittedAcks = frameStatistics.transmittedAcks;
            statistics.transmittedNaks = frameStatistics.transmittedNaks;
            statistics.droppedFrames = frameStatistics.droppedFrames;
            statistics.receivedFrames = frameStatistics.receivedFrames;
            statistics.transmittedFrames = frameStatistics.transmittedFrames;
            statistics.retransmittedFrames = frameStatistics.retransmittedFrames;

            // Session statistics
            SessionStatistics sessionStatistics = sessionLayer.GetStatistics();
            statistics.asyncPackets = sessionStatistics.asyncPackets;
            statistics.duplicatePackets = sessionStatistics.duplicatePackets;
            statistics.transmittedPackets = sessionStatistics.transmittedPackets;
            statistics.receivedPackets = sessionStatistics.receivedPackets;
            statistics.receiveTimeouts = sessionStatistics.receiveTimeouts;

            return statistics;
        }


#region HANDLE ASYNC REQUESTED COMMANDS

        // This method is invoked by the session layer, when a packet is received.
        public void DataPacketReceived(DataFrame.CommandType cmd, DataPacket packet)  {
            // Called by the session layer for each packet it does not consume as a reply. The
            // command and packet are wrapped in one cmdpacket because a WaitCallback takes a
            // single state object.
            cmdpacket parameters = new cmdpacket();
            parameters.cmd=cmd;
            parameters.packet=packet;
            // Handling moves to a thread pool thread so the session layer's receive path returns
            // at once; as a result, events are raised on pool threads and two packets queued close
            // together may be handled concurrently or in either order.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DataPacketRX_CF),parameters);
        }


		/******************************************************************************
		**
		** Function:   DataPacketRX_CF (DataPacketRX_CFunc)
		**
		** Description :
		**   Function to receive and dispatch
		**   the information received from the device
		**
		******************************************************************************/
		private class cmdpacket
		{
			public DataFrame.CommandType cmd;
			public DataPacket packet;
		}

        /// <summary>
        /// Dispatches one received packet by command type: node add, remove, learn and update
        /// callbacks change the node table and the addedNode, removedNode and _requestNodeInfo
        /// fields, then raise the matching event, while application commands are forwarded whole.
        /// </summary>
        private void DataPacketRX_CF(Object commandpacket) 
        {
			DataFrame.CommandType cmd;  
			DataPacket packet;  
			cmdpacket p = new cmdpacket();
			p= (cmdpacket)commandpacket;
			cmd=p.cmd;
			packet=p.packet;

            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }

			// The payload is read before the switch, so every branch indexes into the same array;
			// most branches assume the fixed layouts noted below and index without length checks.
			byte[] payload = packet.GetPayload();

			// Each case handles one command type; defined but unlisted command types fall to the
			// default branch, which stays silent for them.
			switch (cmd)
			{
				case DataFrame.CommandType.CmdApplicationCommandHandler:
				{
					// Application and slave application commands are not parsed here; the whole
					// packet goes to the subscribers of the matching event.
					ApplicationCommandEventArgs r = new ApplicationCommandEventArgs(packet);
                    if (ApplicationCommandEvent != null)
					    ApplicationCommandEvent(this, r);
				}
				break;

				case DataFrame.CommandType.CmdApplicationSlaveCommandHandler:
				{
					ApplicationSlaveCommandEventArgs r = new ApplicationSlaveCommandEventArgs(packet);
                    if (ApplicationSlaveCommandEvent != null)
					    ApplicationSlaveCommandEvent(this, r);
				}
				break;

				case DataFrame.CommandType.CmdZWaveAddNodeToNetwork:
				case DataFrame.CommandType.CmdZWaveCreateNewPrimary:
				case DataFrame.CommandType.CmdZWaveControllerChange:
				{
					// For add node, create new primary and controller change callbacks, byte 1 is
					// the status and byte 2 the source node id; all three commands share this
					// handling and report through AddNodeEvent.
					byte bSource = payload[2];
					NodeStatus bStatus = (NodeStatus)payload[1];

					switch (bStatus)
					{
					case NodeStatus.AddingRemovingSlave:
					case NodeStatus.AddingRemovingController:
						{
							// Payload if supporting commandList:
							// - Bridge Node Info as defined below
							// - Node Info command list
							// Payload if NOT supporting commandList:
							// - Length (3)
							// - Basic
							// - Generic 
							// - Specific
							if ((payload.Length >= 7) && (payload[3] >= 3))
							{
								// Only built when at least 7 bytes are present and byte 3, the
								// length, is at least 3. The three bytes from index 4 are passed
								// as the last three info arguments of Node with the first three as
								// zero, giving a provisional node until protocol info is fetched.
								addedNode = new Node(bSource, 0, 0, 0, payload[4], payload[5], payload[6]);
								// Check for Supported CommandClasses
								if ((payload.Length - 7) > 0)
								{
									// Bytes after index 6 are the command classes; for a 10-byte
									// payload the array gets 3 entries copied from indexes 7, 8
									// and 9.
									addedNode.SupportedCmdClasses = new byte[payload.Length - 7];
									for (byte i = 0; i < addedNode.SupportedCmdClasses.Length; i++)
									{
										addedNode.SupportedCmdClasses[i] = payload[i+7];
									}
								}
								// The provisional node enters the table now, replacing any entry
								// with the same id, so it is present even if no Done status
								// follows.
								nodeTable.add(addedNode);
							}
						}
						break;

					case NodeStatus.Done:
						{
							// Done replaces addedNode with protocol info read from the controller;
							// that Node has no command classes, and it is not written to the
							// table, so the table keeps the entry added at the slave or controller
							// status.
							addedNode = ZWaveGetNodeProtocolInfo(bSource);
							AddNodeEventArgs r = new AddNodeEventArgs(addedNode, cmd, bStatus);
                            if (AddNodeEvent != null)
							    AddNodeEvent(this, r);
						}
						break;

					case NodeStatus.Failed:
						{
							// The source id is removed from the table, but the event still carries
							// addedNode, which holds whatever node the last successful status
							// stored, possibly from an earlier add.
							nodeTable.remove(bSource);
							AddNodeEventArgs r = new AddNodeEventArgs(addedNode, cmd, bStatus);
                            if (AddNodeEvent != null)
							    AddNodeEvent(this, r);
						}
						break;

					case NodeStatus.ProtocolDone:
						{
							// Node information is not refetched here, as it has already been
							// fetched at the NodeStatus.Done event.
							AddNodeEventArgs r = new AddNodeEventArgs(addedNode, cmd, bStatus);
                            if (AddNodeEvent != null)
							    AddNodeEvent(this, r);
						}
						break;

					default:
						{
						}
						break;
					}
				} 
				break;

				case DataFrame.CommandType.CmdZWaveRemoveNodeFromNetwork:
				{
					// For remove callbacks only Done and Failed do anything; the progress statuses
					// are accepted and ignored so they do not fall through to other handling.
					NodeStatus bStatus = (NodeStatus)payload[1];

					switch (bStatus)
					{
					case NodeStatus.LearnReady:
						break;
					
					case NodeStatus.NodeFound:
						break;
					
					case NodeStatus.AddingRemovingSlave:
						break;

					case NodeStatus.AddingRemovingController:
						break;

					case NodeStatus.ProtocolDone:
						break;

					case NodeStatus.Done:
						{
							// The removed node's entry is taken from the table before deleting it;
							// if the id was not in the table, removedNode keeps its earlier value
							// and that node is reported instead.
							byte sourceId = payload[2];
							if (nodeTable.contains(sourceId))
							{
								removedNode = nodeTable.get(sourceId);
								nodeTable.remove(sourceId);
							}
                            RemoveNodeEventArgs r = new RemoveNodeEventArgs(removedNode, cmd);
                            if (RemoveNodeEvent != null)
                                RemoveNodeEvent(this, r);
						}
						break;
					
					case NodeStatus.Failed:
						{
						    // Failed reports the last value of removedNode, which may be null or a
						    // node from an earlier removal.
						    RemoveNodeEventArgs r = new RemoveNodeEventArgs(removedNode, cmd);
                            if (RemoveNodeEvent != null)
                                RemoveNodeEvent(this, r);
						}
						break;
					}
				}
				break;

			    case DataFrame.CommandType.CmdApplicationControllerUpdate:
			    {
					// Byte 0 selects the update kind and byte 1 is the node id it refers to; both
					// are read before the switch, so the payload needs at least two bytes.
					AppCtrlUpdateStatus bStatus = (AppCtrlUpdateStatus)payload[0];
					byte pData = payload[1];

					switch (bStatus)
					{
					case AppCtrlUpdateStatus.ROUTING_PENDING:
						break;

					case AppCtrlUpdateStatus.DELETE_DONE:
						// A deletion is reported only for nodes already in the table; an unknown
						// id produces no RemoveNodeEvent.
						if (nodeTable.contains(pData))
						{
							Node sourceNodeX = nodeTable.get(pData);
							nodeTable.remove(pData);
						    RemoveNodeEventArgs r = new RemoveNodeEventArgs(sourceNodeX, cmd);
                            if (RemoveNodeEvent != null)
                                RemoveNodeEvent(this, r);
						}
						break;

					case AppCtrlUpdateStatus.ADD_DONE:
						Node targetNodeX;

						// On a bridge library the added node may be one of the controller's
						// virtual nodes, so its protocol info is fetched with the virtual check,
						// which costs one more request.
						if (libraryType.lib == Library.ControllerBridgeLib)
							targetNodeX = ZWaveGetNodeProtocolInfo(pData, true); // We are looking for virtual nodes
						else
							targetNodeX = ZWaveGetNodeProtocolInfo(pData);

						// Check for Supported CommandClasses
						if ((payload.Length - 6) > 0)
						{
							// In a controller update, generic and specific sit at indexes 4 and 5
							// and the command classes start at index 6; an 8-byte payload yields 2
							// classes from indexes 6 and 7.
							targetNodeX.SupportedCmdClasses = new byte[payload.Length - 6];
							for (int i = 0; i < targetNodeX.SupportedCmdClasses.Length; i++)
							{
								targetNodeX.SupportedCmdClasses[i] = payload[i+6];
							}
						}

						nodeTable.add(targetNodeX);
						{
				            AddNodeEventArgs r = new AddNodeEventArgs(targetNodeX, cmd, NodeStatus.Done);
                            if (AddNodeEvent != null)
                                AddNodeEvent(this, r);
						}
						break;

					case AppCtrlUpdateStatus.SUC_ID:
                        {
				            // The status byte and node id are passed to UpdateEvent unchanged,
				            // with no change to the node table.
				            UpdateEventArgs r = new UpdateEventArgs(payload[0], payload[1]);
                            if (UpdateEvent != null)
                                UpdateEvent(this, r);
                        }
						break;

					case AppCtrlUpdateStatus.NODE_INFO_REQ_FAILED:
						waitForNodeInfocallbackHandler(null); // Complete callback but with a null node 
						break;

					case AppCtrlUpdateStatus.NODE_INFO_REQ_DONE:
						RequestNodeInfo(payload, pData);
						break;
					
					case AppCtrlUpdateStatus.NODE_INFO_RECEIVED:
						// Node info that arrives while no request is pending is dropped, whereas
						// NODE_INFO_REQ_DONE above is always applied to the table.
						if (_requestNodeInfo == false)
							break;
						RequestNodeInfo(payload, pData);
						break;
					default:
						{
                            // Update statuses outside the listed values reach UnknownCommandEvent
                            // with the whole packet.
                            UnknownCommandEventArgs r = new UnknownCommandEventArgs(packet);
                            if (UnknownCommandEvent != null)
                                UnknownCommandEvent(this, r);
						}
						break;
					} //switch (bStatus)
				}
				break;

			    case DataFrame.CommandType.CmdZWaveSetLearnMode:
				{
				    // Byte 1 is the learn mode status and byte 2 the node id. Statuses other than
				    // Failed and Done are ignored.
				    LearnMode bStatus = (LearnMode)payload[1];
					byte nodeId = payload[2];

					switch (bStatus)
					{
					case LearnMode.Failed:
						// Remove node from nodelist
						nodeTable.remove(nodeId);
						break;
					case LearnMode.Done:
						// A finished learn mode can change this controller's network, so the whole
						// table is rebuilt before UpdateEvent is raised; this blocks the pool
						// thread for one request per node plus the init, id and virtual node
						// requests.
						EnumerateNodes();
						{
							UpdateEventArgs r = new UpdateEventArgs(payload[1], payload[2]);
                            if (UpdateEvent != null)
                                UpdateEvent(this, r);
						}
						break;
					default:
						break;
					}
				}
				break;

			    case DataFrame.CommandType.CmdZWaveSetSlaveLearnMode:
				{
					// Byte 1 is the state, byte 2 the old node id and byte 3 the new one;
					// SlaveEvent is raised after the table is updated, whichever way the branch
					// goes.
					byte bState = payload[1];
					byte oldId = payload[2];
					byte newId = payload[3];

					// Check if node was deleted
					if (newId == 0)
						NodeRemove(oldId);
					else
					{
						// Update the new nodeID with ProtocolInformations
						Node x = ZWaveGetNodeProtocolInfo(newId, true); // We are looking for virtual
						// The node is marked virtual regardless of the protocol answer, since a
						// slave learn mode callback concerns a virtual node of this controller;
						// its command classes start at index 6 as in the controller update layout.
						x.IsVirtual = true;
						// Check for Supported CommandClasses
						if ((payload.Length - 6) > 0)
						{
							x.SupportedCmdClasses = new byte[payload.Length - 6];
							for (int i = 0; i < x.SupportedCmdClasses.Length; i++)
							{
								x.SupportedCmdClasses[i] = payload[i+6];
							}
						}
						// Update nodelist
						nodeTable.add(x);
					}

					// Subscribers receive the raw state byte and both ids, so they can tell a
					// deletion by a new id of 0.
					SlaveEventArgs r = new SlaveEventArgs(bState, oldId, newId);
                    if (SlaveEvent != null)
                        SlaveEvent(this, r);
				}
				break;

			    case DataFrame.CommandType.CmdZWaveReplaceFailedNode:
                    // The first replace failed node callback shape has more than one byte and its
                    // byte 1 is passed with false; a one-byte payload passes byte 0 with true, so
                    // subscribers must read the flag to know which kind of value they got.
                    if (payload.Length > 1)
                    {
                        byte nodeId = payload[1];
                        NodeFailedEventArgs r = new NodeFailedEventArgs(nodeId,false);
                        if (NodeFailedEvent != null)
                            NodeFailedEvent(this, r);
                    }
                    else
                    {
                        byte success = payload[0];
                        NodeFailedEventArgs r = new NodeFailedEventArgs(success,true);
                        if (NodeFailedEvent != null)
                            NodeFailedEvent(this, r);
                    }
					break;

			    case DataFrame.CommandType.CmdSerialApiTest:
                    // The test callback is only parsed when someone subscribed; with at least 6
                    // bytes, bytes 1 to 5 go into TestEventArgs, and a shorter payload raises the
                    // event with null arguments, which handlers must accept.
                    if (TestEvent != null)
                    {
                        if (payload.Length >= 6)
                        {
						    TestEventArgs r = new TestEventArgs(payload[1],payload[2],payload[3],payload[4],payload[5]);
                            TestEvent(this, r);
                        }
                        else
                        {
                            TestEvent(this, null);
                        }
                    }
					break;

				case DataFrame.CommandType.CmdZWaveRequestNodeInfo:
					
					// The answer to a node info request arrives as an application controller
					// update, so this callback needs no handling here.
					break;

				default:
					// GetValues lists the defined members of CommandType by reflection; only a
					// command byte that matches none of them is reported as unknown, so defined
					// but unhandled commands are dropped without an event.
					bool isContained = false;

					// Iterate over allowed enum values
					foreach (DataFrame.CommandType item in GetValues(typeof(DataFrame.CommandType)))
					{
						if (cmd == item)
						{
							isContained = true;
							break;
						}
					}

					if (!isContained && UnknownCommandEvent != null)
					{
						UnknownCommandEventArgs r = new UnknownCommandEventArgs(packet);
						UnknownCommandEvent(this, r);
					}
					break;
			}//switch(func)
		}

		/// <summary>
		/// Overwrites generic and specific from payload[4] and payload[5]. Command classes start at
		/// [6], and they are set to null when none follow. A node not yet in the node table is
		/// read from the controller first, as a new node is. The pending flag is cleared before
		/// subscribers are notified.
		/// </summary>
		private void RequestNodeInfo(byte[] payload, byte nid)
		{
			// Looks up the table first and only asks the controller when the id is unknown, so an
			// existing entry keeps its capability bytes and only generic, specific and the classes
			// change.
			Node pNode = nodeTable.get(nid);
			if (pNode == null)
				pNode = ZWaveGetNodeProtocolInfo(nid);

			pNode.Generic = payload[4];
			pNode.Specific = payload[5];

			// Check for Supported CommandClasses
			if (payload.Length > 6)
			{
				pNode.SupportedCmdClasses = new byte[payload.Length - 6];
				for (int i = 0; i < pNode.SupportedCmdClasses.Length; i++)
				{
					pNode.SupportedCmdClasses[i] = payload[i+6];
				}
			}
			else
			{
				pNode.SupportedCmdClasses = null;
			}

			nodeTable.add(pNode);

			// We have received node info and it should be forwarded to the application
			_requestNodeInfo = false;
			// This disposes the timer and raises RequestNodeInfoEvent with the updated node,
			// completing the wait started by ZWaveRequestNodeInfo.
			waitForNodeInfocallbackHandler(pNode);
		}
		#endregion
	
		/*===============================  EnumerateNodes   ============================
		**    Enumerate all nodes in the network. This command will block until 
		**    completion
		**
		**--------------------------------------------------------------------------*/
		// Enumerate all nodes in the network
		public Node[] EnumerateNodes()
		{
            // The lock serializes enumeration, which can be started by the application and also
            // from a learn mode Done callback on a pool thread; other methods that touch the node
            // table do not take this lock.
            lock(this)
            {
		        DataPacket recData;

		        // get initial data from serial
		        DataPacket txData = new DataPacket();
		        // The init data reply is required; any other status throws, leaving the existing
		        // table and cached values unchanged.
		        TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdSerialApiGetInitData,txData, out recData);
		        if (stat != TXStatus.CompleteOk)
			        throw new ApplicationLayerException("CMD_SERIAL_API_GET_INIT_DATA");

		        byte[] payload = recData.GetPayload();
		        // Check serialAPIversion
		        serialAPIver = payload[0];

		        // Byte 0 is the serial API version, byte 1 the capability flags, byte 2 the node
		        // bitmask length and bytes 3 onward the bitmask itself.
		        byte bCapabilities = payload[1];
		        byte bLength = payload[2];
				//Check for Controller extra info
				if (payload.Length > bLength + 4)
				{
					// Chip type and revision follow the bitmask and are only read when the payload
					// is longer than bLength + 4; for a 29-byte mask that means at least 34 bytes,
					// using indexes 32 and 33.
					chipType = payload[3 + bLength];
					chipRev = payload[4 + bLength];
		        }

				// From here the table is cleared and rebuilt, so a failure in any later request
				// throws and leaves the table partly filled.
				slaveController = ((bCapabilities & GET_INIT_DATA_FLAG_SECONDARY_CTRL) > 0);
				slaveApi = ((bCapabilities & GET_INIT_DATA_FLAG_SLAVE_API) != 0);

		        // Clear current nodelist
		        nodeTable.clear();

				// Get the controllers NodeId/HomeId
				ZWaveMemoryGetId(out _controllerHomeId, out _controllerNodeId);

				// Get the virtual nodes
				NodeMask virtualMask = ZWaveGetVirtualNodes();

		        byte bitmask;
		        // Create the nodelist
				byte nodeId = 0;
				// Node ids count up from 1 across all bitmask bytes, so bit y of byte x means node
				// x * 8 + y + 1; a first byte of 0x05 adds nodes 1 and 3, and bit 0 of the second
				// byte is node 9.
				for (int x=0; x < bLength; x++)
		        {
		            bitmask = payload[x+3];
		            for (byte y=0; y < 8; y++)
		            {
						nodeId++;

		                if ((bitmask & (1 << y)) > 0)
		                {
		                    // Each present node costs one protocol info request; the virtual flag
		                    // comes from the single mask read above instead of one request per
		                    // node.
		                    Node node = ZWaveGetNodeProtocolInfo(nodeId, false);
							node.IsVirtual = virtualMask.Get(nodeId);
		                    nodeTable.add(node);
		                }
		            }
		        }
				return nodeTable.getList();
		    }
        }

        /// <summary>
        /// Returns the number of nodes in the node table
        /// </summary>
        public int GetNodeCount
        {
            get { return nodeTable.size(); }
        }

        /// <summary>
        /// Removes a node from the node table
        /// </summary>
        public void NodeRemove(byte id)
        {
            nodeTable.remove(id);
        }

        /// <summary>
        /// Returns a value indicating whether the node is in the node table
        /// </summary>
        public bool IsNodePresent(byte id)
        {
            return nodeTable.contains(id);
        }

        /// <summary>
        /// Returns the node with the given id, or null if it is not in the node table
        /// </summary>
        public Node GetNode(byte nodeId)
        {
            // Returns null for ids not in the table instead of relying on the hashtable's null for
            // missing keys.
            if (!nodeTable.contains(nodeId))
                return null;
            return nodeTable.get(nodeId);
        }

        /// <summary>
        /// Returns all nodes in the node table
        /// </summary>
        public Node[] GetAllNodes()
        {
            return nodeTable.getList();
        }

        /// <summary>
        /// Gets the capabilities of the controller
        /// </summary>
        public byte[] ZWaveGetControllerCapabilities(out bool slaveController)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetControllerCapabilities, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveGET_CONTROLLER_CAPABILITIES");

            byte[] payload = recData.GetPayload();
            // The capability properties read byte 0 of this response.
            ctrlCapabilities = payload;
            // The out parameter hides the field of the same name, so this sets only the caller's
            // variable; the SlaveController property keeps the value read by EnumerateNodes.
            slaveController = ((payload[0] & (byte)CtrlCapabilities.IS_SECONDARY) != 0);
            return payload;
        }

        /// <summary>
        /// Gets the capabilities of the serial API, including the mask of supported serial commands
        /// </summary>
        public byte[] ZWaveSerialApiGetCapabilities()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdSerialApiGetCapabilities, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_SERIAL_API_GET_CAPABILITIES");

            byte[] payload = recData.GetPayload();
            // Bytes from index 8 on are the supported command bitmask; a reply of 8 bytes or fewer
            // leaves the previous mask in place. A 40-byte reply yields a 32-byte mask covering
            // command ids 1 to 256.
            if (payload.Length > 8)
            {
                serialCapabilityMask = new NodeBitmask();
                byte[] mask = new byte[payload.Length - 8];
                for (int i = 0; i < mask.Length; i++)
                {
                    mask[i] = payload[i + 8];
                }
                serialCapabilityMask.Store(mask);
            }
            return payload;
        }

        /// <summary>
        /// Returns a value indicating whether the serial command is supported
        /// </summary>
        public bool IsSupportedSerialCmd(byte CommandId)
        {
            // Command id n maps to bit (n - 1) mod 8 of byte (n - 1) / 8, as for node ids; this
            // indexes the mask directly, so ZWaveSerialApiGetCapabilities must have stored one
            // first.
            return serialCapabilityMask.ZWaveNodeMaskNodeIn(CommandId);
        }

        /// <summary>
        /// Returns a comma separated list of the supported serial commands
        /// </summary>
        public string ZWaveSupportedSerialCmds()
        {
            string commands = null;
            if (serialCapabilityMask != null)
            {
                // Tests command ids from 1 up to Length * 8 - 1 and appends each supported id as
                // its CommandType name, or as the number when it is not a defined member; the
                // result ends with a comma and is null when no id matched.
                for (int i = 1; i < serialCapabilityMask.Length * 8; i++)
                {
                    if (serialCapabilityMask.ZWaveNodeMaskNodeIn((byte)i))
                        commands = commands + ((DataFrame.CommandType)i).ToString() + ",";
                }
            }
            return commands;
        }

        /// <summary>
        /// Sets the timeouts of the serial API
        /// </summary>
        public byte[] ZWaveSerialApiSetTimeout(byte acknowledgeTimeout, byte timeout)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            // The acknowledge timeout and the other timeout go out as one byte each, in that
            // order; the raw reply payload is returned without interpretation.
            d.AddPayload(acknowledgeTimeout);
            d.AddPayload(timeout);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdSerialApiSetTimeouts, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_SERIAL_API_SET_TIMEOUTS");

            return recData.GetPayload();
        }

        /// <summary>
        /// Soft resets the serial API
        /// </summary>
        public void ZWaveSerialApiSoftReset()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdSerialApiSoftReset, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_SERIAL_API_SOFT_RESET");
        }

        /// <summary>
        /// Gets the library version and type
        /// </summary>
        public VersionInfoType ZWaveVersion()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetVersion, d, out recData);
            if (stat != TXStatus.CompleteOk)
                return libraryType;

            // A failed request returns the previously cached value, so libraryType only changes on
            // success. The version text is bytes 6 to 11 decoded as UTF-7, one trailing NUL is
            // trimmed, and byte 12 gives the library type.
            libraryType = new VersionInfoType();
            UTF7Encoding encoding = new UTF7Encoding();
            byte[] payload = recData.GetPayload();
            libraryType.ver = encoding.GetString(payload, 6, 6);
            if (libraryType.ver.EndsWith("\0"))
                libraryType.ver = libraryType.ver.Remove(libraryType.ver.Length - 1, 1);
            libraryType.lib = (Library)payload[12];
            return libraryType;
        }

        /// <summary>
        /// Sends data to a list of nodes
        /// </summary>
        public TXStatus ZWaveSendDataMulti(ArrayList nodeIdList, byte[] data, TXOption txOptions)
        {
            // Frame layout: node count, the node ids, data length, data and transmit options;
            // counts and lengths are cast to byte, so each must stay below 256.
            if (nodeIdList == null || data == null)
            {
                throw new ArgumentNullException("nodeIdList");
            }

            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload((byte)nodeIdList.Count);
            // ArrayList.ToArray(typeof(byte)) requires every element to be a boxed byte; elements
            // of another type make the call throw InvalidCastException.
            d.AddPayload((byte[])nodeIdList.ToArray(typeof(byte)));
            d.AddPayload((byte)data.Length);
            d.AddPayload(data);
            d.AddPayload((byte)txOptions);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendDataMulti, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                // When the exchange completes, the final transmit result is byte 0 of the second
                // packet; otherwise the session layer's own status is returned, so callers see one
                // TXStatus either way.
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Sends data to a node
        /// </summary>
        public TXStatus ZWaveSendData(byte nodeId, byte[] data, TXOption txOptions)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Uses the 180 second TIMEOUT; the null check also sits in the called overload.
            return ZWaveSendData(nodeId, data, txOptions, TIMEOUT);
        }

        /// <summary>
        /// Asks for rediscovery of a node
        /// </summary>
        public ZWaveRediscoveryNeededReturnValue ZWaveRediscoveryNeeded(byte nodeId)
        {
            // Waits for up to three packets within 60000 milliseconds. The second packet's first
            // byte is the result; when it is LostAccepted, the third packet's first byte replaces
            // it, and any failed exchange maps to LostFailed.
            DataPacket[] rData = new DataPacket[3];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            TXStatus stat = sessionLayer.RequestWithVariableResponses(DataFrame.CommandType.CmdZWaveRediscoveryNeeded, d, ref rData, new byte[]{1, 4}, true, 60000);
            if (stat == TXStatus.CompleteOk)
            {
                ZWaveRediscoveryNeededReturnValue result = (ZWaveRediscoveryNeededReturnValue)rData[1].GetPayload()[0];
                if (result == ZWaveRediscoveryNeededReturnValue.LostAccepted)
                    return (ZWaveRediscoveryNeededReturnValue)rData[2].GetPayload()[0];
                return result;
            }
            return ZWaveRediscoveryNeededReturnValue.LostFailed;
        }

        /// <summary>
        /// Sends data to a node
        /// </summary>
        public TXStatus ZWaveSendData(byte nodeId, byte[] data, TXOption txOptions, int timeout)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Frame layout: node id, data length, data, transmit options. The data length is cast
            // to byte, so data must be shorter than 256 bytes for the length byte to match.
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            d.AddPayload((byte)data.Length);
            d.AddPayload(data);
            d.AddPayload((byte)txOptions);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendData, d, ref rData, true, timeout);
            if (stat == TXStatus.CompleteOk)
            {
                // Byte 0 of the second packet carries the transmit result reported after the send;
                // the first packet is not inspected.
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Sends meta data to a node
        /// </summary>
        public TXStatus ZWaveSendDataMeta(byte nodeId, byte[] data, TXOption txOptions)
        {
            return ZWaveSendDataMeta(nodeId, data, txOptions, TIMEOUT);
        }

        /// <summary>
        /// Sends meta data to a node
        /// </summary>
        public TXStatus ZWaveSendDataMeta(byte nodeId, byte[] data, TXOption txOptions, int timeout)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            d.AddPayload((byte)data.Length);
            d.AddPayload(data);
            d.AddPayload((byte)txOptions);
            // Same frame layout and result handling as ZWaveSendData, sent as the meta variant of
            // the command.
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendDataMeta, d, ref rData, true, timeout);
            if (stat != TXStatus.CompleteOk)
            {
                return stat;
            }
            return (TXStatus)rData[1].GetPayload()[0];
        }

        /// <summary>
        /// Aborts the ongoing send data
        /// </summary>
        public void ZWaveSendDataAbort()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveSendDataAbort, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveSEND_DATA_ABORT");
        }

        /// <summary>
        /// Requests a neighbor update of a node
        /// </summary>
        public RequestNeighbor ZWaveRequestNodeNeighborUpdate(byte nodeId)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            // A failed exchange is reported as UpdateFailed rather than as a TXStatus, since the
            // method returns RequestNeighbor.
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveRequestNodeNeighborUpdate, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (RequestNeighbor)rData[1].GetPayload()[0];
            }
            return RequestNeighbor.UpdateFailed;
        }

        /// <summary>
        /// Requests a network update
        /// </summary>
        public TXStatus ZWaveRequestNetworkUpdate()
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            // Sends an empty request and returns byte 0 of the second packet, waiting up to
            // TIMEOUT for it.
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveRequestNetworkUpdate, d, ref rData, true, TIMEOUT);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Requests the node info of a node. The answer is delivered through RequestNodeInfoEvent
        /// </summary>
        public TXStatus ZWaveRequestNodeInfo(byte nodeId)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            // The answer arrives later as a controller update, possibly before the response has
            // been handled, so the wait starts before the request. The timer ends the wait after
            // 180 seconds with a null node if no answer comes.
            _requestNodeInfo = true;
            // The timer passes this instance as its state; in waitForNodeInfocallbackHandler the
            // 'as Node' cast turns that into null, which is how a timeout reports a null node.
            TimerCallback callback = new TimerCallback(waitForNodeInfocallbackHandler);
            waitForNodeInfoTimer = new Timer(callback, this, TIMEOUT, Timeout.Infinite);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveRequestNodeInfo, d, out recData, false);
            if (stat != TXStatus.CompleteOk)
            {
                // When the request itself fails, no answer will come, so the timer is stopped and
                // the pending flag cleared without raising RequestNodeInfoEvent; the caller sees
                // the failure only through the returned status.
                waitForNodeInfoTimer.Dispose();
                _requestNodeInfo = false;
            }
            return stat;
        }

        /// <summary>
        /// Completes a node info wait from three places: the timer (state is this instance, giving
        /// null), NODE_INFO_REQ_FAILED (null) and RequestNodeInfo (the node). It may run on a timer
        /// thread or a pool thread, and each path disposes the timer and clears the pending flag
        /// before raising the event.
        /// </summary>
        private void waitForNodeInfocallbackHandler(object handler)
        {
            if (waitForNodeInfoTimer != null)
                waitForNodeInfoTimer.Dispose();
            _requestNodeInfo = false;
            RequestNodeInfoEventArgs r = new RequestNodeInfoEventArgs(handler as Node);
            if (RequestNodeInfoEvent != null)
                RequestNodeInfoEvent(this, r);
        }

        /// <summary>
        /// Deletes the return routes of a node
        /// </summary>
        public TXStatus ZWaveDeleteReturnRoute(byte sourceNodeId)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(sourceNodeId);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveDeleteReturnRoute, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Assigns a SUC return route to a node
        /// </summary>
        public TXStatus ZWaveAssignSucReturnRoute(byte destinationNodeId)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(destinationNodeId);
            // The destination node id is followed by a zero byte; the result is byte 0 of the
            // second packet.
            d.AddPayload((byte)0);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveAssignSucReturnRoute, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Assigns a return route from the source node to the destination node
        /// </summary>
        public TXStatus ZWaveAssignReturnRoute(byte sourceNodeId, byte destinationNodeId)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(sourceNodeId);
            d.AddPayload(destinationNodeId);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveAssignReturnRoute, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Deletes the SUC return routes of a node
        /// </summary>
        public TXStatus ZWaveDeleteSucReturnRoute(byte sourceNodeId)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(sourceNodeId);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveDeleteSucReturnRoute, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Sends replication data to a node
        /// </summary>
        public TXStatus ZWaveReplicationSend(byte nodeId, byte[] data, TXOption txOptions)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            d.AddPayload((byte)data.Length);
            d.AddPayload(data);
            d.AddPayload((byte)txOptions);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveReplicationSendData, d, ref rData, true);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Sets this controller as SUC
        /// </summary>
        public bool ZWaveSetSelfAsSuc(bool sucState, byte capabilities, out byte suc)
        {
            // suc is zero unless the call succeeds. A secondary controller, as recorded by
            // EnumerateNodes, returns false without sending anything.
            suc = 0;
            if (SlaveController)
                return false;

            // The ids are re-read from the device, so this throws ApplicationLayerException if
            // that request fails. Because the own id is passed on, ZWaveSetSucNodeId takes the
            // single-response path.
            ZWaveMemoryGetId(out _controllerHomeId, out _controllerNodeId);
            if (_controllerNodeId == 0)
                return false;

            if (ZWaveSetSucNodeId(_controllerNodeId, sucState, TXOption.TransmitOptionNone, capabilities))
            {
                suc = _controllerNodeId;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enables or disables the SUC functionality
        /// </summary>
        public bool ZWaveEnableSuc(bool enable, byte capabilities)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload(Convert.ToByte(enable));
            d.AddPayload(capabilities);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveEnableSuc, d, out recData);
            // Succeeds only when the exchange completes and the first reply byte is nonzero.
            if (stat == TXStatus.CompleteOk && recData.GetPayload()[0] != 0)
                return true;
            return false;
        }

        private bool ThisSUCNodeId(byte nodeId, bool sucState, TXOption txOptions, byte capabilities)
        {
            DataPacket recData;
            DataPacket d = AddPayloadToSUCNodeId(nodeId, sucState, txOptions, capabilities);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveSetSucNodeId, d, out recData);
            if (stat == TXStatus.CompleteOk)
            {
                // Success needs a completed exchange and then either the own node id or a first
                // reply byte equal to SucSetSucceeded.
                if (nodeId == _controllerNodeId || (recData.Length >= 1 && recData.GetPayload()[0] == (byte)SetSucReturnValue.SucSetSucceeded))
                    return true;
            }
            return false;
        }

        private bool OtherSUCNodeId(byte nodeId, bool sucState, TXOption txOptions, byte capabilities)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = AddPayloadToSUCNodeId(nodeId, sucState, txOptions, capabilities);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSetSucNodeId, d, ref rData, true);
            // Setting another node as SUC waits for a second packet, and only its first byte being
            // SucSetSucceeded counts as success.
            if (stat == TXStatus.CompleteOk && rData[1].Length >= 1 && rData[1].GetPayload()[0] == (byte)SetSucReturnValue.SucSetSucceeded)
                return true;
            return false;
        }

        private DataPacket AddPayloadToSUCNodeId(byte nodeId, bool sucState, TXOption txOptions, byte capabilities)
        {
            // Payload order shared by both SUC paths: node id, state as 0 or 1, transmit options,
            // capabilities.
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            d.AddPayload(Convert.ToByte(sucState));
            d.AddPayload((byte)txOptions);
            d.AddPayload(capabilities);
            return d;
        }

        /// <summary>
        /// Sets the SUC node id
        /// </summary>
        public bool ZWaveSetSucNodeId(byte nodeId, bool sucState, TXOption txOptions, byte capabilities)
        {
            // _controllerNodeId is zero until EnumerateNodes or ZWaveSetSelfAsSuc has run, so
            // before that every nonzero id goes through the two-packet path.
            if (nodeId == _controllerNodeId)
                return ThisSUCNodeId(nodeId, sucState, txOptions, capabilities);
            return OtherSUCNodeId(nodeId, sucState, txOptions, capabilities);
        }

        /// <summary>
        /// Sends the SUC id to a node
        /// </summary>
        public TXStatus ZWaveSendSucId(byte nodeId, TXOption txOptions)
        {
            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            d.AddPayload((byte)txOptions);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendSucId, d, ref rData, true, DEFAULT_TIMEOUT);
            // The reply's first byte is used only when the second packet holds exactly one byte;
            // otherwise the session status is returned, which can be CompleteOk.
            if (stat == TXStatus.CompleteOk && rData[1].Length == 1)
            {
                return (TXStatus)rData[1].GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Starts or stops removing a node from the network
        /// </summary>
        public NodeStatus ZWaveRemoveNodeFromNetwork(Mode mode)
        {
            DataPacket recData = new DataPacket();
            DataPacket d = new DataPacket();
            d.AddPayload((byte)mode);
            NodeStatus status = NodeStatus.Done;
            // Stopping is sent without waiting for a reply and returns Done or Failed from the
            // send result; other modes wait for a reply and return its first byte, with progress
            // arriving later through RemoveNodeEvent.
            if (mode == Mode.NodeStop)
            {
                bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveRemoveNodeFromNetwork, d);
                if (rsp == false)
                    status = NodeStatus.Failed;
            }
            else
            {
                TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveRemoveNodeFromNetwork, d, out recData, true);
                if (stat != TXStatus.CompleteOk)
                    throw new ApplicationLayerException("CMD_ZWaveREMOVE_NODE_FROM_NETWORK");
                status = (NodeStatus)recData.GetPayload()[0];
            }
            return status;
        }

        /// <summary>
        /// Gets the home id and node id of the controller
        /// </summary>
        public TXStatus ZWaveMemoryGetId(out int homeId, out byte controllerNode)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdMemoryGetId, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_MEMORY_GET_ID");

            byte[] payload = recData.GetPayload();
            // The home id is four big-endian bytes; bytes 0x01 0x02 0x03 0x04 give 0x01020304, and
            // a first byte of 0x80 or more gives a negative int. Byte 4 is the controller's node
            // id.
            homeId = (payload[0] << 24) | (payload[1] << 16) | (payload[2] << 8) | payload[3];
            controllerNode = payload[4];
            return stat;
        }

        /// <summary>
        /// Writes a buffer to the application memory
        /// </summary>
        public void ZWaveMemoryPutBuffer(uint offset, byte[] buffer, uint length)
        {
            // The length is capped at 66 before it is encoded, and offset and length each go out
            // as two big-endian bytes.
            if (length > 66)
                length = 66;

            DataPacket[] rData = new DataPacket[2];
            DataPacket d = new DataPacket();
            // Only the low 16 bits of offset are sent; an offset of 0x0123 becomes the bytes 0x01
            // and 0x23.
            d.AddPayload((byte)(offset >> 8));
            d.AddPayload((byte)(offset & 0xFF));
            d.AddPayload((byte)(length >> 8));
            d.AddPayload((byte)(length & 0xFF));
            d.AddPayload(buffer);
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdMemoryPutBuffer, d, ref rData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_MEMORY_PUT_BUFFER");
        }

        /// <summary>
        /// Reads a buffer from the application memory
        /// </summary>
        public byte[] ZWaveMemoryGetBuffer(uint offset, byte len)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            // Offset as two big-endian bytes followed by the byte count; the reply payload is
            // returned as read.
            d.AddPayload((byte)(offset >> 8));
            d.AddPayload((byte)(offset & 0xFF));
            d.AddPayload(len);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdMemoryGetBuffer, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_MEMORY_GET_BUFFER");
            return recData.GetPayload();
        }

        /// <summary>
        /// Reads a byte from the application memory
        /// </summary>
        public byte ZWaveMemoryGetByte(uint offset)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload((byte)(offset >> 8));
            d.AddPayload((byte)(offset & 0xFF));
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdMemoryGetByte, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_MEMORY_GET_BYTE");
            return recData.GetPayload()[0];
        }

        /// <summary>
        /// Writes a byte to the application memory
        /// </summary>
        public TXStatus ZWaveMemoryPutByte(uint offset, byte value)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload((byte)(offset >> 8));
            d.AddPayload((byte)(offset & 0xFF));
            d.AddPayload(value);
            // Unlike the other memory methods, this returns the session status instead of throwing
            // on failure.
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdMemoryPutByte, d, out recData);
            return stat;
        }

        /// <summary>
        /// Resets the controller to default and enumerates the nodes again
        /// </summary>
        public void ZWaveSetDefault()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveSetDefault, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveSET_DEFAULT");
            // After a reset the controller's network changes, so the table is rebuilt at once;
            // this blocks and throws if any enumeration request fails.
            EnumerateNodes();
        }

        /// <summary>
        /// Sets the RF receive mode
        /// </summary>
        public void ZWaveSetRFReceiveMode(byte mode)
        {
            DataPacket d = new DataPacket();
            d.AddPayload(mode);
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveSetRFReceiveMode, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_ZWaveSET_RF_RECEIVE_MODE");
        }

        /// <summary>
        /// Sets the RF power level
        /// </summary>
        public byte ZWaveRFPowerLevelSet(byte powerLevel)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload(powerLevel);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveRFPowerLevelSet, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveRF_POWER_LEVEL_SET");
            // Returns byte 0 of the reply without interpreting it.
            return recData.GetPayload()[0];
        }

        /// <summary>
        /// Locks the routes to a node
        /// </summary>
        public void ZWaveLockRoutes(byte nodeId)
        {
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            // Sent without waiting for a reply; only a failed send throws.
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdLockRouteResponse, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_LOCK_ROUTE_RESPONSE");
        }

        /// <summary>
        /// Signals that a replication command has been received
        /// </summary>
        public void ZWaveReplicationReceiveComplete()
        {
            DataPacket d = new DataPacket();
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveReplicationCommandComplete, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_ZWaveREPLICATION_COMMAND_COMPLETE");
        }

        /// <summary>
        /// Gets the SUC node id
        /// </summary>
        public byte ZWaveGetSucNodeId()
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetSucNodeId, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveGET_SUC_NODE_ID");
            return recData.GetPayload()[0];
        }

        /// <summary>
        /// Starts or stops adding a node to the network
        /// </summary>
        public NodeStatus ZWaveAddNodeToNetwork(Mode mode)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload((byte)mode);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveAddNodeToNetwork, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveADD_NODE_TO_NETWORK:" + mode.ToString());
            // The first reply byte is returned as a NodeStatus; later progress of the add
            // operation arrives through DataPacketRX_CF and AddNodeEvent.
            return (NodeStatus)recData.GetPayload()[0];
        }

        /// <summary>
        /// Stops the learn mode
        /// </summary>
        public void ZWaveStopLearnMode()
        {
            DataPacket d = new DataPacket();
            d.AddPayload((byte)Mode.NodeStop);
            // Stops by sending Mode.NodeStop on the add node command without waiting for a reply,
            // unlike ZWaveAddNodeToNetwork.
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveAddNodeToNetwork, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_ZWaveADD_NODE_TO_NETWORK");
        }

        /// <summary>
        /// Starts or stops a controller change
        /// </summary>
        public NodeStatus ZWaveControllerChange(ControllerChangeMode mode)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload((byte)mode);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveControllerChange, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveCONTROLLER_CHANGE");
            // Controller change and new primary progress comes back on the same callback branch as
            // add node, so both end in AddNodeEvent.
            return (NodeStatus)recData.GetPayload()[0];
        }

        /// <summary>
        /// Starts or stops creating a new primary controller
        /// </summary>
        public NodeStatus ZWaveCreateNewPrimaryCtrl(CreateNewPrimaryControllerMode mode)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload((byte)mode);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveCreateNewPrimary, d, out recData, true);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveCREATE_NEW_PRIMARY");
            return (NodeStatus)recData.GetPayload()[0];
        }

        /// <summary>
        /// Turns the learn mode on or off
        /// </summary>
        public bool ZWaveSetLearnMode(bool learnMode)
        {
            DataPacket d = new DataPacket();
            d.AddPayload(Convert.ToByte(learnMode));
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveSetLearnMode, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_ZWaveSET_LEARN_MODE");
            // Returns true or throws, never false; completion comes later through the learn mode
            // callback, which rebuilds the node table on Done.
            return rsp;
        }

        /// <summary>
        /// Sets the node information of the controller
        /// </summary>
        public void ZWaveSetNodeInformation(byte listening, byte generic, byte specific, byte[] nodeParameter)
        {
            if (nodeParameter == null)
            {
                throw new ArgumentNullException("nodeParm");
            }

            DataPacket d = new DataPacket();
            d.AddPayload(listening);
            d.AddPayload(generic);
            d.AddPayload(specific);
            // The parameter count goes out as a single byte, so nodeParameter must hold fewer than
            // 256 bytes for it to match.
            d.AddPayload((byte)nodeParameter.Length);
            d.AddPayload(nodeParameter);
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdSerialApiApplNodeInformation, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_SERIAL_API_APPL_NODE_INFORMATION");
        }

        /// <summary>
        /// Sends the node information of the controller to a destination
        /// </summary>
        public TXStatus ZWaveSendNodeInformation(byte destination, TXOption txOptions)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload(destination);
            d.AddPayload((byte)txOptions);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveSendNodeInformation, d, out recData, true);
            if (stat == TXStatus.CompleteOk)
            {
                // The transmit result is byte 0 of the single reply; a failed exchange returns the
                // session status.
                return (TXStatus)recData.GetPayload()[0];
            }
            return stat;
        }

        /// <summary>
        /// Gets the protocol info of a node
        /// </summary>
        public Node ZWaveGetNodeProtocolInfo(byte nodeId)
        {
            return ZWaveGetNodeProtocolInfo(nodeId, false);
        }

        /// <summary>
        /// Gets the protocol info of a node, optionally checking whether it is virtual
        /// </summary>
        public Node ZWaveGetNodeProtocolInfo(byte nodeId, bool checkIfVirtual)
        {
            DataPacket recData;
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            // A failed request throws, so callers inside DataPacketRX_CF and EnumerateNodes abort
            // their handling when the controller does not answer.
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetNodeProtocolInfo, d, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveGET_NODE_PROTOCOL_INFO");

            byte[] payload = recData.GetPayload();
            bool isVirtual = false;
            // The virtual check is one more request and only reports true on a bridge library.
            if (checkIfVirtual)
                isVirtual = ZWaveIsVirtualNode(nodeId);

            // The six reply bytes fill the node's info fields in order; command classes are null
            // here, so callers copy them in from their own payloads.
            return new Node(nodeId, 
                            payload[0], 
                            payload[1], 
                            payload[2], 
                            payload[3],
                            payload[4],
                            payload[5],
                            null,
                            isVirtual);
        }


        /// <summary>
        /// This mehod removes a failed node. The node consuming process is completed 
        /// when the MSG_COMPLETED command is received from the controller. This command
        /// may however outreach the MAX_INTERVAL_BETWEEN_RETRANSMISSIONS defined in the 
        /// RS-232 library. On systems not supporting real time propoerties, the 
        /// MAX_INTERVAL_BETWEEN_RETRANSMISSIONS should be increased to e.g. 30 seconds 
        /// </summary>
        public DataPacket[] ZWaveRemoveFailedNodeId(byte nodeId)
        {
			DataPacket[] data = new DataPacket[2];

		    // Data is the same as given in the request callback firstpart of the last callback
			DataPacket p = new DataPacket();
            p.AddPayload(nodeId);
            // Waits up to TIMEOUT for the variable sequence of replies and callbacks; the filled
            // packets are returned to the caller as they are.
            sessionLayer.RequestWithVariableReturnsAndResponses(DataFrame.CommandType.CmdZWaveRemoveFailedNodeId, p, ref data, new byte[]{1, 2, 4, 5, 8, 16},true, TIMEOUT);

            // data[0] is null when the request failed or no response came in time.
            if (data[0] != null && data[0].GetPayload()[0] == (byte)TXStatus.CompleteOk)
            {
                //Remove node from nodeTable
				try
				{
					// The node leaves the table only when the first packet reports CompleteOk and
					// the second reports NodeRemoved; if the second packet is absent, the caught
					// NullReferenceException returns the packets with the table untouched.
					if (data[1].GetPayload()[0] == (byte)NodeFailedStatus.NodeRemoved)
						if (nodeTable.contains(nodeId))
							nodeTable.remove(nodeId);
				}
				catch (NullReferenceException)
				{
					return data;
				}
            }
            return data;
		}



        /// <summary>
        /// This method returns a value indicating whether the supplied node is failed
        /// </summary>
        public bool ZWaveIsFailedNode(byte nodeId)
        {
            DataPacket data;
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveIsFailedNode, d, out data);
            if (stat!=TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_ZWaveIS_FAILED_NODE");

            // Any nonzero first byte means the controller considers the node failed.
            return (Convert.ToBoolean(data.GetPayload()[0]));            
        }



        /// <summary>
        /// This method replaces a failed node by a new node. Please note, that the new node must be put in learn mode before calling this method
        /// </summary>
        public bool ZWaveReplaceFailedNode(byte nodeId)
        {
            DataPacket d = new DataPacket();
            d.AddPayload(nodeId);
            // Sent without waiting; the outcome is reported later through NodeFailedEvent by the
            // replace failed node branch of DataPacketRX_CF.
            bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveReplaceFailedNode, d);
            if (rsp == false)
                throw new ApplicationLayerException("CMD_ZWaveReplaceFailedNode");
            return rsp;
        }



        /// <summary>
        /// Set the Clock setting
        /// </summary>
        public void ClockSet(Time time)
        {
			if (time == null)
			{
				throw new ArgumentNullException("time");
			}
            DataPacket recData;
            DataPacket data = new DataPacket();
            // The clock commands use weekday, hour and minute as one byte each in that order.
            data.AddPayload(time.weekday);
            data.AddPayload(time.hour);
            data.AddPayload(time.minute);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdClockSet,data, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_CLOCK_SET");
        }



        /// <summary>
        /// Get the current Clock setting
        /// </summary>
        public Time ClockGet()
        {
            DataPacket data;
            DataPacket d = new DataPacket();
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdClockGet,d,out data);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_CLOCK_GET");
            byte[] payload = data.GetPayload();
			// The reply's first three bytes are read back in the same weekday, hour, minute order.
			return new Time(payload[0], payload[1], payload[2]);
        }



        /// <summary>
        /// Compare the current clock setting with the transfered time
        /// </summary>
        public bool ClockCompare(Time time)
        {
			if (time == null)
			{
				throw new ArgumentNullException("time");
			}
            DataPacket recData;
            DataPacket data = new DataPacket();
            data.AddPayload(time.weekday);
            data.AddPayload(time.hour);
            data.AddPayload(time.minute);
            TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdClockCompare,data, out recData);
            if (stat != TXStatus.CompleteOk)
                throw new ApplicationLayerException("CMD_CLOCK_CMP");
            byte[] payload = recData.GetPayload();
            // A nonzero first reply byte is returned as true.
            return Convert.ToBoolean(payload[0]);
        }



        /// <summary>
        /// Returns the chip type.
        /// </summary>
        public ChipType ChipType()
        {
            // Returns the value cached by EnumerateNodes, zero until the init data carried chip
            // bytes.
            return (ChipType)chipType;
        }



        /// <summary>
        /// Returns the chip revision.
        /// </summary>
        public byte ChipRev()
        {
            return chipRev;
        }



        /// <summary>
        /// Returns the serial API version of this controller.
        /// </summary>
        public byte SerialApiVersion()
        {
            return serialAPIver;
        }


        /// <summary>
        /// This method programs the NodeID and HomeID received from a primary controller
        /// </summary>
        public bool ZWaveStoreHomeId(int homeId, byte nodeId)
        {
			DataPacket d = new DataPacket();
			// The home id goes out big-endian, matching how ZWaveMemoryGetId reads it back;
			// 0x0A0B0C0D becomes 0x0A, 0x0B, 0x0C, 0x0D followed by the node id. The send result
			// is returned without throwing.
			d.AddPayload((byte)(homeId >> 24));
			d.AddPayload((byte)(homeId >> 16));
			d.AddPayload((byte)(homeId >> 8));
			d.AddPayload((byte)homeId);
			d.AddPayload(nodeId);
			return sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdStoreHomeId, d);
        }



        /// <summary>
        /// This method stores node info in the library memory map
        /// </summary>
        public TXStatus ZWaveStoreNodeInfo(byte nodeId, Node nodeInfo)
        {
			if (nodeInfo == null)
			{
				throw new ArgumentNullException("nodeInfo");
			}
			DataPacket[] data = new DataPacket[2];
			DataPacket d = new DataPacket();

			// Node id then the six info bytes in the same order ZWaveGetNodeProtocolInfo passes
			// them to the Node constructor.
			d.AddPayload(nodeId);
            d.AddPayload(nodeInfo.Capability);
			d.AddPayload(nodeInfo.Security);
			d.AddPayload(nodeInfo.Reserved);
            d.AddPayload(nodeInfo.Basic);
            d.AddPayload(nodeInfo.Generic);
            d.AddPayload(nodeInfo.Specific);

            // The result is byte 0 of the second packet when the exchange completes.
            TXStatus stat = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdStoreNodeInfo, d, ref data);
            if (stat == TXStatus.CompleteOk)
            {
                return (TXStatus)data[1].GetPayload()[0];
            }
            // OTHERWISE FAILED
            return stat; 
		}

		#region Slave/CommandClass support
        /// <summary>
        /// Controller bridging send request
        /// </summary>
        public TXStatus ZWaveSendSlaveNodeInformation(byte sourceId, byte destinationId, TXOption txOptions)
        {
            return ZWaveSendSlaveNodeInformation(sourceId, destinationId, txOptions, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Controller bridging send request
        /// </summary>
        public TXStatus ZWaveSendSlaveData(byte sourceId, byte destinationId, byte[] data, TXOption txOptions)
        {
            return ZWaveSendSlaveData(sourceId, destinationId, data, txOptions, TIMEOUT);
        }

        /// <summary>
        /// Controller bridging send request
        /// </summary>
        public TXStatus ZWaveSendSlaveData(byte sourceId, byte destinationId, byte[] data, TXOption txOptions, int timeout)
        {
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

            TXStatus r;

            // On libraries other than the bridge, nothing is sent and CompleteOk is returned, so
            // callers cannot tell a skipped send from a delivered one by the status alone.
            if (libraryType.lib == Library.ControllerBridgeLib)
            {
			    DataPacket[] rData = new DataPacket[2];
			    DataPacket d = new DataPacket();

			    d.AddPayload(sourceId);
			    d.AddPayload(destinationId);
                d.AddPayload((byte)data.Length);
                d.AddPayload(data);
                d.AddPayload((byte)txOptions);
                r = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendSlaveData, d, ref rData,true, timeout);
			    if (r == TXStatus.CompleteOk)
			    {
					byte[] payload = rData[1].GetPayload();
					return (TXStatus)payload[0];
			    }
            }
            else
                r=TXStatus.CompleteOk;

            return r;
        }

        /// <summary>
        /// Controller bridging send request
        /// </summary>
        public TXStatus ZWaveSendSlaveNodeInformation(byte sourceId, byte destinationId, TXOption txOptions, int timeout)
        {
            TXStatus r;

            // Same bridge-only rule as ZWaveSendSlaveData: other libraries get CompleteOk with
            // nothing sent.
            if (libraryType.lib == Library.ControllerBridgeLib)
            {
                DataPacket[] rData = new DataPacket[2];
                DataPacket d = new DataPacket();

                d.AddPayload(sourceId);
                d.AddPayload(destinationId);
                d.AddPayload((byte)txOptions);
                r = sessionLayer.RequestWithMultipleResponses(DataFrame.CommandType.CmdZWaveSendSlaveNodeInfo, d, ref rData, true, timeout);
                if (r == TXStatus.CompleteOk)
                {
                    byte[] payload = rData[1].GetPayload();
                    return (TXStatus)payload[0];
                }
            }
            else
                r=TXStatus.CompleteOk;

            return r;
        }

        /// <summary>
        /// Sets the learn mode of a virtual node
        /// </summary>
        public bool ZWaveSetSlaveLearnMode(byte node, byte mode)
        {
            // Returns false both for non-bridge libraries and for failed exchanges; otherwise a
            // nonzero first reply byte means success, and the result of the learn process comes
            // through SlaveEvent.
            if (libraryType.lib == Library.ControllerBridgeLib)
            {
                DataPacket recData;
			    DataPacket d = new DataPacket();
                d.AddPayload(node);
                d.AddPayload(mode);
                TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveSetSlaveLearnMode,d, out recData, true);
                if (stat == TXStatus.CompleteOk)
                {
                    byte[] payload = recData.GetPayload();
                    return !(payload[0] == 0);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the information for this virtual node
        /// </summary>
        public void ZWaveSetSlaveNodeInformation(byte nodeId, byte listening, byte generic, byte specific, byte[] nodeParameter)
        {
            if (nodeParameter == null)
            {
                throw new ArgumentNullException("nodeParameter");
            }

            // On non-bridge libraries this returns without sending and without an error.
            if (libraryType.lib == Library.ControllerBridgeLib)
            {
			    DataPacket d = new DataPacket();

			    d.AddPayload(nodeId);
			    d.AddPayload(listening);
			    d.AddPayload(generic);
			    d.AddPayload(specific);
                d.AddPayload((byte)nodeParameter.Length);
                d.AddPayload(nodeParameter);
                bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdSerialApiSlaveNodeInfo, d);
                if (rsp == false)
                {
                    throw new ApplicationLayerException("CMD_SERIAL_API_APPL_SLAVE_NODE_INFO");
                }
            }
        }


        /// <summary>
        /// Returns the list of virtual nodes as a bitmask
        /// </summary>
        public NodeMask ZWaveGetVirtualNodes()
        {
			NodeMask virtualNodes;
			
			// Non-bridge libraries get an empty mask, so every node reads as not virtual without a
			// request.
			if (libraryType.lib == Library.ControllerBridgeLib)
			{
		        DataPacket recData;
			    DataPacket d = new DataPacket();
                TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetVirtualNodes, d, out recData);
			    if (stat != TXStatus.CompleteOk)
                {
				    throw new ApplicationLayerException("CMD_ZWaveGET_VIRTUAL_NODES");
                }

                // NodeMask copies the reply only when it is exactly 29 bytes long; any other
                // length leaves the mask empty.
                virtualNodes = new NodeMask(recData.GetPayload());
            }
            else
            {
                virtualNodes = new NodeMask();
            }
            return virtualNodes;
        }



        /// <summary>
        /// Returns a value indicating whether the node is a virtual node. 
        /// If the library is not a bridge controller library, this method returns false.
        /// </summary>
        public bool ZWaveIsVirtualNode(byte nodeId)
        {
            if (libraryType.lib == Library.ControllerBridgeLib)
            {
                DataPacket recData;
				DataPacket d = new DataPacket();

			    d.AddPayload(nodeId);
                TXStatus stat = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdZWaveIsVirtualNode,d, out recData);
                if (stat != TXStatus.CompleteOk)
                {
                    throw new ApplicationLayerException("CMD_ZWaveIS_VIRTUAL_NODE");
                }

                byte[] payload = recData.GetPayload();
                // A nonzero first reply byte marks the node as virtual; a failed exchange throws.
                return !(payload[0] == 0);
            }
            else
                return false;
		}
		#endregion

		/// <summary>
        /// This method enables/disables promiscuous mode
        /// </summary>
        public bool ZWaveSetPromiscuousMode(bool enable)
        {
            // Only the installer library accepts this; others return false with nothing sent, and
            // on the installer library the mode goes out as 0xFF or 0x00.
            if (libraryType.lib == Library.InstallerLib)
            {
                DataPacket d = new DataPacket();
                if (enable)
                    d.AddPayload((byte)0xFF);
                else
                    d.AddPayload((byte)0x00);

                bool rsp = sessionLayer.RequestWithNoResponse(DataFrame.CommandType.CmdZWaveSetPromiscuousMode, d);
                if (rsp == false)
                {
                    throw new ApplicationLayerException("CMD_ZWAVE_SET_PROMISCUOUS_MODE");
                }
                return true;
            }
            return false;
        }



        /// <summary>
        /// This command is used to put the serial interface in self wavetest mode. 
        /// </summary>
        public byte ZWaveTest(byte testCmd, ushort testDelay, byte testPayloadLength, int testCount, TXOption testTXOptions, byte maxLength, byte[] testNodeMask)
        {
			if (testNodeMask == null)
			{
				throw new ArgumentNullException("testNodeMask");
			}

			DataPacket rData;
			DataPacket sData = new DataPacket();
			sData.AddPayload(testCmd);
			// A test command of 0 sends only that byte; any other value adds delay, payload
			// length, count, options and the node mask.
			if (testCmd > 0)
			{
				sData.AddPayload((byte)((testDelay >> 8) & 0xFF));
				sData.AddPayload((byte)(testDelay & 0xFF));
				sData.AddPayload(testPayloadLength);
				// Delay and count go out as two big-endian bytes each, so only the low 16 bits of
				// testCount are sent; a count of 300 becomes 0x01 and 0x2C.
				sData.AddPayload((byte)((testCount >> 8) & 0xFF));
				sData.AddPayload((byte)(testCount & 0xFF));
				sData.AddPayload((byte)testTXOptions);
				sData.AddPayload((byte)(testNodeMask.Length));
				sData.AddPayload(testNodeMask);
			}
			TXStatus r = sessionLayer.RequestWithResponse(DataFrame.CommandType.CmdSerialApiTest,sData, out rData, true);
			// A failed exchange returns 2; otherwise byte 0 of the reply. Test results arrive
			// separately through TestEvent.
			if (r != TXStatus.CompleteOk)
			{
                return 2;
			}
			else
			{
				byte[] payload = rData.GetPayload();
				return payload[0];
			}
        }

		#region D Boolean Properties to reflect state
        public bool SlaveApi
        {
            get {
					return slaveApi; 
				 }
        }
        public bool SlaveController 
        {
            get {
					return slaveController; 
				 }
        }
        // Represents if the controller is entering new network
        private bool _controllerChange;

        /// <summary>
        /// These four flags are local state only and send nothing to the device; setting one true
        /// clears the other three so at most one is true, while setting one false leaves the others
        /// unchanged.
        /// </summary>
        public bool ControllerChange
        {
            get {return _controllerChange;}
            set 
            {
                _controllerChange = value;        
                if (value)
                {
                    _newPrimary = false;
                    _removeNode = false;
                    _addNode = false;
                }
            }
        }

        // Represents if the controller is entering new primary role
        private bool _newPrimary;
        public bool NewPrimary
        {
            get {return _newPrimary;}
            set {
                    _newPrimary = value;
                    if (value)  
                    {
                        _controllerChange = false;
                        _removeNode = false;
                        _addNode = false;
                    }
                }
        }

        // Represents if the controller is removing a node from network
        private bool _removeNode;
        public bool RemoveNode
        {
            get {return _removeNode;}
            set 
                {
                    _removeNode = value;        
                    if (value)  
                    {
                        _newPrimary = false;
                        _controllerChange = false;
                        _addNode = false;
                    }
                }
        }
        // Represents if the controller is adding a node to network
        private bool _addNode;
        public bool AddNode
        {
            get { return _addNode; }
            set 
                {
                    _addNode = value;
                    if (value)
                    {
                        _newPrimary = false;
                        _removeNode = false;
                        _controllerChange = false;
                    }
                }
        }

        public bool NodeIdServerPresent
        {
            get 
            {
                // All capability properties read byte 0 of the controller capabilities response, and
                // they return false until one has been received.
                return (ctrlCapabilities != null && ((byte)CtrlCapabilities.NODEID_SERVER_PRESENT & ctrlCapabilities[0]) != 0);
            }
        }

        public bool ControllerIsRealPrimary
        {
            get
            {
                return (ctrlCapabilities != null && ((byte)CtrlCapabilities.IS_REAL_PRIMARY & ctrlCapabilities[0]) != 0);
            }
        }

        public bool ControllerIsSis
        {
            get
            {
                // Needs both the SUC bit and the node id server bit in byte 0; a capability byte
                // of 0x14 sets both and gives true, while 0x10 alone gives false.
                if (ControllerIsSuc && NodeIdServerPresent)
                    return true;
                else
                    return false;
            }
        }

        public bool ControllerOnOtherNetwork
        {
            get
            {
                return (ctrlCapabilities != null && ((byte)CtrlCapabilities.ON_OTHER_NETWORK & ctrlCapabilities[0]) != 0);
            }
        }

        public bool ControllerIsSuc
        {
            get
            {
                return (ctrlCapabilities != null && ((byte)CtrlCapabilities.IS_SUC & ctrlCapabilities[0]) != 0);
            }
        }

        public bool IsRealTimeSystem
        {
            get {return sessionLayer.IsReady;}
        }

        /// <summary>
        /// Reads the cache set by ZWaveVersion, so it reflects the last successful version request.
        /// </summary>
        public Library LibraryType
        {
            get { return libraryType.lib;} 
        }

        public string LibraryVersion
        {
            get { return libraryType.ver;} 
        }
		#endregion

#region CLASSES
        /// <summary>
        /// Bitmask in which id n maps to bit (n - 1) mod 8 of byte (n - 1) / 8. The default
        /// constructor leaves the array null, and the bit methods index it directly, so Store or
        /// the sized constructor must run first.
        /// </summary>
        public class NodeBitmask
        {
            private byte[] mask;

            public NodeBitmask()
            {
                mask = null;
            }

            public NodeBitmask(byte length)
            {
                if (length > 0)
                    mask = new byte[length];
                else
                    return;
            }

            public int Length
            {
                get
                {
                    if (mask != null)
                        return mask.Length;
                    else
                        return 0;
                }
            }

            public byte[] Get()
            {
                return mask;
            }

            public byte Get(byte nodeId)
            {
                return mask[nodeId >> 3];
            }

            /// <summary>
            /// When no array exists yet, one of the input's length is allocated; then mask.Length
            /// bytes are copied from the input.
            /// </summary>
            public void Store(byte[] array)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (mask == null)
                    mask = new byte[array.Length];
                // Copy the values
                for (int i=0; i < mask.Length; i++)
                {
                    mask[i] = array[i];
                }
            }


            // This method sets a bit in a node mask
            public void ZWaveNodeMaskSetBit(byte nodeId)
            {
                if (nodeId < 1)
                {
                    return;
                }
                // Ids are shifted to start at 0, so id 10 sets bit 1 of byte 1; id 0 is ignored.
                nodeId--;
                mask[nodeId >> 3] |= (byte)(1 << (nodeId & 0x7));
            }


            // This method clears a bit in a node mask
            public void ZWaveNodeMaskClearBit(byte nodeId)
            {
                if (nodeId < 1)
                {
                    return;
                }
                nodeId--;
                mask[nodeId >> 3] &= (byte)(~(1 << (nodeId & 0x7)));
            }


            // This method checks if a bit in a node mask is set
            public bool ZWaveNodeMaskNodeIn(byte nodeId)
            {
                byte sh;

                if (nodeId < 1)
                {
                    return false;
                }
                nodeId--;
                // The shift is the id's position within its byte after subtracting one; id 19
                // tests bit 2 of byte 2.
                sh = (byte)(nodeId & 0x7);
                if (((mask[nodeId >> 3] >> sh) & 1) != 0)
                    return true;
                else
                    return false;
            }


            // This method checks if there are bits set in a node mask
            public bool ZWaveNodeMaskBitsIn()
            {
                // A null array counts as having no bits set.
                if (mask != null)
                {
                    for (int i = 0; i < mask.Length; i++)
                    {
                        if (mask[i] != 0)
                            return true;
                    }
                }
                return false;
            }

            // This method clears all bits in a node mask
            public void ZWaveNodeMaskClear()
            {
                if (mask != null)
                {
                    for (int i = 0; i < mask.Length; i++)
                    {
                        mask[i] = 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Fixed mask of 29 bytes covering node ids 1 to 232, with the same id-to-bit mapping as
        /// NodeBitmask but with range checks.
        /// </summary>
        public class NodeMask
        {
            const int NODEMASK_LENGTH = 29;

            byte[] nodeMask;

            public NodeMask()
            {
                nodeMask = new byte[NODEMASK_LENGTH];
            }

            public NodeMask(byte[] _nodeMask)
            {
                if (_nodeMask == null)
                {
                    throw new ArgumentNullException("_nodeMask");
                }

                if (nodeMask == null)
                {
                    nodeMask = new byte[NODEMASK_LENGTH];
                }
                // An input of any other length is ignored and leaves all bits clear, so a short or
                // long reply reads as no nodes.
                if (_nodeMask.Length == NODEMASK_LENGTH)
                {
                    for (int i=0; i < NODEMASK_LENGTH; i++)
                    {
                        nodeMask[i] = _nodeMask[i];
                    }
                }
            }

            /* Clear the entire mask */
            public void Clear()
            {
                for (int i = 0; i < NODEMASK_LENGTH; i++)
                {
                    nodeMask[i] = 0;
                }
            }
            
            /* Check if node present */
            public bool Get(int nodeId)
            {
                // Ids outside 1 to 232 return false instead of indexing out of range; id 232 tests
                // bit 7 of byte 28.
                if ((nodeId > 0) && (nodeId <=(NODEMASK_LENGTH*8)) && (nodeMask[(nodeId-1)>>3] & (1 << ((nodeId-1) & 0x07))) != 0)
                    return true;
                else
                    return false;
            }

            /* Set single node mask */
            public bool Set(int nodeId, bool value)
            {
                // Returns false and changes nothing for ids outside 1 to 232; the byte casts
                // cannot lose bits within that range.
                if ((nodeId > 0) && (nodeId <= (NODEMASK_LENGTH*8)))
                {
                    if (value)
                        nodeMask[((byte)nodeId - 1) >> 3] |= (byte)(1 << (((byte)nodeId - 1) & 0x07));
                    else
                        nodeMask[((byte)nodeId - 1) >> 3] &= (byte)(~(1 << (((byte)nodeId - 1) & 0x07)));
                    return true;
                }
                else
                    return false;
            }
        }

    /// <summary>
    /// Wraps a Hashtable keyed by boxed int node ids; every method takes int, so byte ids are
    /// widened before boxing, which matters because a boxed byte and a boxed int with the same
    /// value are different hashtable keys.
    /// </summary>
    private class NodeTable{
        private Hashtable nodeTable;

        public NodeTable(int initialSize)
        {
            nodeTable = new Hashtable(initialSize);
        }

        public void clear()
        {
            nodeTable.Clear();
        }

        /// <summary>
        /// The returned array is a copy in hashtable order, which does not follow node id order.
        /// </summary>
        public Node[] getList()
        {
            Node[] n = new Node[this.nodeTable.Count];
            this.nodeTable.Values.CopyTo(n,0);
            return n;
        }

        /// <summary>
        /// Returns null for ids that are not present.
        /// </summary>
        public Node get(int nid)
        {
            return (Node)nodeTable[nid];
        }

        public void remove(int nid)
        {
            nodeTable.Remove(nid);
        }

        public void add(Node node)
        {
            if (node == null)
                return;
            
            // Adding an id that is already present replaces the stored node instead of throwing,
            // which lets callbacks overwrite provisional entries; a null node is ignored.
            if (nodeTable.Contains((int)(node.Id)))
                nodeTable.Remove((int)(node.Id));

            nodeTable.Add((int)(node.Id), node);
        }

        public bool contains(int nid)
        {
            return nodeTable.Contains(nid);
        }

        public int size()
        {
            return nodeTable.Count;
        }
    }
#endregion CLASSES

#region PRIVATES

		
        private delegate void DataPacketReceivedDelegate(DataFrame.CommandType cmd, DataPacket packet);

        #region Helper methods for Assembly Loading
        // This method extracts the interface with name interfaceName implementd by a class in an assembly
        private static object FindInterface(Assembly assembly, string interfaceName)
        {
            // Returns an instance of the first type, in the order GetTypes lists them, that
            // implements an interface with the given simple name; the namespace is not compared,
            // the type needs a public parameterless constructor, and null comes back when nothing
            // matches.
            foreach (Type type in assembly.GetTypes())
            {
                for (int j = 0; j < type.GetInterfaces().Length; j++)
                {
                    if (type.GetInterfaces()[j].Name.Equals(interfaceName))
                    {
                        return assembly.CreateInstance(type.FullName);
                    }
                }
            }
            return null;
        }

        // This method resolves problem with not being able to enumerate an enum
        private static Enum[] GetValues(Type enumType)
        {
            // The public static fields of an enum type are exactly its named members, so reading
            // them by reflection lists every defined value; a type that is not an enum throws
            // ArgumentException.
            if (enumType.BaseType == typeof(System.Enum))
            {
                FieldInfo[] fi = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

                Enum[] result = new Enum[fi.Length];

                for (int i = 0; i < fi.Length; i++)
                    result[i] = (Enum)fi[i].GetValue(null);

                return result;
            }
            throw new ArgumentException("enumType parameter is not a System.Enum");
        }
        #endregion
#endregion PRIVATES
    }
}
