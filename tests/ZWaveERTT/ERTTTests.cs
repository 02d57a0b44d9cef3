using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pridevex.ZWave.Communication;
using Tests.ZWaveStack;
using Xunit;
using ZWaveERTT;

namespace Tests.ZWaveERTT
{
    /// <summary>
    /// ZWaveERTT's main window against the controller stand-in (node 1 static controller, node 2
    /// a listening switch, node 3 a sleeping sensor), driven through its own buttons.
    /// </summary>
    public class ERTTTests : IDisposable
    {
        private readonly ControllerStandIn standIn = new ControllerStandIn();
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly Form1 form;

        public ERTTTests()
        {
            // The program reads its version from ZWaveERTT.exe in the working folder and writes
            // log.txt there; the port comes from the command line (Main's "port=").
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
            File.Delete("log.txt");
            typeof(Form1).GetField("portName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, standIn.Port);
            form = new Form1();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            standIn.Dispose();
            File.Delete("log.txt");
            Environment.CurrentDirectory = oldDirectory;
        }

        private T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private string Status
        {
            get { return Get<Label>("labelStatusField").Text; }
        }

        private string Rows()
        {
            StringBuilder rows = new StringBuilder();
            foreach (ListViewItem item in Get<ListView>("listViewNodes").Items)
                rows.Append(item.SubItems[0].Text).Append(' ');
            return rows.ToString().Trim();
        }

        /// <summary>Pumps the window's messages until the condition holds (at most 20 s).</summary>
        private void WaitFor(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what + "; status: " + Status);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void StartUpFindsTheModuleAndListsItsNodes()
        {
            Assert.Equal("ZWave successfully loaded", Status);
            Assert.Equal("001 002 003", Rows());
            Assert.Equal("Primary - NodeId 1", Get<Label>("labelControllerField").Text);
            Assert.Equal("C0FFEE01", Get<Label>("labelHomeIDField").Text);
        }

        [Fact]
        public void AddNodeAddsARowAndAbortEndsIt()
        {
            Get<Button>("buttonAddNode").PerformClick();
            WaitFor(() => Rows() == "001 002 003 004", "the new node");
            Assert.True(Get<Button>("buttonAbort").Enabled);
            Get<Button>("buttonAbort").PerformClick();
            Assert.Equal("Operation Aborted by user", Status);
            Assert.True(Get<Button>("buttonAddNode").Enabled);
        }

        [Fact]
        public void PCDrivenRunOf100CountsSentAndReceivedPerNode()
        {
            Get<CheckBox>("cBoxRetransmission").Checked = true;
            Get<Button>("buttonStart100").PerformClick();
            WaitFor(() => Status == "Test has finished", "the end of the run");
            // 100 Basic Sets to each of nodes 2 and 3; the sleeping node 3 never acknowledges.
            Assert.Equal("200", Get<Label>("labelPSend").Text);
            Assert.Equal("100", Get<Label>("labelPRecv").Text);
            ListView list = Get<ListView>("listViewNodes");
            Assert.Equal("0", list.Items[1].SubItems[3].Text);
            Assert.Equal("100", list.Items[2].SubItems[3].Text);
            WaitFor(() => File.Exists("log.txt") && File.ReadAllText("log.txt").Contains("Packets Send 200 / Packets Received  : 100"), "the log");
        }

        [Fact]
        public void LearnModeShowsTheReplicationFramesUntilDone()
        {
            Get<Button>("buttonReplReceive").PerformClick();
            Assert.Equal("Replication receive started", Status);
            Assert.True(Get<Button>("buttonAbort").Enabled);

            // What an including controller sends (the stand-in has none): replication frames as
            // ApplicationCommandHandler payloads (rx status, source, length, command data), then
            // the learn mode callback's update.
            MethodInfo command = typeof(Form1).GetMethod("ApplicationCommandEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            byte[] group = { 0x00, 0x01, 5, 0x21, 0x31, 0x07, 3, 2 };
            command.Invoke(form, new object[] { null, new ApplicationCommandEventArgs(new DataPacket(group)) });
            Assert.Equal("ACH - TRANSFER_GROUP (singlecast) Group 3 Node 2", Status);
            byte[] name = { 0x04, 0x01, 8, 0x21, 0x32, 0x08, 3, (byte)'H', (byte)'a', (byte)'l', (byte)'l' };
            command.Invoke(form, new object[] { null, new ApplicationCommandEventArgs(new DataPacket(name)) });
            Assert.Equal("ACH - TRANSFER_GROUP_NAME (broadcast) Group 3 'Hall'", Status);

            MethodInfo update = typeof(Form1).GetMethod("UpdateEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            update.Invoke(form, new object[] { null, new UpdateEventArgs(6, 1) });
            Assert.Equal("Learn mode Done", Status);
            Assert.True(Get<Button>("buttonAddNode").Enabled);
        }
    }
}
