namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// Will be called whenever an Asynchroneous operation has been detected.
	/// </summary>
	public interface ISessionLayerAsyncCallback
	{
		/// <summary>
		/// Receives packets that no pending request claimed, such as unsolicited controller
		/// callbacks.
		/// </summary>
		void DataPacketReceived(DataFrame.CommandType cmd, DataPacket packet);
	}
}
