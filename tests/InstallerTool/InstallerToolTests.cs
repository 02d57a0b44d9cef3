/*
 * Drives the installer program shared through the xUnit class fixture, so every test in the class
 * works on the same running program, controller and node list. Each test calls the program's own
 * handlers through program.Run on its user interface thread, then checks the document model, the
 * log messages or the saved settings. Tests that change shared state put it back before they end:
 * the added node is removed, the colour is restored and saved, and the first interface is set up
 * again. Steps that leave the controller closed are followed by SetUpController.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pridevex.Framework;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;
using Xunit;

namespace Tests.InstallerTool
{
    /// <summary>
    /// The InstallerTool's jobs, run through its own handlers in the running program against the
    /// controller stand-in (node 1 static controller, node 2 listening binary switch, node 3
    /// sleeping multilevel sensor).
    /// </summary>
    public class InstallerToolTests : IClassFixture<InstallerToolProgram>
    {
        /// <summary>
        /// The fixture is created once for the class and handed to the constructor of each test
        /// instance; all tests read the manager through it.
        /// </summary>
        private readonly InstallerToolProgram program;

        public InstallerToolTests(InstallerToolProgram program)
        {
            this.program = program;
        }

        private ControllerManager Manager
        {
            get { return program.Manager; }
        }

        /// <summary>
        /// Returns null when no device has the id; the removal test relies on this to show that a
        /// node is gone.
        /// </summary>
        private IDeviceInfo Device(byte id)
        {
            return Manager.DocumentModel.Devices.FirstOrDefault(d => d.Id == id);
        }

        /// <summary>Selects the node's row, as a click in the node list does.</summary>
        private void Select(byte id)
        {
            program.Run(() =>
            {
                Manager.NodeForm.Show();
                DataGridView grid = Manager.NodeForm.vcNodesListView;
                grid.ClearSelection();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (((IDeviceInfo)row.DataBoundItem).Id == id)
                    {
                        row.Selected = true;
                        Manager.DocumentModel.DevicesCurrencyManager.Position = row.Index;
                    }
                }
            });
        }

        /// <summary>
        /// Matches by substring against every message the log manager holds, not only the messages
        /// of the current test.
        /// </summary>
        private bool Logged(string text)
        {
            return Manager.LogManager.Messages.Any(m => m.Contains(text));
        }

        /// <summary>Texts of a node's entries in the node info tree and of their children.</summary>
        private string[] NodeInfoTree(string node)
        {
            return program.Run(() => Manager.NodeForm.vcNodeInfoTreeView.Nodes.Cast<TreeNode>()
                .First(n => n.Text == node).Nodes.Cast<TreeNode>()
                .SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray());
        }

        /// <summary>
        /// The default layout shows the views; the view menu hides and shows them; closing the main
        /// window saves their layout (the controller, closed with it, is set up again after).
        /// </summary>
        [Fact]
        public void Views_ShowAndHideFromTheMenu_AndClosingSavesTheirLayout()
        {
            // All steps run in one Run call, so the toggles and the closing handler happen in
            // order on the user interface thread with nothing in between.
            program.Run(() =>
            {
                Assert.False(Manager.ControllerForm.IsHidden);
                Assert.False(Manager.RoutingTableForm.IsHidden);
                Assert.True(Manager.MainForm.LogToolStripMenuItem.Checked);
                Manager.Actions.MainFormActions.OnLogToolStripMenuItemClick(null, EventArgs.Empty);
                Assert.True(Manager.LogForm.IsHidden);
                Assert.False(Manager.MainForm.LogToolStripMenuItem.Checked);
                // The closing handler is called while the log view is hidden. That is why the
                // saved layout records the log as hidden, even though the view is shown again on
                // the next line.
                Manager.Actions.MainFormActions.OnFormClosing(null, new FormClosingEventArgs(CloseReason.UserClosing, false));
                Manager.Actions.MainFormActions.OnLogToolStripMenuItemClick(null, EventArgs.Empty);
                Assert.False(Manager.LogForm.IsHidden);
                // The closing handler also closes the controller. Setting it up again here leaves
                // a controller for the tests that run after this one.
                Manager.Actions.CommonActions.SetUpController();
            });
            // The settings are read after Run returns, so they hold what the closing handler
            // stored.
            string layout = (string)InstallerToolProgram.Settings["UserLayout"];
            Assert.Contains("PersistString=\"Pridevex.ZWave.InstallerTool.UI.LogForm\" AutoHidePortion=\"0.25\" IsHidden=\"True\"", layout);
            Assert.Contains("PersistString=\"Pridevex.ZWave.InstallerTool.UI.NodeForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\"", layout);
            Assert.NotNull(program.Run(() => Manager.DocumentModel.Controller));
        }

        [Fact]
        public void SetUp_ReadsTheControllerAndItsNodesIntoTheViews()
        {
            program.Run(() =>
            {
                Assert.Equal(0xC0FFEE01u, Manager.DocumentModel.Controller.HomeId);
                Assert.Equal("Static Controller", Device(1).Type);
                Assert.Equal("Binary Switch", Device(2).Type);
                Assert.Equal("Multilevel Sensor", Device(3).Type);
                Assert.Equal("Id: 0x01", Manager.ControllerForm.vcControllerInfoTreeView.Nodes[0].Text);
                // The topology map holds exactly one item for each device.
                Assert.Equal(Manager.DocumentModel.Devices.Count, Manager.DocumentModel.TopologyMapItemCollection.Count);
            });
        }

        [Fact]
        public void AddNode_ThenRemoveNode_ChangeTheNodeListAndTopology()
        {
            // The count is taken first so that the later checks compare against it. The added node
            // is the first id above 3, because nodes 1 to 3 are there from the start.
            int count = program.Run(() => Manager.DocumentModel.Devices.Count);
            program.Run(() => Manager.Actions.NodeFormActions.OnAddNodeClick(null, EventArgs.Empty));
            IDeviceInfo added = program.Run(() => Manager.DocumentModel.Devices.FirstOrDefault(d => d.Id > 3));
            Assert.NotNull(added);
            Assert.Equal("Binary Switch", added.Type);
            Assert.Equal(count + 1, program.Run(() => Manager.DocumentModel.TopologyMapItemCollection.Count));

            // Removal must bring the count back to its starting value, which keeps the shared node
            // list the same for the other tests.
            program.Run(() => Manager.Actions.NodeFormActions.OnRemoveNodeClick(null, EventArgs.Empty));
            Assert.Equal(count, program.Run(() => Manager.DocumentModel.Devices.Count));
            Assert.Null(program.Run(() => Device(added.Id)));
        }

        /// <summary>On, all off, then the Basic toggle unchecked: node 2 reports the value it was set to.</summary>
        [Fact]
        public void OnOffAllAndBasicToggle_SendToTheNodes()
        {
            // The on handler sends to the selected node, so node 2 is made current first. The all
            // off handler reaches every node: node 2 listens and completes, while sleeping node 3
            // gives no acknowledgement.
            Select(2);
            program.Run(() => Manager.Actions.NodeFormActions.OnSetOnClick(null, EventArgs.Empty));
            Assert.True(Logged("Basic Set to Node 2: CompleteOk"));
            program.Run(() => Manager.Actions.NodeFormActions.OnSetAllOffClick(null, EventArgs.Empty));
            Assert.True(Logged("Switch All to Node 2: CompleteOk"));
            Assert.True(Logged("Switch All to Node 3: CompleteNoAcknowledge"));

            byte[] report = null;
            // The handler is attached directly to the controller event and may run off the test
            // thread. It keeps only node 2's command whose first byte is 0x20, and the test polls
            // for it for up to 10 s.
            DeviceAppCommandHandlerEventHandler onCommand = a => { if (a.SourceNodeId == 2 && a.Command[0] == 0x20) report = a.Command; };
            Manager.DocumentModel.Controller.ApplicationCommandHandlerEvent += onCommand;
            program.Run(() => Manager.Actions.NodeFormActions.OnBasicToggleToolStripButtonClick(null, EventArgs.Empty));
            Assert.True(System.Threading.SpinWait.SpinUntil(() => report != null, 10000));
            Manager.DocumentModel.Controller.ApplicationCommandHandlerEvent -= onCommand;
            Assert.Equal(new byte[] { 0x20, 0x03, 0x00 }, report);
        }

        [Fact]
        public void NodeInfo_GoesOutAtOnceToAListeningNode_AndWaitsForASleepingNodeToWakeUp()
        {
            Select(2);
            program.Run(() => Manager.Actions.NodeFormActions.OnNodeInfoClick(null, EventArgs.Empty));
            // Listening node 2 answers at once, so its classes are already set when Run returns.
            Assert.Equal(new byte[] { 0x20, 0x25 }, Device(2).SupportedCommandClasses);

            Select(3);
            program.Run(() => Manager.Actions.NodeFormActions.OnNodeInfoClick(null, EventArgs.Empty));
            // For sleeping node 3 the request is only queued, so its classes stay null until the
            // node wakes up.
            Assert.True(Logged("added to command queue for Node 3"));
            Assert.Null(Device(3).SupportedCommandClasses);

            // The node's wake up notification runs what was queued for it.
            program.Run(() => Manager.Actions.CommonActions.ControllerApplicationCommandHandlerEvent(
                new DeviceAppCommandHandlerEventArgs(3, new byte[] { 0x84, 0x07 })));
            // Passing the notification to the common command handler, as though it came from the
            // controller, runs the queued request and fills the node's classes and its tree entry.
            Assert.Equal(new byte[] { 0x31, 0x84 }, Device(3).SupportedCommandClasses);
            string[] tree = NodeInfoTree("Id: 3; Multilevel Sensor");
            Assert.Contains("COMMAND_CLASS_WAKE_UP", tree);
            Assert.Contains("Generic Device Class: Multilevel Sensor", tree);
        }

        [Fact]
        public void Topology_RediscoveryCellSelectionAndLinkQuality()
        {
            // Rediscovery acts on the selected node, here node 2.
            Select(2);
            program.Run(() => Manager.Actions.RoutingTableFormActions.OnDoRediscoveryClick(null, EventArgs.Empty));
            Assert.True(Logged("Neighbor update done successfully"));

            // A click on the cell of row 2, column 3 of the map (each cell 51 pixels, 45 of margin).
            program.Run(() =>
            {
                // The view is shown and the canvas is redrawn before the click, so the click lands
                // on the map as drawn.
                Manager.RoutingTableForm.Show();
                var canvas = Manager.RoutingTableForm.TopologyMap.Canvas;
                canvas.Refresh();
                int row = canvas.VerticalNodes().FindIndex(n => n.Tag.Device.Id == 2);
                int column = canvas.VerticalNodes().FindIndex(n => n.Tag.Device.Id == 3);
                // OnMouseClick is protected on Control, so it is called through reflection to
                // deliver the click the canvas would get. Row and column indexes both come from
                // VerticalNodes. For column index 1, x is 45 + 51 + 20 = 116, which falls inside
                // the cell spanning 96 to 146, 20 pixels in from its edge.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(canvas, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 45 + column * 51 + 20, 45 + row * 51 + 20, 0) });
            });
            Assert.Equal(2, program.Run(() => Manager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode.Tag.Device.Id));
            Assert.Equal(3, program.Run(() => Manager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode.Tag.Device.Id));

            // Node 2 tests its link to node 3, which sleeps: its report says the test failed.
            program.Run(() => Manager.Actions.RoutingTableFormActions.OnCheckLinkQuality(null, EventArgs.Empty));
            // The failure is logged later, not by the time Run returns, so the test polls the log
            // for up to 20 s.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => Logged("Check link quality failed"), 20000));
            // The link report is passed to the common command handler as though it came from node
            // 2, which leads the handler to log that the check finished.
            program.Run(() => Manager.Actions.CommonActions.ControllerApplicationCommandHandlerEvent(
                new DeviceAppCommandHandlerEventArgs(2, new byte[] { 0x73, 0x06, 3, 0x01, 0x00, 0x0A })));
            Assert.True(Logged("Check link quality finished successfully"));
        }

        [Fact]
        public void NodeTypeColours_FollowTheGenericTypeAndTheirSetting()
        {
            // With the first generic value the item takes the binary switch colour, and with the
            // second it takes the unknown node colour. Both items are built off the user interface
            // thread, outside the document model.
            var xml = Manager.XmlDataManager;
            var colors = new NodeTypeColors();
            Assert.Equal(colors.SwitchBinaryNodeColor, new TopologyMapItem(new DeviceInfo(9) { Generic = 0x10 }, null, xml).GetColorByDeviceType());
            Assert.Equal(colors.UnknownNodeColor, new TopologyMapItem(new DeviceInfo(9) { Generic = 0x77 }, null, xml).GetColorByDeviceType());

            // The colour is saved before the change and restored and saved in the finally block,
            // because these settings are kept between runs.
            Color before = colors.SwitchBinaryNodeColor;
            try
            {
                program.Run(() =>
                {
                    colors.SwitchBinaryNodeColor = Color.Yellow;
                    // The handler is given a property grid whose selected object holds the changed
                    // colours, the same way the colours grid raises its change event.
                    Manager.Actions.RoutingTableFormActions.OnNodeTypeColorsPropertyValueChanged(
                        new PropertyGrid { SelectedObject = colors }, null);
                });
                Color shown = program.Run(() => Manager.DocumentModel.TopologyMapItemCollection
                    .First(i => i.Device.Id == 2).GetColorByDeviceType());
                // The colours are compared through ToArgb because Color equality also compares
                // whether a colour is named, and Yellow is named while the shown colour may not
                // be.
                Assert.Equal(Color.Yellow.ToArgb(), shown.ToArgb());
            }
            finally
            {
                program.Run(() =>
                {
                    colors.SwitchBinaryNodeColor = before;
                    colors.Save();
                });
            }
        }

        /// <summary>A class kept for node 2 is saved to the controller's memory, loaded and shown in the tree.</summary>
        [Fact]
        public void CommandClasses_SavedToAndLoadedFromDeviceMemory_ShowInTheNodeInfoTree()
        {
            // The class is stored into the controller's command class store off the user interface
            // thread, before the save handler writes that store to device memory. The load handler
            // reads it back, and it must appear under node 2 as COMMAND_CLASS_VERSION.
            Manager.DocumentModel.Controller.CommandClassesStore.Store(2, 0x86);
            program.Run(() => Manager.Actions.ControllerFormActions.OnSaveCClassesToDeviceMemory(null, EventArgs.Empty));
            program.Run(() => Manager.Actions.ControllerFormActions.OnLoadCClassesFromDeviceMemory(null, EventArgs.Empty));
            Assert.Contains(NodeInfoTree("Id: 2; Binary Switch"), t => t.EndsWith("COMMAND_CLASS_VERSION"));
        }

        /// <summary>
        /// On a second controller, chosen as the interface to use: SUC role enabled and assigned,
        /// network update through it, a new primary (adds a controller), learn mode (the including
        /// controller's replication frames; this one is then its secondary, node 0x0B), a controller
        /// shift from its button (adds a controller), reset to a lone primary.
        /// </summary>
        [Fact]
        public void ControllerRoleNetworkUpdateNewPrimaryLearnModeShiftAndReset_OnAnotherInterface()
        {
            // A second controller of the same kind is started. Writing its port into
            // LastUsedDevice makes SetUpController open that controller instead of the program's
            // own.
            using (var other = new Tests.ZWaveStack.ControllerStandIn("installer"))
            {
                InstallerToolProgram.Settings["LastUsedDevice"] = other.Port;
                try
                {
                    program.Run(() => Manager.Actions.CommonActions.SetUpController());
                    Assert.Equal(other.Port, Manager.DocumentModel.Controller.SerialPort);
                    program.Run(() =>
                    {
                        Manager.ControllerForm.vcSucRadioButton.Checked = true;
                        Manager.Actions.ControllerFormActions.OnSUCNetworkRoleOptionClick(null, EventArgs.Empty);
                        Manager.Actions.ControllerFormActions.OnAssignNetworkRoleOptionClick(null, EventArgs.Empty);
                    });
                    Assert.True(Logged("Assign role 0 True: done"));
                    Assert.Equal(1, Manager.DocumentModel.Controller.SucNodeId);
                    program.Run(() => Manager.Actions.ControllerFormActions.OnRequestNetworkUpdateClick(null, EventArgs.Empty));
                    Assert.True(Logged("Request network update: CompleteOk"));
                    program.Run(() => Manager.Actions.ControllerFormActions.OnCreateNewPrimaryClick(null, EventArgs.Empty));
                    Assert.True(Logged("Create new primary: Done"));
                    // Learn mode passes only if it logs no "not received" message and returns
                    // within 30 s.
                    var started = DateTime.Now;
                    program.Run(() => Manager.Actions.ControllerFormActions.OnStartLearnModeClick(null, EventArgs.Empty));
                    Assert.False(Logged("Learn mode not received"));
                    Assert.True(DateTime.Now - started < TimeSpan.FromSeconds(30));
                    Assert.True(program.Run(() => Manager.ControllerForm.vcShiftToolStripButton.Enabled));
                    // PerformClick goes through the button's own click handler and is only run
                    // after the button is checked to be enabled.
                    program.Run(() => Manager.ControllerForm.vcShiftToolStripButton.PerformClick());
                    Assert.True(Logged("Shift controller: Done"));
                    // The ids are sorted, so the check does not depend on the order of the device
                    // list.
                    Assert.Equal(new byte[] { 2, 3, 4, 5, 0x0A, 0x0B }, program.Run(() => Manager.DocumentModel.Devices.Select(d => d.Id).OrderBy(id => id).ToArray()));
                    program.Run(() => Manager.Actions.ControllerFormActions.OnResetControllerClick(null, EventArgs.Empty));
                    Assert.Equal(1, program.Run(() => Manager.DocumentModel.Devices.Count));
                    Assert.Equal(ControllerRoles.IsPrimary | ControllerRoles.IsRealPrimary, Manager.DocumentModel.Controller.NetworkRole);
                }
                finally
                {
                    // Restores the first port and sets up that controller again, so later tests
                    // run against the program's own interface even when this test fails.
                    InstallerToolProgram.Settings["LastUsedDevice"] = program.Port;
                    program.Run(() => Manager.Actions.CommonActions.SetUpController());
                }
            }
        }

        [Fact]
        public void Settings_ListsTheInterfaceInUse()
        {
            // The settings form is created, filled and disposed on the user interface thread. The
            // load interfaces handler selects the interface in use and lists every interface by
            // its text.
            string[] ports = program.Run(() =>
            {
                using (var settings = new SettingsForm())
                {
                    Manager.Actions.CommonActions.OnSettingsLoadInterfaces(settings, EventArgs.Empty);
                    Assert.Equal(program.Port, settings.SelectedDeviceId);
                    Assert.Same(Manager.DocumentModel.Controller, settings.SelectedDevice);
                    return settings.InterfacesListBox.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                }
            });
            Assert.Contains(ports, p => p.Contains(program.Port) && p.EndsWith("InstallerLib"));
        }

        [Fact]
        public void DoAction_CallsHandlersWithEmptyArgs_AndGivesTheResultTypesDefaultOnFailure()
        {
            object sender = null;
            // The event handler is called with the manager as sender; the arguments are null.
            program.Run(() => Manager.DoAction(new EventHandler((s, e) => sender = s), null, "test", false, 0));
            Assert.Same(Manager, sender);
            // The function throws. DoAction logs the message after "Failure: " and returns
            // default(byte), boxed as 0.
            object result = program.Run(() => Manager.DoAction(new FunctionCaller<byte, IController>(c => { throw new InvalidOperationException("fails"); }),
                new object[] { null }, "test", false, 0));
            Assert.Equal((byte)0, result);
            Assert.True(Logged("Failure: fails"));
        }
    }

    internal static class CanvasExtensions
    {
        /// <summary>
        /// Reads the canvas's non-public VerticalNodes property through reflection and casts it to
        /// a list, so that tests can find the row index of a node.
        /// </summary>
        internal static System.Collections.Generic.List<Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapNode> VerticalNodes(
            this Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapCanvas canvas)
        {
            return (System.Collections.Generic.List<Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapNode>)typeof(
                Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapCanvas).GetProperty("VerticalNodes",
                BindingFlags.Instance | BindingFlags.NonPublic).GetValue(canvas, null);
        }
    }
}
