using System;
using System.Threading;

namespace Pridevex.ZWave.Communication
{
    /// <summary>
    /// Sends one request at a time and pairs the frames that come back with it. A Response frame
    /// with the request's command is one response, as it is. A Request frame (callback) with the
    /// request's command is one response when, with sequence check, its first byte is the
    /// sequence byte appended to the request; that byte is stripped, so the callback's status is
    /// the first payload byte. Every other frame goes unchanged to the async callback handler.
    /// </summary>
    public class SessionLayer : ISessionLayer, IFrameLayerAsyncCallback
    {
        private const int DEFAULT_TIMEOUT = 10000; // (10 sec) Default timeout

        private class PendingRequest
        {
            public DataFrame.CommandType command;
            public bool sequenceCheck;
            public byte sequence;
            public DataPacket[] responses;
            public int count;
            public byte[] breakVal;
            public bool breakOnReturns;
            public bool breakOnResponses;
            public ManualResetEvent done = new ManualResetEvent(false);
        }

        private IFrameLayer frameLayer;
        private ISessionLayerAsyncCallback callbackHandler;
        private SessionStatistics stats = new SessionStatistics();
        private object requestLock = new object();
        private object pendingLock = new object();
        private PendingRequest pending;
        private byte sequenceNumber;
        private bool isOpen;

        public bool IsReady
        {
            get { return isOpen; }
        }

        public void Open(IFrameLayer frameLayer, ITransportLayer transportLayer, string connectionString)
        {
            if (frameLayer == null)
            {
                throw new ArgumentNullException("frameLayer");
            }
            this.frameLayer = frameLayer;
            // The handler must be in place before the frame layer starts receiving.
            frameLayer.SetCallbackHandler(this);
            frameLayer.Open(transportLayer, connectionString);
            isOpen = true;
        }

        public void Close()
        {
            isOpen = false;
            if (frameLayer != null)
            {
                frameLayer.Close();
            }
        }

        public void SetCallbackHandler(ISessionLayerAsyncCallback handler)
        {
            callbackHandler = handler;
        }

        public SessionStatistics GetStatistics()
        {
            lock (stats)
            {
                return new SessionStatistics(stats);
            }
        }

        public bool RequestWithNoResponse(DataFrame.CommandType cmd, DataPacket request)
        {
            lock (requestLock)
            {
                return Write(cmd, request.GetPayload());
            }
        }

        public TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response, bool sequenceCheck, int timeout)
        {
            DataPacket[] responses = new DataPacket[1];
            TXStatus status = Request(cmd, request, responses, sequenceCheck, timeout, null, false, false);
            response = responses[0];
            return status;
        }

        public TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response, bool sequenceCheck)
        {
            return RequestWithResponse(cmd, request, out response, sequenceCheck, DEFAULT_TIMEOUT);
        }

        public TXStatus RequestWithResponse(DataFrame.CommandType cmd, DataPacket request, out DataPacket response)
        {
            return RequestWithResponse(cmd, request, out response, false, DEFAULT_TIMEOUT);
        }

        public TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses)
        {
            return RequestWithMultipleResponses(cmd, request, ref responses, false, DEFAULT_TIMEOUT);
        }

        public TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses, bool sequenceCheck)
        {
            return RequestWithMultipleResponses(cmd, request, ref responses, sequenceCheck, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Completes when responses.Length responses have come.
        /// </summary>
        public TXStatus RequestWithMultipleResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses, bool sequenceCheck, int timeout)
        {
            return Request(cmd, request, responses, sequenceCheck, timeout, null, false, false);
        }

        /// <summary>
        /// Completes when responses.Length responses have come, or earlier at a callback whose
        /// first byte is one of breakVal.
        /// </summary>
        public TXStatus RequestWithVariableResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses, byte[] breakVal, bool sequenceCheck, int timeout)
        {
            return Request(cmd, request, responses, sequenceCheck, timeout, breakVal, false, true);
        }

        /// <summary>
        /// Completes when responses.Length responses have come, or earlier at a Response frame or a
        /// callback whose first byte is one of breakVal.
        /// </summary>
        public TXStatus RequestWithVariableReturnsAndResponses(DataFrame.CommandType cmd, DataPacket request, ref DataPacket[] responses, byte[] breakVal, bool sequenceCheck, int timeout)
        {
            return Request(cmd, request, responses, sequenceCheck, timeout, breakVal, true, true);
        }

        /// <summary>
        /// Sends the request and waits for its responses. The responses that came are left in the
        /// array also when the wait times out.
        /// </summary>
        private TXStatus Request(DataFrame.CommandType cmd, DataPacket request, DataPacket[] responses, bool sequenceCheck,
                                 int timeout, byte[] breakVal, bool breakOnReturns, bool breakOnResponses)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            if (responses == null)
            {
                throw new ArgumentNullException("responses");
            }

            lock (requestLock)
            {
                PendingRequest p = new PendingRequest();
                p.command = cmd;
                p.sequenceCheck = sequenceCheck;
                p.responses = new DataPacket[responses.Length];
                p.breakVal = breakVal;
                p.breakOnReturns = breakOnReturns;
                p.breakOnResponses = breakOnResponses;

                DataPacket packet = new DataPacket(request.GetPayload());
                if (sequenceCheck)
                {
                    // 0 means "no callback" to the controller, so the sequence runs 1..255.
                    sequenceNumber = (byte)(sequenceNumber == 0xFF ? 1 : sequenceNumber + 1);
                    p.sequence = sequenceNumber;
                    packet.AddPayload(p.sequence);
                }

                lock (pendingLock)
                {
                    pending = p;
                }
                try
                {
                    if (!Write(cmd, packet.GetPayload()))
                    {
                        return TXStatus.NoAcknowledge;
                    }
                    if (responses.Length > 0 && !p.done.WaitOne(timeout))
                    {
                        lock (stats)
                        {
                            stats.receiveTimeouts++;
                        }
                        return TXStatus.ResMissing;
                    }
                    return TXStatus.CompleteOk;
                }
                finally
                {
                    lock (pendingLock)
                    {
                        pending = null;
                        Array.Copy(p.responses, responses, responses.Length);
                    }
                    p.done.Close();
                }
            }
        }

        private bool Write(DataFrame.CommandType cmd, byte[] payload)
        {
            bool written = frameLayer.Write(new DataFrame(DataFrame.FrameType.Request, cmd, payload));
            lock (stats)
            {
                stats.transmittedPackets++;
            }
            return written;
        }

        /// <summary>
        /// Called on the frame layer's receive thread: it only files the frame and returns.
        /// </summary>
        public void FrameReceived(DataFrame frame)
        {
            byte[] payload = frame.GetPayload();
            lock (stats)
            {
                stats.receivedPackets++;
            }

            lock (pendingLock)
            {
                PendingRequest p = pending;
                if (p != null && p.count < p.responses.Length && frame.Command == p.command)
                {
                    bool isReturn = frame.Type == DataFrame.FrameType.Response;
                    DataPacket response = null;
                    if (isReturn || !p.sequenceCheck)
                    {
                        response = new DataPacket(payload);
                    }
                    else if (payload.Length > 0 && payload[0] == p.sequence)
                    {
                        byte[] stripped = new byte[payload.Length - 1];
                        Array.Copy(payload, 1, stripped, 0, stripped.Length);
                        response = new DataPacket(stripped);
                    }

                    if (response != null)
                    {
                        p.responses[p.count++] = response;
                        bool breakHere = (isReturn ? p.breakOnReturns : p.breakOnResponses) &&
                                         IsBreakValue(p.breakVal, response.GetPayload());
                        if (p.count == p.responses.Length || breakHere)
                        {
                            p.done.Set();
                        }
                        return;
                    }
                }
            }

            lock (stats)
            {
                stats.asyncPackets++;
            }
            if (callbackHandler != null)
            {
                callbackHandler.DataPacketReceived(frame.Command, new DataPacket(payload));
            }
        }

        private static bool IsBreakValue(byte[] breakVal, byte[] payload)
        {
            if (breakVal == null || payload.Length == 0)
            {
                return false;
            }
            return Array.IndexOf(breakVal, payload[0]) >= 0;
        }
    }
}
