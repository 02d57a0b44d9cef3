using System;
using System.Linq;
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
        public void OpensThroughZWaveRS232AndEnumeratesTheNodes()
        {
            using (var controller = new ControllerStandIn())
            {
                var app = new ApplicationLayer();
                app.Open("ZWaveRS232", controller.ConnectionString);
                try
                {
                    app.ZWaveVersion();
                    Assert.Equal(Library.ControllerStaticLib, app.LibraryType);
                    Assert.Contains("2.78", app.LibraryVersion);

                    Node[] nodes = app.EnumerateNodes().OrderBy(n => n.Id).ToArray();
                    Assert.Equal(new byte[] { 1, 2, 3 }, nodes.Select(n => n.Id).ToArray());
                    Assert.Equal(0x02, nodes[0].Generic);
                    Assert.Equal(0x01, nodes[0].Specific);
                    Assert.True(nodes[1].IsNodeListening());
                    Assert.False(nodes[2].IsNodeListening());
                    Assert.Equal(ChipType.ZW030x, app.ChipType());

                    int homeId;
                    byte controllerNode;
                    Assert.Equal(TXStatus.CompleteOk, app.ZWaveMemoryGetId(out homeId, out controllerNode));
                    Assert.Equal(unchecked((int)0xC0FFEE01), homeId);
                    Assert.Equal(1, controllerNode);
                }
                finally
                {
                    app.Close();
                }
            }
        }

        [Fact]
        public void AddedNodeJoinsTheTableAndRemovedNodeLeavesIt()
        {
            using (var controller = new ControllerStandIn())
            {
                var app = new ApplicationLayer();
                AddNodeEventArgs added = null;
                RemoveNodeEventArgs removed = null;
                app.AddNodeEvent += (s, e) => { if (e.NodeStatus == NodeStatus.Done) added = e; };
                app.RemoveNodeEvent += (s, e) => removed = e;
                app.Open("ZWaveRS232", controller.ConnectionString);
                try
                {
                    app.EnumerateNodes();
                    Assert.Equal(NodeStatus.LearnReady, app.ZWaveAddNodeToNetwork(Mode.NodeAny));
                    Assert.NotNull(WaitFor(() => added, e => true));
                    Assert.Equal(4, added.Node.Id);
                    Assert.Equal(0x10, added.Node.Generic);
                    Assert.Equal(DataFrame.CommandType.CmdZWaveAddNodeToNetwork, added.Command);
                    Assert.Equal(NodeStatus.Done, app.ZWaveAddNodeToNetwork(Mode.NodeStop));
                    Assert.Contains(app.EnumerateNodes(), n => n.Id == 4);

                    Assert.Equal(NodeStatus.LearnReady, app.ZWaveRemoveNodeFromNetwork(Mode.NodeAny));
                    Assert.NotNull(WaitFor(() => removed, e => true));
                    Assert.Equal(4, removed.Node.Id);
                    Assert.Null(app.GetNode(4));
                    Assert.DoesNotContain(app.EnumerateNodes(), n => n.Id == 4);
                }
                finally
                {
                    app.Close();
                }
            }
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
    }
}
