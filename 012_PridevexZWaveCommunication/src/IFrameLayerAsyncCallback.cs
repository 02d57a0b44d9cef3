namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// Implemented by the session layer and set through SetCallbackHandler; frames arrive on the
	/// frame layer's receive path.
	/// </summary>
	public interface IFrameLayerAsyncCallback
	{
		/// <summary>
		/// This callback is invoked when a frame is received from the frame layer.
		/// </summary>
		/// <param name="frame">the received frame.</param>
		void FrameReceived(DataFrame frame);
	}
}
