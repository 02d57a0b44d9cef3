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
            // Node 2's Basic Report waits on the port before the program opens it, as a sleeping
            // node's wake-up does when no program has the port open.
            byte[] basicGet = new DataFrame(DataFrame.FrameType.Request, DataFrame.CommandType.CmdZWaveSendData,
                new byte[] { 2, 2, 0x20, 0x02, 0x25, 0 }).GetFrameBuffer();
            using (var port = new FileStream(standIn.Port, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                port.Write(basicGet, 0, basicGet.Length);
            Thread.Sleep(500);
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
        public void RunWithOnlyTheControllerSelectedEndsAtOnce()
        {
            Get<CheckBox>("cBoxRetransmission").Checked = true;
            Get<ListView>("listViewNodes").Items[0].Selected = true;
            Get<Button>("buttonStart100").PerformClick();
            WaitFor(() => Status == "Test has finished", "the end of the run");
            Assert.Equal("0", Get<Label>("labelPSend").Text);
        }

        [Fact]
        public void LearnModeShowsTheReplicationFramesUntilDone()
        {
            var shown = new System.Collections.Generic.List<string>();
            Get<Label>("labelStatusField").TextChanged += (s, e) => shown.Add(Status);
            Get<Button>("buttonReplReceive").PerformClick();
            WaitFor(() => Status == "Learn mode Done", "the end of learn mode");
            // The including controller sends group 1 and scene 1 (nodes 2 and 3) and their names.
            Assert.Contains("ACH - TRANSFER_GROUP (singlecast) Group 1 Node 3", shown);
            Assert.Contains("ACH - TRANSFER_GROUP_NAME (singlecast) Group 1 'Group 1'", shown);
            Assert.Contains("ACH - TRANSFER_SCENE (singlecast) Scene 1 Node 2 Level 0", shown);
            Assert.Contains("ACH - TRANSFER_SCENE_NAME (singlecast) Scene 1 'Scene 1'", shown);
            // Now a secondary controller of the including network, which adds no nodes.
            Assert.Equal("Secondary - NodeId 11", Get<Label>("labelControllerField").Text);
            Assert.False(Get<Button>("buttonAddNode").Enabled);
        }
    }
}
