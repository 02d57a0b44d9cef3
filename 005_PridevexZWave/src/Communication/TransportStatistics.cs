using System;

namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Holds statistics for received and transmitted data
    /// </summary>
    public class TransportStatistics
    {
        /// <summary>
        /// Both counters are plain int fields with no overflow check, so they wrap past
        /// int.MaxValue; neither is synchronized between threads.
        /// </summary>
        int transmittedBytes = 0;   // Holds how many bytes the transport layer has transmitted
        int receivedBytes = 0;      // Holds how many bytes the transport layer has received

        /// <summary>
        /// Default constructor
        /// </summary>
        public TransportStatistics()
        {
        }

        /// <summary>
        /// Constructor that takes a TransportStatistics object as argument
        /// </summary>
        /// <param name="stats">TransportStatistics objects to copy</param>
        public TransportStatistics(TransportStatistics stats)
        {            
            // A null source is rejected up front instead of failing with a NullReferenceException
            // on the field reads below.
            if(stats == null)
            {
                throw new ArgumentNullException("stats");
            }
            
            // The copy is a snapshot of the source's counters and does not follow later changes to
            // it.
            TransmittedBytes = stats.transmittedBytes;
            ReceivedBytes = stats.receivedBytes;
        }
        
        /// <summary>
        /// Gets or sets the Transmissed bytes
        /// </summary>
        public int TransmittedBytes
        {
            get
            {
                return transmittedBytes;
            }
            set
            {
                transmittedBytes = value;
            }
        }

        /// <summary>
        /// Gets or sets the Received bytes
        /// </summary>
        public int ReceivedBytes
        {
            get
            {
                return receivedBytes;
            }
            set
            {
                receivedBytes = value;
            }
        }
    }
}
