namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Represents an exception from the application layer.
    /// </summary>
    public class ApplicationLayerException : System.Exception
    {
        public ApplicationLayerException()
        {
        }

        public ApplicationLayerException(string describe) : base(describe)
        {
        }

        public ApplicationLayerException(string describe, System.Exception innerException) : base(describe, innerException)
        {
        }
    }

    /// <summary>
    /// Represents an exception from the frame layer.
    /// </summary>
    public class FrameLayerException : System.Exception
    {
        public FrameLayerException()
        {
        }

        public FrameLayerException(string describe) : base(describe)
        {
        }

        public FrameLayerException(string describe, System.Exception innerException) : base(describe, innerException)
        {
        }
    }
}
