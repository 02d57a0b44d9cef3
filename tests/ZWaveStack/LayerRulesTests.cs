/*
 * Exercises the Z-Wave stack's frame and session layers against in-memory doubles instead of a
 * serial line. MemoryTransport sits under a real FrameLayer: the test queues bytes the layer reads
 * and takes what it writes, while the layer's reader polls until closed. ScriptedFrameLayer sits
 * under a real SessionLayer, computing replies to each written frame and delivering them from a
 * pool thread. FrameSink and AsyncSink collect delivered frames and unmatched packets for the
 * asserts.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Pridevex.ZWave.Communication;
using Xunit;

namespace Tests.ZWaveStack
{
    /// <summary>
    /// The rules the jobs rest on: frame checksum, the frame layer's NAK and resend, the session
    /// layer's matching of callbacks by sequence byte and its return codes.
    /// </summary>
    public class LayerRulesTests
    {
        /// <summary>A line in memory: the test feeds what the layer reads and takes what it writes.</summary>
        private class MemoryTransport : ITransportLayer
        {
            /// <summary>
            /// Each item is one chunk, handed whole to a single Read call.
            /// </summary>
            public BlockingCollection<byte[]> ToLayer = new BlockingCollection<byte[]>();
            public BlockingCollection<byte[]> FromLayer = new BlockingCollection<byte[]>();
            /// <summary>
            /// volatile because Read polls it on the layer's reader thread while Open and Close run
            /// on another thread.
            /// </summary>
            private volatile bool open;

            public void Open(string connectionString) { open = true; }
            public void Close() { open = false; }
            public bool IsOpen() { return open; }
            public TransportStatistics GetStatistics() { return new TransportStatistics(); }

            /// <summary>
            /// Waits in 50 ms slices so that Close ends the loop within about 50 ms, after which
            /// Read returns 0. Each chunk is copied whole, so it must fit in the layer's buffer or
            /// CopyTo throws.
            /// </summary>
            public int Read(byte[] buffer)
            {
                byte[] data;
                while (open)
                {
                    if (ToLayer.TryTake(out data, 50))
                    {
                        data.CopyTo(buffer, 0);
                        return data.Length;
                    }
                }
                return 0;
            }

            public int Write(byte[] buffer)
            {
                // The bytes are cloned so the layer can reuse its buffer without changing what the
                // test later inspects.
                FromLayer.Add((byte[])buffer.Clone());
                return buffer.Length;
            }

            /// <summary>
            /// Takes the next written chunk in order, failing the test if none arrives within 5 s.
            /// </summary>
            public byte[] Written()
            {
                byte[] data;
                Assert.True(FromLayer.TryTake(out data, 5000), "nothing written");
                return data;
            }
        }

        private class FrameSink : IFrameLayerAsyncCallback
        {
            public BlockingCollection<DataFrame> Frames = new BlockingCollection<DataFrame>();
            public void FrameReceived(DataFrame frame) { Frames.Add(frame); }
        }

        /// <summary>A frame layer that hands each written frame to a reply function on another thread.</summary>
        private class ScriptedFrameLayer : IFrameLayer
        {
            public IFrameLayerAsyncCallback Handler;
            /// <summary>
            /// The default reply is no frames, so a request sees no response and times out.
            /// </summary>
            public Func<DataFrame, DataFrame[]> Reply = f => new DataFrame[0];
            public bool WriteSucceeds = true;

            public void Open(ITransportLayer transportLayer, string connectionString) { }
            public void Close() { }
            public void SetCallbackHandler(IFrameLayerAsyncCallback handler) { Handler = handler; }
            public FrameStatistics GetStatistics() { return new FrameStatistics(); }
            public void EnableTracing(bool enable) { }

            /// <summary>
            /// Replies are computed on the caller's thread but delivered in order from a pool
            /// thread after Write returns, like frames arriving on a receive thread. The result is
            /// WriteSucceeds, whatever the replies are.
            /// </summary>
            public bool Write(DataFrame frame)
            {
                DataFrame[] replies = Reply(frame);
                ThreadPool.QueueUserWorkItem(_ => { foreach (DataFrame r in replies) Handler.FrameReceived(r); });
                return WriteSucceeds;
            }
        }

        private class AsyncSink : ISessionLayerAsyncCallback
        {
            public BlockingCollection<byte[]> Packets = new BlockingCollection<byte[]>();
            /// <summary>
            /// Collects the payloads of packets the session does not match to a pending request.
            /// </summary>
            public void DataPacketReceived(DataFrame.CommandType cmd, DataPacket packet) { Packets.Add(packet.GetPayload()); }
        }

        private static DataFrame Frame(DataFrame.FrameType type, DataFrame.CommandType cmd, params byte[] payload)
        {
            return new DataFrame(type, cmd, payload);
        }

        [Fact]
        public void FrameChecksumIsFFXorLengthTypeCommandAndPayload()
        {
            // An empty GetVersion request: SOF 0x01, length 0x03 covering type, command and
            // checksum, type 0x00, command 0x15, and checksum 0xFF ^ 0x03 ^ 0x00 ^ 0x15 = 0xE9.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x15, 0xE9 },
                         Frame(DataFrame.FrameType.Request, DataFrame.CommandType.CmdZWaveGetVersion).GetFrameBuffer());

            // A frame built while receiving, with room for two payload bytes, so its length byte
            // is 0x05.
            var received = new DataFrame(2);
            received.Type = DataFrame.FrameType.Response;
            received.Command = DataFrame.CommandType.CmdZWaveSendData;
            Assert.True(received.AddPayload(0x01));
            Assert.True(received.AddPayload(0x80));
            Assert.True(received.IsPayloadFull());
            // Once the payload is full, AddPayload refuses further bytes and returns false.
            Assert.False(received.AddPayload(0x00));
            // 0xFF ^ 0x05 ^ 0x01 ^ 0x13 ^ 0x01 ^ 0x80 = 0x69
            Assert.True(received.IsChecksumValid(0x69));
            Assert.False(received.IsChecksumValid(0x68));
        }

        [Fact]
        public void FrameLayerNaksABadChecksumAndResendsANakedFrame()
        {
            var line = new MemoryTransport();
            var sink = new FrameSink();
            var frameLayer = new FrameLayer();
            frameLayer.SetCallbackHandler(sink);
            frameLayer.Open(line, "");
            try
            {
                // Checksum 0x00 where 0xFF ^ 0x03 ^ 0x01 ^ 0x15 = 0xE8 is due, so the layer
                // answers NAK.
                line.ToLayer.Add(new byte[] { 0x01, 0x03, 0x01, 0x15, 0x00 });
                Assert.Equal(new byte[] { DataFrame.NAK }, line.Written());
                // The same frame with checksum 0xE8 is acknowledged and delivered.
                line.ToLayer.Add(new byte[] { 0x01, 0x03, 0x01, 0x15, 0xE8 });
                Assert.Equal(new byte[] { DataFrame.ACK }, line.Written());
                DataFrame good;
                Assert.True(sink.Frames.TryTake(out good, 5000));
                Assert.Equal(DataFrame.CommandType.CmdZWaveGetVersion, good.Command);
                // The sink holds only the good frame, so the NAKed one was never delivered.
                Assert.Equal(0, sink.Frames.Count);

                byte[] sent = Frame(DataFrame.FrameType.Request, DataFrame.CommandType.CmdMemoryGetId).GetFrameBuffer();
                Assert.True(frameLayer.Write(Frame(DataFrame.FrameType.Request, DataFrame.CommandType.CmdMemoryGetId)));
                Assert.Equal(sent, line.Written());
                // A NAK from the line makes the layer write the identical bytes again.
                line.ToLayer.Add(new byte[] { DataFrame.NAK });
                Assert.Equal(sent, line.Written());
                // The final ACK ends the exchange before Close.
                line.ToLayer.Add(new byte[] { DataFrame.ACK });
            }
            finally
            {
                frameLayer.Close();
            }
        }

        [Fact]
        public void SessionMatchesCallbacksBySequenceByteAndPassesOthersOn()
        {
            var frames = new ScriptedFrameLayer();
            var async = new AsyncSink();
            var session = new SessionLayer();
            session.SetCallbackHandler(async);
            session.Open(frames, null, "");
            var cmd = DataFrame.CommandType.CmdZWaveSendData;
            // The reply takes the request's last payload byte as its sequence byte. It answers
            // with a response, a callback carrying the next sequence value, and then the matching
            // callback.
            frames.Reply = request =>
            {
                byte[] p = request.GetPayload();
                byte seq = p[p.Length - 1];
                return new[]
                {
                    Frame(DataFrame.FrameType.Response, cmd, 0x01),
                    Frame(DataFrame.FrameType.Request, cmd, (byte)(seq + 1), 0x07),   // another request's callback
                    Frame(DataFrame.FrameType.Request, cmd, seq, 0x00, 0x09),
                };
            };

            // Two slots: the first takes the Response frame, the second the callback whose first
            // byte equals seq, skipping the seq + 1 callback. Because of the byte cast, a seq of
            // 0xFF gives 0x00, which still differs.
            DataPacket[] responses = new DataPacket[2];
            DataPacket request = new DataPacket(new byte[] { 0x02, 0x01, 0x20 });
            Assert.Equal(TXStatus.CompleteOk, session.RequestWithMultipleResponses(cmd, request, ref responses, true, 5000));
            Assert.Equal(new byte[] { 0x01 }, responses[0].GetPayload());
            Assert.Equal(new byte[] { 0x00, 0x09 }, responses[1].GetPayload());
            byte[] other;
            // The unmatched callback reaches the async handler with payload { seq + 1, 0x07 },
            // hence 0x07 at index 1.
            Assert.True(async.Packets.TryTake(out other, 5000));
            Assert.Equal(0x07, other[1]);
        }

        [Fact]
        public void SessionReturnsResMissingOnTimeoutAndNoAcknowledgeOnAFailedWrite()
        {
            var frames = new ScriptedFrameLayer();
            var session = new SessionLayer();
            session.Open(frames, null, "");
            DataPacket response;
            // With the default empty reply, nothing answers within 200 ms, giving ResMissing, a
            // null response and one counted receive timeout.
            Assert.Equal(TXStatus.ResMissing,
                         session.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetVersion, new DataPacket(), out response, false, 200));
            Assert.Null(response);
            Assert.Equal(1, session.GetStatistics().receiveTimeouts);

            // A write that the frame layer reports as failed gives NoAcknowledge.
            frames.WriteSucceeds = false;
            Assert.Equal(TXStatus.NoAcknowledge,
                         session.RequestWithResponse(DataFrame.CommandType.CmdZWaveGetVersion, new DataPacket(), out response, false, 200));
        }
    }
}
