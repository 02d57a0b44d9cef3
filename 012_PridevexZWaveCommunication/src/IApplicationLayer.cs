using System;
using System.Collections;

namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// LearnModes
	/// </summary>
	public enum LearnMode : int
	{
		Unknown				=0x00,
		Started				=0x01,
		Done				=0x06,
		Failed				=0x07,
		/// <summary>
		/// Deleted shares this one value for both outcomes, so a 0x80 result alone cannot tell
		/// whether the node left or joined the network.
		/// </summary>
		Deleted				=0x80		///< Flags both Deleted and Added nodes.
	}

	/// <summary>
	/// NodeFailedReturnValue
	/// </summary>
	public enum NodeFailedReturnValue : int
	{
		/// <summary>
		/// Zero means the removal was started; every non-zero value is a distinct single-bit reason
		/// it was refused, so a result can be tested bit by bit.
		/// </summary>
		FailedNodeRemoveStarted	= 0,
		NotPrimaryController	= 0x02,
		NoCallbackFunction		= 0x04,
		FailedNodeNotFound		= 0x08,
		FailedNodeRemoveProcessBusy= 0x10,
		FailedNodeRemoveFail	= 0x20
	}

	/// <summary>
	/// NodeFailedStatus
	/// </summary>
	public enum NodeFailedStatus : int
	{
		/// <summary>
		/// These values arrive as callback status codes from the controller and are matched by
		/// number, so none may be renumbered.
		/// </summary>
		NodeOk					= 0x0,
		NodeRemoved				= 0x1,
		NodeNotRemoved			= 0x2,
		NodeReplace 			= 0x3,
		NodeReplaceDone			= 0x4,
		NodeReplaceFailed		= 0x5
	}
	/// <summary>
	/// Mode
	/// </summary>
	/// <remarks>Note that this enum is also used by ZWave.h, and values must thus be equal to the constant there.</remarks>
	public enum Mode : int
	{
		/// <summary>
		/// The numeric values cross the serial link and must match the controller's constants, so
		/// adding or reordering members changes the wire protocol.
		/// </summary>
		None=0,					///< Only used to disable and modes.
		NodeAny=0x1,			///< Allow both controller and slaves to be added or make the vital controler role move?
		NodeController=0x2,		///< Add or remove a Controller
		NodeSlave=0x3,			///< Add or remove a Slave
		/// <summary>
		/// NodeExisting has no comment of its own; its meaning is set by the controller constant it
		/// must equal.
		/// </summary>
		NodeExisting=0x4,		
		NodeStop=0x5,			///< Disable Add or Remove mode.
		NodeStopFailed=0x6		///< Stop a failed node remove operation.
	}

	/// <summary>
	/// NodeStatus
	/// </summary>
	public enum NodeStatus : int
	{
		/// <summary>
		/// Done and Failed share their numbers (0x06, 0x07) with LearnMode, so code comparing raw
		/// status bytes sees the same values in both enums.
		/// </summary>
		Unknown					=0x00,
		LearnReady				=0x01,
		NodeFound				=0x02,
		AddingRemovingSlave	    =0x03,
		AddingRemovingController=0x04,
		ProtocolDone			=0x05,	///< Only used by the Add node callback.
		Done					=0x06,
		Failed					=0x07
	}

	/// <summary>
	/// SetSucReturnValue
	/// </summary>
	/// <remarks>Note that this enum is also used by ZWave.h, and values must thus be equal to the constant there.</remarks>
	public enum SetSucReturnValue : int
	{
		/// <summary>
		/// SucUndefined is only a local starting value; a real reply is always 0x5 or 0x6.
		/// </summary>
		SucUndefined			=0x00,	///< Value used internally. Wont be returned by ZW_SetSUC. 
		SucSetSucceeded			=0x5,	///< SUC function where succesfully activated.
		SucSetFailed			=0x6	///< SUC function where not activated. 
	}

	/// <summary>
	/// RequestNeighbor
	/// </summary>
	public enum RequestNeighbor : int
	{
		None					=0x00,	///< No neighbor update in progress.
		/// <summary>
		/// The update codes start at 0x21 rather than 1, so a zero result means no update is
		/// running, not a failed one.
		/// </summary>
		UpdateStarted			=0x21,	///< The controller has begun to request neighbors from a node. This could take some time to complete. In the meantime the routetable information is marked as unknown.
		UpdateDone				=0x22,	///< The controller is done updating routing info for the requested node. The update includes routing info and optional upper routing tables. Any NEWLY found neighbors are to be added to the controllers routing tables at this point.
		UpdateFailed			=0x23	///< The controller failed to update routing info for the selected node, and has not requested any upper routing.
	}

	/// <summary>
	/// ReceiveStatus
	/// </summary>
	/// <remarks>Note that this struct is also used by ZWave.h, and values must thus be equal to the constant there.</remarks>
	public enum ReceiveStatus : int
	{
									// Bit definition for rx_status parameter
		RoutedBusy    = 0x1,		///< When routed was busy at the intermediate node
		LowPower      = 0x2,		///< Received at low output power level
		/// <summary>
		/// Mask covers bits 2 and 3; AND the status with Mask and compare to Single, Broad or
		/// Multi. Example: 0x0E &amp; 0x0C = 0x08, a multicast frame that also has LowPower set.
		/// </summary>
		Mask		  = 0x0c,		///< The received frame is...
		/// <summary>
		/// Single is zero, so it cannot be tested as a flag; a plain HasFlag(Single) is true for
		/// any value.
		/// </summary>
		Single		  = 0x0,		///< ...single cast.
		Broad		  = 0x4,		///< ...broad cast.
		Multi		  = 0x8  		///< ...multi cast.
	}

	/// <summary>
	/// Suc
	/// </summary>
	public enum Suc : int
	{
		/// <summary>
		/// These are result codes compared for equality, not flags, even though they are small
		/// numbers.
		/// </summary>
		UpdateDone		=0x00,
		UpdateAbort		=0x01,
		UpdateWait		=0x02,
		UpdateDisabled	=0x03,
		UpdateOverflow	=0x04
	}

	/// <summary>
	/// TXOption
	/// </summary>
	public enum TXOption : int
	{	
		/// <summary>
		/// Options are bit flags and are ORed together; example: Acknowledge | AutoRoute = 0x05.
		/// </summary>
		TransmitOptionNone		=0x00,
		TransmitOptionAcknowledge=0x01,		///< Request acknowledge from destination node.
		TransmitOptionAutoRoute	=0x04,
		TransmitOptionLowPower	=0x02,
		TransmitOptionNoRoute	=0x10,		///< Reserved. Use for internal routines only, do not use for application.
		TransmitOptionNoRetransmit=0x40		///< Do not retransmit packet even if MAC layer fail
	}

	/// <summary>
	/// TXStatus
	/// </summary>
	public enum TXStatus : int
	{
		/// <summary>
		/// CompleteOk is zero, so default(TXStatus) reads as success when no reply was filled in.
		/// </summary>
		CompleteOk				= 0x00,		///< Will only be TransmitCompleteOk if the TransmitOption TransmitOptionAcknowledge = 1
		CompleteNoAcknowledge	= 0x01,		///< Will only be TransmitCompleteNoAcknowledge if the TransmitOption TransmitOptionAcknowledge = 1
		CompleteFail			= 0x02,
		/// <summary>
		/// These are plain status codes, not flags, although CompleteNoRoute happens to be a single
		/// bit.
		/// </summary>
		CompleteNoRoute			= 0x04,
		NoAcknowledge			= 0x05,
		ResMissing				= 0x06
	
	}

	/// <summary>
	/// Library
	/// </summary>
	public enum Library : int
	{
		/// <summary>
		/// Values follow the controller's library type byte, so they are compared as numbers.
		/// </summary>
		NoLib						=0x00,
		ControllerStaticLib			=0x01,
		ControllerLib				=0x02,
		SlaveEnhancedLib			=0x03,
		SlaveLib					=0x04,
		InstallerLib				=0x05,
		SlaveRoutingLib				=0x06,
		ControllerBridgeLib			=0x07
	}
	/// <summary>
	/// VersionInfoType
	/// </summary>
	public struct VersionInfoType
	{
		/// <summary>
		/// Both fields are internal, so code outside this assembly can copy this struct but not
		/// read or set its values.
		/// </summary>
		internal string			ver;
		internal Library		lib;								
	}

	/// <summary>
	/// ZWStatistics
	/// </summary>
	public struct ZWStatistics
	{
		/// <summary>
		/// All counters are internal ints, so code outside this assembly gets only a copy it cannot
		/// read field by field.
		/// </summary>
		internal		int	bytesTransmitted;					///< Total number of bytes transmitted.
		internal		int	bytesReceived;						///< Total number of bytes received.
		internal		int	transmittedAcks;					///< Total number of ACKs transmitted.
		internal		int	transmittedNaks;					///< Total number of NAKs transmitted.
		internal		int	receivedAcks;						///< Total number of ACKs received.
		internal		int	receivedNaks;						///< Total number of NAKs received.
		internal		int	transmittedFrames;					///< Total number of data frames transmitted.
		internal		int	receivedFrames;						///< Total number of data frames received.
		internal		int	retransmittedFrames;				///< Total number of data frames retransmitted.
		internal		int	droppedFrames;						///< Total number of data frames dropped.
		internal		int	transmittedPackets;					///< Total number of packets transmitted to protocol module.
		internal		int	receivedPackets;					///< Total number of packets received from protocol module.
		internal		int	duplicatePackets;					///< Total number duplicate packets.
		internal		int	asyncPackets;						///< Total number of asynchronous packets.
		internal		int	receiveTimeouts;					///< Receive timeouts.
	}

	/// <summary>
	/// SlaveLearnMode
	/// </summary>
	public enum SlaveLearnMode : int
	{
		/// <summary>
		/// Modes are passed as a byte to ZWaveSetSlaveLearnMode, so these values fix what goes on
		/// the link.
		/// </summary>
		VirtualSlaveLearnModeDisable	= 0,	///< Disable learn mode.
		VirtualSlaveLearnModeEnable		= 1,	///< Enable learn mode. Wait for learn complete callbacks from slave.
		VirtualSlaveLearnModeAdd		= 2,	///< Enable learn mode. Assign nodeRange and call callback when done learning.
		VirtualSlaveLearnModeRemove		= 3,	///< Disable learn mode and remove node range.
	}

	/// <summary>
	/// Status values reported while a virtual slave is being assigned.
	/// </summary>
	public enum SlaveLearnStatus : int
	{
		AssignComplete					=0x00,
		AssignNodeIdDone				=0x01,
		AssignRangeInfoUpdate			=0x02
	}
	/// <summary>
	/// ZWaveRediscoveryNeeded
	/// </summary>
	public enum ZWaveRediscoveryNeededReturnValue : int
	{
		/// <summary>
		/// Plain result codes; 0x02 and 0x03 are not defined here, so an unmatched value must be
		/// handled separately.
		/// </summary>
		Done					= 0,
		Abort					= 0x01,
		LostFailed				= 0x04,
		LostAccepted			= 0x05
	}

	/// <summary>
	/// Summary description for IApplicationLayer.
	/// </summary>
	public interface IApplicationLayer
	{
		/// <summary>
		/// Opens the application layer.
		/// </summary>
		/// <param name="transportLayerLibrary">The name of the transport layer library to use.</param>
		/// <param name="connectionString">The connection string.</param>
		void Open(string transportLayerLibrary, string connectionString);

		/// <summary>
		/// Close the application layer.
		/// </summary>
		void Close();

		/// <summary>
		/// Returns the SessionLayer interface
		/// </summary>
		ISessionLayer GetSessionLayer { get; }

		/// <summary>
		/// Returns the FrameLayer interface
		/// </summary>
		/// <returns>FrameLayer interface</returns>
		IFrameLayer GetFrameLayer();

		/// <summary>
		/// Returns the TransportLayer interface
		/// </summary>
		ITransportLayer GetTransportLayer { get; }

		/// <summary>
		/// Gets frame layer statistics.
		/// </summary>
		ZWStatistics GetStatistics();

		/// <summary>
		/// Events are raised from the layer's receive path, so handlers should not block it.
		/// </summary>
		event EventHandler<ApplicationCommandEventArgs> ApplicationCommandEvent;
		
		event EventHandler<ApplicationSlaveCommandEventArgs> ApplicationSlaveCommandEvent;

		event EventHandler<UnknownCommandEventArgs> UnknownCommandEvent;

		event EventHandler<AddNodeEventArgs> AddNodeEvent;

		event EventHandler<RemoveNodeEventArgs> RemoveNodeEvent;

		event EventHandler<RequestNodeInfoEventArgs> RequestNodeInfoEvent;

		event EventHandler<UpdateEventArgs> UpdateEvent;

		event EventHandler<NodeFailedEventArgs> NodeFailedEvent;

		event EventHandler<SlaveEventArgs> SlaveEvent;
		
		event EventHandler<TestEventArgs> TestEvent;

		/// <summary>
		/// Get the Node list (slower than EnumerateNodes, but guaranteed to be up to date)
		/// </summary>
		Node[] GetAllNodes();

		/// <summary>
		/// EnumerateNodes is the faster list the GetAllNodes summary contrasts with, so it may be
		/// out of date.
		/// </summary>
		Node[] EnumerateNodes();

		/// <summary>
		/// Asks the controller for one node's protocol info rather than reading a cached list.
		/// </summary>
		Node ZWaveGetNodeProtocolInfo(Byte nodeId);

		/// <summary>
		/// Get a Node from the controller node list
		/// In this case, GetNode returns a node if it is present.
		/// </summary>
		/// <param name="nodeId">The node id.</param>
		Node GetNode(byte nodeId);

		/// <summary>
		/// Check if a node is present. NB! Reads directly from the chip, so it is guaranteed to return a node that is present
		/// </summary>
		/// <param name="id">The node id.</param>
		bool IsNodePresent(byte id);

		/// <summary>
		/// Returns the number of Nodes.
		/// </summary>
		int GetNodeCount {get;}

		/// <summary>
		/// Return the ZWave Chip type
		/// </summary>
		ChipType ChipType();

		Byte ChipRev();
		Byte SerialApiVersion();
		
		/// <summary>
		/// Return the ZWave Version
		/// </summary>
		VersionInfoType ZWaveVersion();

		/// <summary>
		/// Send data to a node
		/// </summary>
		/// <param name="nodeId">node ID to send data to.</param>
		/// <param name="data">Payload.</param>
		/// <param name="txOptions">transmit options.</param>
		/// <param name="timeout">operation timeout when waiting for response</param>
		TXStatus ZWaveSendData(byte nodeId, byte[] data, TXOption txOptions, int timeout);

		/// <summary>
		/// Send data to a node
		/// </summary>
		/// <param name="nodeId">node ID to send data to.</param>
		/// <param name="data">Payload.</param>
		/// <param name="txOptions">transmit options.</param>
		TXStatus ZWaveSendData(byte nodeId, byte[] data, TXOption txOptions);

		/// <summary>
		/// Sends on behalf of a virtual slave, with sourceId as the slave node.
		/// </summary>
		TXStatus ZWaveSendSlaveData(byte sourceId, byte destinationId, byte[] data, TXOption txOptions, int timeout);
		ZWaveRediscoveryNeededReturnValue ZWaveRediscoveryNeeded(byte nodeId);
		
		TXStatus ZWaveSendSlaveData(byte sourceId, byte destinationId, byte[] data, TXOption txOptions);

		/// <summary>
		/// Send data to a list of nodes
		/// </summary>
		/// <param name="nodeIdList">list of node IDs to send data to.</param>
		/// <param name="data">Payload.</param>
		/// <param name="txOptions">transmit options.</param>
		TXStatus ZWaveSendDataMulti(ArrayList nodeIdList, byte[] data, TXOption txOptions);

		/// <summary>
		/// Meta send data to be delivered to a controller
		/// </summary>
		/// <param name="nodeId">node ID to send data to.</param>
		/// <param name="data">Payload.</param>
		/// <param name="txOptions">transmit options.</param>
		/// <param name="timeout">operation timeout when waiting for response</param>
		TXStatus ZWaveSendDataMeta(byte nodeId, byte[] data, TXOption txOptions, int timeout);

		/// <summary>
		/// Meta send data to be delivered to a controller
		/// </summary>
		TXStatus ZWaveSendDataMeta(byte nodeId, byte[] data, TXOption txOptions);

		/// <summary>
		/// Stops a send that is still in progress; it returns nothing, so callers learn the result
		/// through the send itself.
		/// </summary>
		void ZWaveSendDataAbort();

		/// <summary>
		/// Pass Mode.NodeStop to end add mode again; the controller stays in add mode until then.
		/// </summary>
		NodeStatus ZWaveAddNodeToNetwork(Mode mode);
		/// <summary>
		/// Setup networkwide controller swap
		/// Request promotion to SUC / Primary mode. Or just leave the net.
		/// </summary>
		NodeStatus ZWaveControllerChange(ControllerChangeMode mode);
		NodeStatus ZWaveCreateNewPrimaryCtrl(CreateNewPrimaryControllerMode mode);
		TXStatus ZWaveAssignSucReturnRoute(byte destinationNodeId);
		TXStatus ZWaveAssignReturnRoute(byte sourceNodeId, byte destinationNodeId);
		TXStatus ZWaveDeleteReturnRoute(byte sourceNodeId);
		TXStatus ZWaveDeleteSucReturnRoute(byte sourceNodeId);
		TXStatus ZWaveSendSucId(byte nodeId, TXOption txOptions);
		bool ZWaveEnableSuc(bool enable, byte capabilities);
		bool ZWaveIsFailedNode(byte nodeId);
		/// <summary>
		/// homeId and controllerNode are set through out parameters even when the status is not
		/// CompleteOk.
		/// </summary>
		TXStatus ZWaveMemoryGetId(out int homeId, out byte controllerNode);
		/// <summary>
		/// length is given separately from buffer, so it may be smaller than the array.
		/// </summary>
		void ZWaveMemoryPutBuffer(uint offset, byte[] buffer, uint length);
		TXStatus ZWaveMemoryPutByte(uint offset, byte value);
		
		/// <summary>
		/// len is a byte, so one read returns at most 255 bytes.
		/// </summary>
		byte[] ZWaveMemoryGetBuffer(uint offset, byte len);
		byte ZWaveMemoryGetByte(uint offset);
		/// <summary>
		/// Like add mode, remove mode lasts until it is called with Mode.NodeStop.
		/// </summary>
		NodeStatus ZWaveRemoveNodeFromNetwork(Mode mode);
		TXStatus ZWaveReplicationSend(byte nodeId, byte[] data, TXOption txOptions);
		TXStatus ZWaveRequestNetworkUpdate();

		TXStatus ZWaveRequestNodeInfo(byte nodeId);

		RequestNeighbor ZWaveRequestNodeNeighborUpdate(byte nodeId);

		TXStatus ZWaveSendNodeInformation(byte destination, TXOption txOptions);

		void ZWaveSetDefault();

		/// <summary>
		/// Set Learn Mode.
		/// </summary>
		/// <param name="learnMode">Set learn mode</param>
		/// <remarks>Remember to reset learn mode when done, errors are not returned through the ApplicationLayer interface.</remarks>
		bool ZWaveSetLearnMode(bool learnMode);

		bool ZWaveSetSelfAsSuc(bool sucState, byte capabilities, out byte suc);
		bool ZWaveSetSucNodeId(byte nodeId, bool sucState, TXOption txOptions, byte capabilities);
		
		/// <summary>
		/// Get the capabilities of the controller
		/// false if the controller is a slave controller
		/// </summary>
		/// <param name="slaveController">Controller type: Slave/Master</param>
		byte[] ZWaveGetControllerCapabilities(out bool slaveController);

		/// <summary>
		/// Get the Serial API Cabilities of the controller
		/// </summary>
		byte[] ZWaveSerialApiGetCapabilities();
		
		/// <summary>
		/// Get the Serial Commands supported by the controller
		/// </summary>
		string ZWaveSupportedSerialCmds();
		
		/// <summary>
		/// Check whether a spec. serial command is supported or not
		/// </summary>
		bool IsSupportedSerialCmd(byte CommandId);
		
		/// <summary>
		/// Set the transmit timeout and the ACK timeout
		/// </summary>
		byte[] ZWaveSerialApiSetTimeout(byte acknowledgeTimeout, byte timeout);

		void ZWaveSerialApiSoftReset();

		/// <summary>
		/// Returns the nodeid of the current SUC
		/// </summary>
		byte ZWaveGetSucNodeId();

		/// <summary>
		/// Results come back as raw packets rather than a NodeFailedReturnValue, so callers decode
		/// the status bytes themselves.
		/// </summary>
		DataPacket[] ZWaveRemoveFailedNodeId(Byte nodeId);

		bool ZWaveReplaceFailedNode(Byte nodeId);

		void ZWaveSetRFReceiveMode(byte mode);

		byte ZWaveRFPowerLevelSet(byte powerLevel);

		void ZWaveLockRoutes(byte nodeId);

		void ZWaveReplicationReceiveComplete();

		void ZWaveSetNodeInformation(byte listening, byte generic, byte specific, byte[] nodeParameter);

		void ZWaveStopLearnMode();

		bool NodeIdServerPresent { get; }

		bool ControllerIsRealPrimary { get; }

		bool ControllerIsSis { get; }

		bool ControllerOnOtherNetwork { get; }

		bool ControllerIsSuc { get; }

		bool IsRealTimeSystem { get; }

		Library LibraryType { get; }

		string LibraryVersion { get; }

		/// <summary>
		/// Get the Node list (slower than EnumerateNodes, but guaranteed to be up to date)
		/// </summary>
		Node[] NodeList { get; }

		bool ZWaveStoreHomeId(int homeId, byte nodeId);

		TXStatus ZWaveStoreNodeInfo(byte nodeId, Node nodeInfo);

		TXStatus ZWaveSendSlaveNodeInformation(byte sourceId, byte destinationId, TXOption txOptions, int timeout);

		TXStatus ZWaveSendSlaveNodeInformation(byte sourceId, byte destinationId, TXOption txOptions);

		bool ZWaveSetSlaveLearnMode(byte node, byte mode);

		void ZWaveSetSlaveNodeInformation(byte nodeId, byte listening, byte generic, byte specific, byte[] nodeParameter);

		bool ZWaveIsVirtualNode(byte nodeId);

		bool ZWaveSetPromiscuousMode(bool enable);

        /// <summary>
        /// testNodeMask selects the target nodes as a bit mask.
        /// </summary>
        byte ZWaveTest(byte testCmd, ushort testDelay, byte testPayloadLength, int testCount, TXOption testTXOptions,
                       byte maxLength, byte[] testNodeMask);
    }
}
