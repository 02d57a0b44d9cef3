/*
 * Frames Z-Wave serial traffic over a pluggable ITransportLayer: outgoing DataFrames are written
 * and kept for resending, and incoming bytes go one at a time through a state machine that
 * rebuilds frames and answers each with ACK or NAK. Open must be called first; it opens the
 * transport, creates a stopped retransmission timer and starts a high-priority receive thread,
 * returning only once that thread signals it is running. Write pushes each frame on a shared stack
 * and arms a two-second timer. An incoming ACK pops the top entry, while a NAK, a timeout or a
 * newly received valid frame resends it until its retry count reaches the limit. The stack and
 * transport writes are guarded by a lock on the instance, most counters by a lock on the
 * statistics object, and complete frames go to the handler given to SetCallbackHandler.
 */
using System;
using System.Collections;
using System.Threading;
using System.IO.Ports;
using System.Resources;
using System.Reflection;
using Pridevex.ZWave.Logging;

namespace Pridevex.ZWave.Communication
{
    public class FrameLayer : IFrameLayer, IDisposable
    {

        #region FrameReceiveState
        /// <summary>
        /// States of the byte parser in ParseRawData, in wire order: hunt for SOF, then length,
        /// type, command, payload and checksum; a byte that does not fit sends it back to
        /// FRS_SOF_HUNT.
        /// </summary>
        private enum FrameReceiveState : byte
        {
            FRS_SOF_HUNT = 0,
            FRS_LENGTH,
            FRS_TYPE,
            FRS_COMMAND,
            FRS_DATA,
            FRS_CHECKSUM,
            FRS_RX_TIMEOUT,
        };
        /// <summary>
        /// Delay before an unacknowledged frame is resent; both Write and CheckRetransmission rearm
        /// the one-shot timer with it.
        /// </summary>
        private const int ACK_WAIT_TIME = 2000; // 2000ms = 2s described in ZWPG.
        /// <summary>
        /// Resends allowed per frame: a frame is sent once by Write and then resent at most three
        /// times, being popped and counted as dropped right after the third resend.
        /// </summary>
        private const int MAX_RETRANSMISSION = 3; //described in ZWPG
        #endregion

        #region TransmittedDataFrame
        /// <summary>
        /// Pairs an outgoing frame with the number of counted resends made so far, which starts at
        /// zero.
        /// </summary>
        private class TransmittedDataFrame
        {
            public int retries;
            public DataFrame frame;

            public TransmittedDataFrame(DataFrame frame)
            {
                this.frame = frame;
            }
        };
        #endregion

        /// <summary>
        /// Bounds on the length byte; a length outside 3..88 is discarded and the parser goes back
        /// to hunting for SOF.
        /// </summary>
        private const byte MAX_FRAME_SIZE = 88;
        private const byte MIN_FRAME_SIZE = (3);

        private ThreadPriority receivePriority = ThreadPriority.Highest;
        private ITransportLayer transportLayer;
        private Thread receiveThread;
        private IFrameLayerAsyncCallback callbackHandler;

        private bool active = false;
        private ManualResetEvent threadStarted = new ManualResetEvent(false);
        private Timer retransmissionTimeoutTimer;
        private FrameReceiveState parserState;
        private DataFrame currentDataFrame;
        /// <summary>
        /// Unacknowledged frames; only the top entry is ever resent or removed, so with several
        /// pending the most recently written one is handled first.
        /// </summary>
        private Stack retransmissionStack = new Stack();
        private FrameStatistics stats;
        private ZWaveLogging log = ZWaveLogging.GetInstance("FrameLayer", false);
        ResourceManager resourceManager = 
            new ResourceManager("ZWave.Properties.Resources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Open the FrameLayer
        /// </summary>
        /// <param name="transportLayer">switch to the specific ITransportLayer</param>
        /// <param name="connectionString">specific connection parameter, e.g., port name for serial, SerialAPIInterface.exe for tcp</param>
        public void Open(ITransportLayer transportLayer, string connectionString)
        {
            if (null == transportLayer) //sanity check.
            {
                throw new ArgumentNullException("transportLayer");
            }
            // The wrapper makes single stack operations thread-safe, but steps such as Count
            // followed by Pop still rely on lock(this).
            retransmissionStack = Stack.Synchronized(retransmissionStack);

            this.transportLayer = transportLayer;

            //Open the transport layer used for the communication
            transportLayer.Open(connectionString);

            //Ready and hunting
            parserState = FrameReceiveState.FRS_SOF_HUNT;

            //clear the statistics at first start up.
            stats = new FrameStatistics();

            //create timer
            retransmissionTimeoutTimer = new Timer(new TimerCallback(ReTransmissionTimeOutCallbackHandler), this, Timeout.Infinite, Timeout.Infinite);

            // Start receiveprocess in separate high-priority thread
            active = true;
            // active is already true here because the receive loop ends as soon as it sees false.
            receiveThread = new Thread(new ThreadStart(this.ReceiveThread));
            receiveThread.Priority = receivePriority;
            receiveThread.Start();

            //Wait for receiveThread to start
            threadStarted.WaitOne();
        }

        /// <summary>
        /// Clears active so the receive loop stops after its current Read returns, then closes the
        /// transport and disposes the timer; the receive thread is not joined.
        /// </summary>
        public void Close()
        {
            active = false;
            transportLayer.Close();
            if (null != retransmissionTimeoutTimer)
            {
                retransmissionTimeoutTimer.Dispose();
            }
        }

        /// <summary>
        /// Returns true only when the transport reports writing the whole buffer; a transport
        /// failure is rethrown as FrameLayerException. The frame stays on the stack until an ACK
        /// arrives or its retries run out.
        /// </summary>
        public bool Write(DataFrame frame)
        {
            try
            {
                log.Write(resourceManager.GetString("Transmitted") + frame.ToString());

                //Add message to transmittedQueue;
                TransmittedDataFrame transmittedFrame = new TransmittedDataFrame(frame);
                // Holding the lock across push, write and timer arming keeps the timer callback
                // and the receive thread from resending or popping the frame before it has been
                // written.
                lock (this)
                {
                    retransmissionStack.Push(transmittedFrame);

                    //send bytes
                    byte[] rawdata = frame.GetFrameBuffer();
                    int bytesWritten = transportLayer.Write(rawdata);

                    //Statistics
                    stats.transmittedFrames++;

                    //Start timer
                    retransmissionTimeoutTimer.Change(ACK_WAIT_TIME, Timeout.Infinite);

                    return (bytesWritten == rawdata.Length);
                }
            }
            catch (ITransportLayerException e)
            {
                throw (new FrameLayerException("Error in ITransportLayer: " + e.Message));
            }
        }
        
        #region IFrameLayer Members

        public void SetCallbackHandler(IFrameLayerAsyncCallback handler)
        {
            callbackHandler = handler;
        }
        #endregion

        #region IZeroFrameLayerStatistics Members
        /// <summary>
        /// Builds a new FrameStatistics from stats under the statistics lock, so the caller gets a
        /// separate object rather than the live counters.
        /// </summary>
        public FrameStatistics GetStatistics()
        {
            FrameStatistics statistics;
            lock (stats)
            {
                statistics = new FrameStatistics(stats);
            }
            return statistics;
        }
        #endregion


        /// <summary>
        /// Treats an expired ACK wait as a retry, which resends the top frame, bumps its retry
        /// count and may drop it.
        /// </summary>
        private void ReTransmissionTimeOutCallbackHandler(object handler)
        {
            log.Write(resourceManager.GetString("Retransmission"));

            try
            {
                CheckRetransmission(true);
            }
            catch (Exception)
            {
                // Already logged by CheckRetransmission; there is no caller on this thread.
            }
        }

        /// <summary>
        /// Sends the single ACK byte that answers a received frame whose checksum is valid.
        /// </summary>
        private void TransmitACK()
        {
            log.Write(resourceManager.GetString("TransmitAcknowledge"));
            byte[] ack = { DataFrame.ACK };
            transportLayer.Write(ack);

            //statistics
            lock (stats)
            {
                stats.transmittedAcks++;
            }
        }

        /// <summary>
        /// Sends a single NAK byte when a received checksum fails, asking the other side to resend.
        /// </summary>
        private void TransmitNAK()
        {
            log.Write(resourceManager.GetString("TransmitNoAcknowledge"));
            byte[] nak = { DataFrame.NAK };
            transportLayer.Write(nak);

            //statistics
            lock (stats)
            {
                stats.transmittedNaks++;
            }
        }

        /// <summary>
        /// Resends the top pending frame and then rearms or stops the timer. With isretry false it
        /// only resends, counting nothing and leaving the retry count alone; every shown caller
        /// passes true. Trace: retries goes 1, 2, 3 over three calls, and on the third the frame is
        /// sent and then popped as dropped. Returns true or rethrows.
        /// </summary>
        private bool CheckRetransmission(bool isretry)
        {
            try
            {
                lock (this)
                {
                    if (retransmissionStack.Count > 0)
                    {
                        TransmittedDataFrame transmittedFrame = (TransmittedDataFrame)retransmissionStack.Peek();
                        log.Write(resourceManager.GetString("CheckRetransmission") + transmittedFrame.frame);

                        this.transportLayer.Write(transmittedFrame.frame.GetFrameBuffer());

                        //Statistics
                        if (isretry)
                        {
                            lock (stats)
                            {
                                stats.transmittedFrames++;
                                stats.retransmittedFrames++;
                            }

                            transmittedFrame.retries++;
                            if (transmittedFrame.retries >= MAX_RETRANSMISSION) //drop
                            {
                                retransmissionStack.Pop();
                                lock (stats)
                                {
                                    stats.droppedFrames++;
                                }
                            }
                        }
                    }
                    // Checked again after a possible Pop: the timer keeps running while anything
                    // is pending and is stopped once the stack is empty, so an idle layer gets no
                    // timeouts.
                    if (retransmissionStack.Count > 0)
                    {
                        retransmissionTimeoutTimer.Change(ACK_WAIT_TIME, Timeout.Infinite);
                    }
                    else
                    {
                        retransmissionTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
            catch (Exception)
            {
                
                // The exception is logged and rethrown. On the timer thread the callback handler
                // catches it.
                log.Write(resourceManager.GetString("CheckRetransmissionException"));
                throw;
            }
            return true;
        }

        /// <summary>
        /// Feeds one received byte to the frame state machine; parser state persists between calls.
        /// Outside a frame, lone ACK, NAK and CAN bytes are handled at once. Always returns true.
        /// </summary>
        private bool ParseRawData(byte buffer)
        {
            switch (parserState)
            {
                case FrameReceiveState.FRS_SOF_HUNT:
                    if (DataFrame.SOF == buffer)
                    {
                        parserState = FrameReceiveState.FRS_LENGTH;
                    }
                    else if (DataFrame.ACK == buffer)
                    {
                        lock (stats)
                        {
                            stats.receivedAcks++;
                        }
                        // An ACK is taken to acknowledge the top entry; with nothing pending it is
                        // only counted.
                        lock (this)
                        {
                            if (retransmissionStack.Count > 0)
                            {
                                retransmissionStack.Pop();
                            }
                        }
                        log.Write(resourceManager.GetString("ReceivedAcknowledge"));
                    }
                    else if (DataFrame.NAK == buffer)
                    {
                        lock (stats)
                        {
                            stats.receivedNaks++;
                        }
                        // A NAK resends the top frame at once and counts it as a retry.
                        CheckRetransmission(true);
                        log.Write(resourceManager.GetString("ReceivedNoAcknowledge"));
                    }
                    else if (DataFrame.CAN == buffer)
                    {
                        // CAN is only logged and counted as a drop; the pending frame stays on the
                        // stack and the timer keeps running.
                        log.Write(resourceManager.GetString("ReceivedCancel"));
                        lock (stats)
                        {
                            stats.droppedFrames++;
                        }
                    }
                    break;

                case FrameReceiveState.FRS_LENGTH:
                    if (buffer < MIN_FRAME_SIZE || buffer > MAX_FRAME_SIZE)
                    {
                        parserState = FrameReceiveState.FRS_SOF_HUNT;
                    }
                    else
                    {
                        // Example: length byte 5 creates a DataFrame with 2, what is left after
                        // the type, command and checksum bytes the parser also reads; length byte
                        // 3 gives 0.
                        currentDataFrame = new DataFrame((byte)(buffer - MIN_FRAME_SIZE));
                        parserState = FrameReceiveState.FRS_TYPE;
                    }
                    break;

                case FrameReceiveState.FRS_TYPE:
                    // Only Request and Response types continue; any other byte abandons the frame
                    // without a NAK.
                    currentDataFrame.Type = (DataFrame.FrameType)buffer;
                    if ((DataFrame.FrameType.Request == currentDataFrame.Type) || (DataFrame.FrameType.Response == currentDataFrame.Type))
                    {
                        parserState = FrameReceiveState.FRS_COMMAND;
                    }
                    else
                    {
                        parserState = FrameReceiveState.FRS_SOF_HUNT;
                    }
                    break;

                case FrameReceiveState.FRS_COMMAND:
                    // With no payload expected the frame is already full here, so the next byte is
                    // taken as the checksum.
                    currentDataFrame.Command = (DataFrame.CommandType)buffer;
                    if (currentDataFrame.IsPayloadFull())
                    {   //there is no payload
                        parserState = FrameReceiveState.FRS_CHECKSUM;
                    }
                    else
                    {
                        parserState = FrameReceiveState.FRS_DATA;
                    }
                    break;

                case FrameReceiveState.FRS_DATA:
                    // If AddPayload refuses the byte, the partial frame is abandoned silently,
                    // with no NAK.
                    if (currentDataFrame.AddPayload(buffer))
                    {
                        if (currentDataFrame.IsPayloadFull())
                        {
                            parserState = FrameReceiveState.FRS_CHECKSUM;
                        }

                    }
                    else
                    {
                        parserState = FrameReceiveState.FRS_SOF_HUNT;
                    }

                    break;

                case FrameReceiveState.FRS_CHECKSUM:
                    //we have a new frame!
                    if (currentDataFrame.IsChecksumValid(buffer))
                    {
                        // The ACK goes out before the frame is passed on, so the other side is
                        // answered even if the handler is slow.
                        log.Write(resourceManager.GetString("Received") + currentDataFrame);
                        TransmitACK();
                        // Receiving a valid frame also resends the top of the stack and counts it
                        // as a retry, just as a NAK or a timeout would. This is done before the
                        // frame is handed on, so that a request the callback's caller writes in
                        // answer to it is not resent before its own ACK has had time to come.
                        CheckRetransmission(true);
                        // Runs on the receive thread, so parsing waits until the handler returns;
                        // if no handler was set, this call throws and the receive loop ends.
                        callbackHandler.FrameReceived(currentDataFrame);

                        lock (stats)
                        {
                            stats.receivedFrames++;
                        }
                    }
                    else
                    {
                        // A bad checksum is answered with NAK and the frame is discarded; it is
                        // not counted as received.
                        TransmitNAK();
                    }
                    parserState = FrameReceiveState.FRS_SOF_HUNT; //done, start over waiting for next frame
                    break;


                // This state and any unknown value simply reset the parser to hunting.
                case FrameReceiveState.FRS_RX_TIMEOUT:
                default:
                    parserState = FrameReceiveState.FRS_SOF_HUNT;
                    break;
            }
            return true;
        }

        // Receive loop for incoming traffic from the transport layer
        private void ReceiveThread()
        {
            // Any exception from Read, parsing, CheckRetransmission or the callback ends the loop
            // for good; it is logged and nothing restarts the thread.
            try
            {
                // Each Read fills at most this buffer; bytes are parsed in order, so a frame may
                // span several reads.
                byte[] buf = new byte[100];
                threadStarted.Set(); //inform main thread we are up and running
                while (active)
                {
                    // active is tested only between reads, so Close takes effect once this call
                    // returns.
                    int byteCount = transportLayer.Read(buf);
                    for (int i = 0; i < byteCount; i++)
                    {
                        if (false == ParseRawData(buf[i]))
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                //log the exception
                log.Write(resourceManager.GetString("ReceiveThreadException"));
            }
            finally
            {
                // Logs the ending thread's hash code whether the loop ended through Close or
                // through an exception.
                log.Write(resourceManager.GetString("ReceiveThreadId") + Thread.CurrentThread.GetHashCode());
            }
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Closes first if still open, then releases the start event and the timer; the disposed
        /// flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (active)
                {
                    Close();
                }
                threadStarted.Close();
                if (null != retransmissionTimeoutTimer)
                {
                    retransmissionTimeoutTimer.Dispose();
                }

                disposed = true;

                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        #region IZeroFrameLayerLog Members
        /// <summary>
        /// Turns this layer's log output on or off.
        /// </summary>
        public void EnableTracing(bool enable)
        {
            log.Enable = enable;
        }
        #endregion
    }
}
