using Pridevex.ZWave.Communication;

namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// Pairs each request with the chip's responses and passes packets that do not match a request
	/// to the async callback.
	/// </summary>
	public interface ISessionLayer
	{
		/// <summary>
		/// Retrieves status for the session layer.
		/// </summary>
		bool IsReady { get; }

		/// <summary>
		/// Opens the session layer.
		/// </summary>
		/// <param name="frameLayer">The frame layer to be used.</param>
		/// <param name="transportLayer">The transport layer to be used.</param>
		/// <param name="connectionString">The connection string.</param>
		void Open(IFrameLayer frameLayer, ITransportLayer transportLayer, string connectionString);

		/// <summary>
		/// Close the session layer.
		/// </summary>
		void Close();
		
		/// <summary>
		/// Assign a paketreciever to the FrameLayer
		/// </summary>
		/// <param name="handler">The packet reciever</param>
		void SetCallbackHandler(ISessionLayerAsyncCallback handler);
		
		/// <summary>
		/// Retrieves Statistics for the session layer.
		/// </summary>
		/// <returns>The Statistics.</returns>
		SessionStatistics GetStatistics();
		
		/// <summary>
		/// Requests the zwave chip and does not wait for a return.
		/// </summary>
		/// <param name="cmd">The command type.</param>
		/// <param name="request">The request to send.</param>
		/// <returns>
		/// <para>true  - if the request was send.	</para>
		/// <para>false - if no ACK or NAK was received on the send. 	</para>
		/// </returns>
		bool RequestWithNoResponse(DataFrame.CommandType cmd, DataPacket request);

		/// <summary>
		/// Requests the zwave chip which then returns a response.
		/// </summary>
		/// <param name="cmd">The command type.</param>
		/// <param name="request">The request to send.</param>
		/// <param name="response">The response returned from the request.</param>
		/// <param name="sequenceCheck">check sequence.</param>
		/// <param name="timeout">Timeout of the request</param>
		TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response, bool sequenceCheck, int timeout);
		
		/// <summary>
		/// Requests the zwave chip which then returns a response.
		/// </summary>
		/// <param name="cmd">The command type.</param>
		/// <param name="request">The request to send.</param>
		/// <param name="response">The response returned from the request.</param>
		/// <param name="sequenceCheck">check sequence.</param>
		TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response,
									 bool sequenceCheck);
		/// <summary>
		/// Requests the zwave chip which then returns a response.
		/// </summary>
		/// <param name="cmd">The command type.</param>
		/// <param name="request">The request to send.</param>
		/// <param name="response">The response returned from the request.</param>
		TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response);


		/// <summary>
		/// Request the zwave chip and wait for multiple responses.
		/// </summary>
		/// <param name="cmd">the command to be requested.</param>
		/// <param name="request">The request to send</param>
		/// <param name="responses">Reference to an array of DataPackets.</param>
		TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses);

		/// <summary>
		/// Request the zwave chip and wait for multiple responses.
		/// </summary>
		/// <param name="cmd">the command to be requested.</param>
		/// <param name="request">The request to send</param>
		/// <param name="responses">Reference to an array of DataPackets.</param>
		/// <param name="sequenceCheck">check sequence.</param>
		TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses,
											  bool sequenceCheck);

		/// <summary>
		/// Request the zwave chip and wait for multiple responses.
		/// </summary>
		/// <param name="cmd">the command to be requested.</param>
		/// <param name="request">The request to send</param>
		/// <param name="responses">Reference to an array of DataPackets.</param>
		/// <param name="sequenceCheck">check sequence.</param>
		/// <param name="timeout">Timeout of the request</param>
		TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses,
											  bool sequenceCheck, int timeout);

		/// <summary>
		/// Request the zwave chip and wait for multiple responses.
		/// </summary>
		/// <param name="cmd">the command to be requested.</param>
		/// <param name="request">The request to send</param>
		/// <param name="responses">Reference to an array of DataPackets.</param>
		/// <param name="breakVal">byte value that lets the loop terminate</param>
		/// <param name="sequenceCheck">check sequence.</param>
		/// <param name="timeout">Timeout of the request</param>
		TXStatus RequestWithVariableResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses,
											  byte[] breakVal, bool sequenceCheck, int timeout);

		/// <summary>
		/// Request the zwave chip and wait for multiple responses.
		/// </summary>
		/// <param name="cmd">the command to be requested.</param>
		/// <param name="request">The request to send</param>
		/// <param name="responses">Reference to an array of DataPackets.</param>
		/// <param name="breakVal">byte value that lets the loop terminate</param>
		/// <param name="sequenceCheck">check sequence.</param>
		/// <param name="timeout">Timeout of the request</param>
		TXStatus RequestWithVariableReturnsAndResponses(DataFrame.CommandType cmd, DataPacket request,
														ref DataPacket[] responses, byte[] breakVal, bool sequenceCheck,
														int timeout);
	}
}
