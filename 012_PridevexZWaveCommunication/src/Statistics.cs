/*
 * Holds plain integer counters for the frame and session layers, with copy constructors that take
 * a snapshot. SessionLayer.GetStatistics copies its counters inside lock(stats), so a caller gets
 * values from one moment and can read them without holding the lock.
 */
namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Counters of the frame layer; updated under a lock on the instance.
    /// </summary>
    public class FrameStatistics
    {
        public int transmittedAcks;
        public int transmittedNaks;
        public int receivedAcks;
        public int receivedNaks;
        public int transmittedFrames;
        public int receivedFrames;
        public int retransmittedFrames;
        public int droppedFrames;

        public FrameStatistics()
        {
        }

        /// <summary>
        /// Copies field by field; the caller holds the lock on the source, so no counter in the
        /// copy is from before an update while another is from after it.
        /// </summary>
        public FrameStatistics(FrameStatistics stats)
        {
            transmittedAcks = stats.transmittedAcks;
            transmittedNaks = stats.transmittedNaks;
            receivedAcks = stats.receivedAcks;
            receivedNaks = stats.receivedNaks;
            transmittedFrames = stats.transmittedFrames;
            receivedFrames = stats.receivedFrames;
            retransmittedFrames = stats.retransmittedFrames;
            droppedFrames = stats.droppedFrames;
        }
    }

    /// <summary>
    /// Counters of the session layer; updated under a lock on the instance.
    /// </summary>
    public class SessionStatistics
    {
        /// <summary>
        /// Raised once for each frame handed to the frame layer, whether or not that write reported
        /// success.
        /// </summary>
        public int transmittedPackets;
        public int receivedPackets;
        public int duplicatePackets;
        /// <summary>
        /// Frames not paired with the pending request and passed to the async handler;
        /// receivedPackets counts every frame, so the difference is the frames that went to a
        /// request.
        /// </summary>
        public int asyncPackets;
        /// <summary>
        /// Raised once for each request whose wait ran past its timeout.
        /// </summary>
        public int receiveTimeouts;

        public SessionStatistics()
        {
        }

        public SessionStatistics(SessionStatistics stats)
        {
            transmittedPackets = stats.transmittedPackets;
            receivedPackets = stats.receivedPackets;
            duplicatePackets = stats.duplicatePackets;
            asyncPackets = stats.asyncPackets;
            receiveTimeouts = stats.receiveTimeouts;
        }
    }
}
