namespace Pridevex.ZWave.Communication
{
	/// <summary>
	/// Represents an exception from the ITransportLayer layer.
	/// </summary>
	public class ITransportLayerException : System.Exception
	{
		/// <summary>
		/// Constructs a new exception.
		/// </summary>
		public ITransportLayerException()
		{
		}

		/// <summary>
		/// Constructs a new exception with a given describtion and inner exception.
		/// </summary>
		/// <param name="describe">A descriptive message about the exception.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public ITransportLayerException(string describe, System.Exception innerException) : base(describe, innerException)
		{
		}

		/// <summary>
		/// Constructs a new exception with a given describtion.
		/// </summary>
		/// <param name="describe">A descriptive message about the exception.</param>
		public ITransportLayerException(string describe) : base(describe)
		{
		}
	}
}
