using System;
using System.Threading;
using Pridevex.ZWave.Communication;
using Xunit;

namespace Tests.ZWaveStack
{
    /// <summary>
    /// The whole stack (ApplicationLayer, SessionLayer, FrameLayer, ZWaveRS232) against the
    /// controller stand-in on a pseudo-terminal.
    /// </summary>
    public class StackTests
    {
        /// <summary>
        /// Polls take every 20 ms for up to 10 s and returns the first non-null value that until
        /// accepts, or null on timeout, so the caller's assertion fails instead of hanging.
        /// </summary>
        private static T WaitFor<T>(Func<T> take, Func<T, bool> until) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                T value = take();
                if (value != null && until(value))
                    return value;
                Thread.Sleep(20);
            }
            return null;
        }

        [Fact]
        public void SendDataReturnsTheTransmitStatusAndAReportComesBack()
        {
            using (var controller = new ControllerStandIn())
            {
                var app = new ApplicationLayer();
                byte[] report = null;
                app.ApplicationCommandEvent += (s, e) => report = e.GetPacket.GetPayload();
                app.Open("ZWaveRS232", controller.ConnectionString);
                try
                {
                    TXOption ack = TXOption.TransmitOptionAcknowledge;
                    // Basic Set with value 0x63; the Basic Get on the next line should bring this
                    // value back in the report checked below.
                    Assert.Equal(TXStatus.CompleteOk, app.ZWaveSendData(2, new byte[] { 0x20, 0x01, 0x63 }, ack));
                    Assert.Equal(TXStatus.CompleteOk, app.ZWaveSendData(2, new byte[] { 0x20, 0x02 }, ack));
                    // rx status, source node, length, Basic Report with the value set above
                    Assert.Equal(new byte[] { 0x00, 0x02, 0x03, 0x20, 0x03, 0x63 }, WaitFor(() => report, r => true));
                    // node 3 sleeps and does not acknowledge
                    Assert.Equal(TXStatus.CompleteNoAcknowledge, app.ZWaveSendData(3, new byte[] { 0x20, 0x02 }, ack));
                }
                finally
                {
                    app.Close();
                }
            }
        }

        [Fact]
        public void NodeInfoComesBackForANodeNotYetEnumerated()
        {
            using (var controller = new ControllerStandIn())
            {
                var app = new ApplicationLayer();
                Node node = null;
                app.RequestNodeInfoEvent += (s, e) => node = e.Node;
                app.Open("ZWaveRS232", controller.ConnectionString);
                try
                {
                    Assert.Equal(TXStatus.CompleteOk, app.ZWaveRequestNodeInfo(2));
                    Assert.NotNull(WaitFor(() => node, n => true));
                    // Packs id, generic and specific class into one array so a single assertion
                    // compares all three.
                    Assert.Equal(new byte[] { 2, 0x10, 0x01 }, new[] { node.Id, node.Generic, node.Specific });
                    Assert.True(node.IsNodeListening());
                    Assert.Equal(new byte[] { 0x20, 0x25 }, node.SupportedCmdClasses);
                }
                finally
                {
                    app.Close();
                }
            }
        }
    }
}
