namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// A generic interface for accessing the Z-Wave controller. This layer offers an abstract version
    /// of the access to the controller so that any connection medium can easily be plugged into the stack.
    /// (i.e. the library is likely to ship with a simple Com port interface. It would then be possible
    /// to write a similar interface for a USB mechanism and plug this into the stack to get USB-enabled
    /// PC applications). In general, the transport interface will handle opening the communication medium,
    /// receiving and transmitting data and closing it again. All calls must be blocking
    /// and all methods are synchronous.
    /// </summary>
    public interface ITransportLayer
    {
        /// <summary>
        /// Opens the communication medium.
        /// </summary>
        /// <param name="connectionString">A connection string to be used i.e. to determine which 
        /// COM port to use</param>
        void Open(
            string connectionString
            );

        /// <summary>
        /// Causes the communication medium to be closed.
        /// </summary>
        void Close(
            );

        /// <summary>
        /// Is to be used by the frame layer to read data from the communication medium. This is a 
        /// blocking call that will not return until the medium is closed or there have been
        /// bytes read from it.
        /// </summary>
        /// <param name="buffer">A preallocated buffer with a length indicating
        /// the maximum amount of data that fits the buffer.</param>
        /// <returns>The amount of data bytes actually read. 0 = no data, -1 = error;</returns>
        int Read(
            byte[] buffer
            );

        /// <summary>
        /// Gives the transport layer the data from a preallocated buffer and returns error if that
        /// was impossible for some reason.
        /// </summary>
        /// <param name="buffer">The buffer of data to transmit</param>
        /// <returns>The amount of data bytes actually transmitted. 0 = no data, -1 = error.</returns>
        int Write(
            byte[] buffer
            );

        /// <summary>
        /// Gives information on the status of the communication link.
        /// </summary>
        /// <returns>Wether or not the transport layer is open.</returns>
        bool IsOpen();

        /// <summary>
        /// Gets some statistics on the transport configuration
        /// </summary>
        /// <returns>Statistics for the transport layer.
        /// Statistics that the transport layer does not track should be reported as 0.
        /// </returns>
        TransportStatistics GetStatistics();
    }
}
