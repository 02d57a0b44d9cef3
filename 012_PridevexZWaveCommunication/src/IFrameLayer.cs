namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// Sits between the session layer and the transport, writing and reading whole frames.
	/// </summary>
	public interface IFrameLayer
	{
		/// <summary>
		/// Opens the frame layer.
		/// </summary>
		/// <param name="transportLayer">The transport layer.</param>
		/// <param name="connectionString">The connection string.</param>
		void Open(ITransportLayer transportLayer, string connectionString);

		/// <summary>
		/// Close the frame layer.
		/// </summary>
		void Close();

		/// <summary>
		/// Writes a frame to the frame layer.
		/// </summary>
		/// <param name="frame">The frame to write.</param>
		/// <returns>
		/// <para>true  - if the write was successfull.	</para>
		/// <para>false - if no ACK was received on the write.	</para>
		/// </returns>
		bool Write(DataFrame frame);

		/// <summary>
		/// Assign a callback handler to the FrameLayer
		/// </summary>
		/// <param name="handler">The callback handler</param>
		void SetCallbackHandler(IFrameLayerAsyncCallback handler);

		/// <summary>
		/// Retrieves Statistics for the specific frame layer.
		/// </summary>
		/// <returns>The Statistics.</returns>
		FrameStatistics GetStatistics();

		/// <summary>
		/// Enables or disables tracing of frames.
		/// </summary>
		/// <param name="enable">Enable if true - Disable if false.</param>
		void EnableTracing(bool enable);
	}
}
