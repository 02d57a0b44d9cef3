/*
 * Connects the node window to a nodes action layer and keeps the document model's device list,
 * which both the grid and the info tree are bound to, in step with what that layer reports. The
 * constructor creates the layer, passes its queue hooks through to the controller manager, and
 * turns its item-changed and node-added events into refreshes and additions on the device list.
 * Form handlers build the grid columns, bind the data, and send user commands (add, remove, node
 * info, reach, on/off) either through ControllerManager.DoAction or into a per-node command queue.
 * Node IDs reported as Failed are collected between add clicks and block AddControllerNode for
 * those IDs. OnDocumentModelStateChanged moves to the UI thread and enables toolbar items based on
 * whether a controller is present, its role bits and the current selection.
 */
using System;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.ZWaveHAL.Actions;
using System.Windows.Forms;
using System.Collections.Generic;
using Pridevex.ZWave.Events;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Application;
using Pridevex.Framework;
using Pridevex.Framework.UI.Controls;
using System.Threading;
using Pridevex.ZWave.ZWaveHAL;
using Pridevex.ZWave.InstallerTool.Properties;

namespace Pridevex.ZWave.InstallerTool.Actions
{
  /// <summary>
  /// This class is responsible for communication between the ZWave.Framework and NodeForm
  /// </summary>
  public class NodeFormActions : BaseAction
  {
    /// <summary>
    /// Action layer created by the constructor; it is also assigned to the base ActionsHAL, and
    /// every node command on this form is sent through it.
    /// </summary>
    private NodesViewActions NodesHAL;
    /// <summary>
    /// IDs reported Failed by OnControllerNodeStatusChanged since the last OnAddNodeClick, which
    /// clears the list; AddControllerNode neither adds nor reports success for any ID listed here.
    /// </summary>
    private List<byte/*Node ID*/> nodesAddedFailedList = new List<byte/*Node ID*/>();

    #region Constructors

    public NodeFormActions(ControllerManager controller) : base(controller)
    {
      // Create NodesHAL
      NodesHAL = CustomLoader.CreateNodesViewActionsInstance();
      // The layer gets the manager's log, exception and XML data managers before any callback or
      // event is attached.
      NodesHAL.Initialize(controller.LogManager, controller.ExceptionManager, controller.XmlDataManager);
      // Both queue hooks point back to the controller manager, so the layer queues and runs
      // per-node commands through the same queue that OnNodeInfoClick fills.
      NodesHAL.AddQueueCommandCallback = controller.AddQueueCommand;
      NodesHAL.ExecuteQueueCommandCallback = controller.ExecuteQueueCommand;

      // ItemChanged passes the changed device as sender, and the handler casts it to IDeviceInfo.
      NodesHAL.ItemChanged += new EventHandler(NodesHAL_ItemChanged);
      NodesHAL.NodeAdded += new EventHandler<NodeEventArgs>(NodesHAL_NodeAdded);
      ActionsHAL = NodesHAL;
    }

    /// <summary>
    /// New nodes reported by the layer go through the same path as any other add, including the
    /// removal of a stale entry and the failed-list check.
    /// </summary>
    void NodesHAL_NodeAdded(object sender, NodeEventArgs e)
    {
      AddControllerNode(e.Device);
    }

    void NodesHAL_ItemChanged(object sender, EventArgs e)
    {
      // Linear search for the position of the device with the sender's Id; on an empty list i
      // stays -1 and no reset is raised.
      int i = -1;
      foreach (IDeviceInfo info in ControllerManager.DocumentModel.Devices)
      {
        i++;
        if (info.Id == ((IDeviceInfo)sender).Id)
          break;
      }

      // Resetting the item at that position tells the bound grid and tree to redraw that row from
      // the device's current values.
      if (i > -1)
        ControllerManager.DocumentModel.Devices.ResetItem(i);
    }

    #endregion


    #region Form's Events
    /// <summary>
    /// Event OnLoad
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnFormLoad(object sender, EventArgs e)
    {
      // The shared grid control has many buttons; on this form only the reach button is shown.
      ControllerManager.NodeForm.nodeGridViewControl.btnBasicToggle.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnNWInclusion.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnIsFailed.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnRemoveFailed.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnReplaceFailed.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnNOP.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnWUISet.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.txtNOPId.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.txtWUIValue.Visible = false;
      ControllerManager.NodeForm.nodeGridViewControl.btnReach.Visible = true;

      //Initial nodesGridView DataTable
      DataGridViewColumn colId = new DataGridViewTextBoxColumn();
      DataGridViewColumn colType = new DataGridViewTextBoxColumn();
      DataGridViewBitImageColumn colListening = new DataGridViewBitImageColumn();
      DataGridViewBitImageColumn colVirtual = new DataGridViewBitImageColumn();

      colId.Name = "colId";
      colId.HeaderText = "Id";
      colId.DataPropertyName = "Id";
      colId.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      colType.Name = "colType";
      colType.HeaderText = "Type";
      colType.DataPropertyName = "Type";
      colType.MinimumWidth = 100;
      colType.FillWeight = 100;

      colListening.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      colListening.Name = "colIsListening";
      colListening.HeaderText = "Listening";
      colListening.DataPropertyName = "IsListening";
      colListening.Images = ControllerManager.NodeForm.nodeGridViewControl.Images;
      // The images come from the grid control's shared list: index 0 marks a listening node and 1
      // a virtual one, while the tree uses indexes 2 to 4.
      colListening.TrueImageIndex = 0;
      colListening.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      colType.MinimumWidth = 40;

      colVirtual.Name = "colIsVirtual";
      colVirtual.HeaderText = "Virtual";
      colVirtual.DataPropertyName = "IsVirtual";
      colVirtual.Images = ControllerManager.NodeForm.nodeGridViewControl.Images;
      colVirtual.TrueImageIndex = 1;
      colVirtual.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
      colType.MinimumWidth = 40;

      ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.AutoGenerateColumns = false;
      // Column order here is the display order: Id, Type, Listening, Virtual.
      ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.Columns.AddRange(new DataGridViewColumn[] { colId, colType, colListening, colVirtual });

      //Initial wizard page with data
      BindData();

      // The tree uses the same image list, so the indexes set in CreatePrefetchedObject refer to
      // the same images as the grid.
      ControllerManager.NodeForm.vcNodeInfoTreeView.ImageList = ControllerManager.NodeForm.nodeGridViewControl.Images;
      // Add Node Info to page Information
      ControllerManager.NodeForm.vcNodeInfoTreeView.DataSource = ControllerManager.DocumentModel.Devices;
      // For each bound device, the tree calls back to build that device's items.
      ControllerManager.NodeForm.vcNodeInfoTreeView.CreatePrefetchedObject = CreatePrefetchedObject;
      // Sets the starting enabled state of the controls once the form has loaded.
      OnDocumentModelStateChanged();
    }

    private void BindData()
    {
      // BindData runs from the load handler on the UI thread, so Current here is that thread's
      // context; it is stored on the device list before the grid is bound to it.
      ControllerManager.DocumentModel.Devices.Ctx = SynchronizationContext.Current;
      ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.DataSource = ControllerManager.DocumentModel.Devices;
    }

    /// <summary>
    /// Cancelling the close and hiding the form keeps the instance and its bindings for reuse; the
    /// main menu's check mark is cleared to match.
    /// </summary>
    public void OnFormClosing(object sender, FormClosingEventArgs e)
    {
      ControllerManager.MainForm.NodeToolStripMenuItem.Checked = false;
      ControllerManager.NodeForm.Hide();
      e.Cancel = true;
    }

    #endregion

    #region TreeInfoView
    /// <summary>
    /// Builds a device's tree. The root is, for example, "Id: 5; Switch", with one child per parsed
    /// NODE_INFO parameter. A parameter with one text value shows as "Name: value". With several
    /// values, the header shows the raw bytes from GetHex and each value becomes a grandchild. With
    /// none, only the raw bytes are shown.
    /// </summary>
    private PrefetchedObject CreatePrefetchedObject(object currentObject)
    {
      IDeviceInfo nodeInfo = (IDeviceInfo)currentObject;
      List<ParamValue> paramValueList = GetNodeInfoPayloadValues(nodeInfo);
      PrefetchedObject nodeInfoObj = new PrefetchedObject();
      nodeInfoObj.Text = string.Format("Id: {0}; {1}", nodeInfo.Id, nodeInfo.Type);
      nodeInfoObj.ImageIndex = 2;
      foreach (ParamValue param in paramValueList)
      {
        string name = param.ParamDefinition.Text;
        List<string> values = param.TextValueList;
        PrefetchedObject nodeInfoChild = new PrefetchedObject();
        nodeInfoChild.ImageIndex = 3;
        if (param.TextValueList.Count == 1)
        {
          nodeInfoChild.Text = string.Format("{0}: {1}", name, values[0]);
        }
        else if (param.TextValueList.Count > 1)
        {
          nodeInfoChild.Text = string.Format("{0}: {1}", name, Pridevex.Framework.Tools.GetHex(param.ByteValueList.ToArray(), " ", false));
          foreach (string value in param.TextValueList)
          {
            PrefetchedObject nodeInfoGrandChild = new PrefetchedObject();
            nodeInfoGrandChild.Text = value;
            nodeInfoGrandChild.ImageIndex = 4;
            nodeInfoChild.Children.Add(nodeInfoGrandChild);
          }
        }
        else
          nodeInfoChild.Text = string.Format("{0}: {1}", name, Pridevex.Framework.Tools.GetHex(param.ByteValueList.ToArray(), " ", false));

        // A parameter with a group name goes under a group node titled with that name, which is
        // created the first time it is needed; parameters without one hang directly under the
        // root.
        if (!string.IsNullOrEmpty(param.ParamDefinition.GroupName))
        {
          // The search covers the whole tree built so far, so later parameters in the same group
          // join the existing group node.
          PrefetchedObject foundChild = FindPrefetchedObject(nodeInfoObj, param.ParamDefinition.GroupName);
          if (foundChild != null)
          {
            foundChild.Children.Add(nodeInfoChild);
          }
          else
          {
            PrefetchedObject nodeInfoGrantChild = new PrefetchedObject();
            nodeInfoGrantChild.ImageIndex = 3;
            nodeInfoGrantChild.Text = param.ParamDefinition.GroupName;
            nodeInfoGrantChild.Children.Add(nodeInfoChild);
            nodeInfoObj.Children.Add(nodeInfoGrantChild);
          }
        }
        else
        {
          nodeInfoObj.Children.Add(nodeInfoChild);
        }
      }
      return nodeInfoObj;
    }

    /// <summary>
    /// Depth-first search that returns the first node whose Text equals name, counting the starting
    /// node itself, or null when nothing matches.
    /// </summary>
    private PrefetchedObject FindPrefetchedObject(PrefetchedObject node, string name)
    {
      PrefetchedObject foundObj = null;
      if (node.Text == name)
        return node;

      if (node.Children != null && node.Children.Count > 0)
      {
        foreach (PrefetchedObject obj in node.Children)
        {
          foundObj = FindPrefetchedObject(obj, name);
          if (foundObj != null)
            break;
        }
      }
      return foundObj;
    }

    /// <summary>
    /// Rebuilds a NODE_INFO frame from stored device fields: the class key, the command key, then
    /// Capability, Security, Reserved, Generic and Specific, and finally the supported command
    /// classes. The frame is parsed with the XML definitions, and the parameter values of the first
    /// parsed class are returned. If parsing yields nothing, the result is null.
    /// </summary>
    private List<ParamValue> GetNodeInfoPayloadValues(IDeviceInfo device)
    {
      CommandClass cmdClass1 = ControllerManager.XmlDataManager.FindCommandClass("ZWAVE_CMD_CLASS", (byte)1);
      Command cmd1 = ControllerManager.XmlDataManager.FindCommand("ZWAVE_CMD_CLASS", (byte)1, "NODE_INFO");

      List<byte> frame = new List<byte>();
      frame.Add(cmdClass1.KeyId);
      frame.Add(cmd1.KeyId);
      frame.AddRange(new byte[] { device.Capability, device.Security, device.Reserved, device.Generic, device.Specific });
      if (device.SupportedCommandClasses != null)
        frame.AddRange(device.SupportedCommandClasses);

      CommandClassValue[] v = null;
      ControllerManager.XmlDataManager.ParseApplicationObject(frame.ToArray(), ref v);

      if (v != null)
        return v[0].CommandValue.ParamValues;
      
      return null;
    }
    #endregion

    /// <summary>
    /// Event from nodesHAL OnDocumentModelStateChanged.
    /// IInstallerController device has been changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnDocumentModelStateChanged(object sender, EventArgs e)
    {
      // Public event signature that forwards to the parameterless worker below.
      OnDocumentModelStateChanged();
    }

    /// <summary>
    /// Delegate type used to re-enter the worker through Control.Invoke.
    /// </summary>
    delegate void OnDocumentModelStateChangedDelegate();
    private void OnDocumentModelStateChanged()
    {
      // Nothing is done when the form was never created or is already disposed.
      if (ControllerManager.NodeForm != null && !ControllerManager.NodeForm.IsDisposed)
      {
        // Model events can arrive off the UI thread; Invoke blocks until the UI thread has run
        // this same method, and the return keeps the body from running twice.
        if (ControllerManager.NodeForm.InvokeRequired)
        {
          ControllerManager.NodeForm.Invoke(new OnDocumentModelStateChangedDelegate(OnDocumentModelStateChanged));
          return;
        }


        // Add and remove are enabled only when a controller exists and its NetworkRole has bit 8
        // clear or bit 16 set. For example, role 24 (8|16) enables them, while role 8 alone
        // disables them.
        ControllerManager.NodeForm.vcAddNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && (((int)ControllerManager.DocumentModel.Controller.NetworkRole & 8) == 0 || ((int)ControllerManager.DocumentModel.Controller.NetworkRole & 16) != 0);
        ControllerManager.NodeForm.vcRemoveNodeToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && (((int)ControllerManager.DocumentModel.Controller.NetworkRole & 8) == 0 || ((int)ControllerManager.DocumentModel.Controller.NetworkRole & 16) != 0);
        ControllerManager.NodeForm.vcNodesListView.Enabled = ControllerManager.DocumentModel.Controller != null;
        ControllerManager.NodeForm.vcNodeInfoTreeView.Enabled = ControllerManager.DocumentModel.Controller != null;
        // Set-all-on needs at least one device in the model, while set on and set off below need a
        // current device.
        ControllerManager.NodeForm.vcSetAllOnToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.Devices.Count > 0;
        ControllerManager.NodeForm.vcSetOffToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.CurrentDevice != null;
        ControllerManager.NodeForm.vcSetOnToolStripButton.Enabled = ControllerManager.DocumentModel.Controller != null && ControllerManager.DocumentModel.CurrentDevice != null;
        ControllerManager.NodeForm.vcToolStripMain.Enabled = ControllerManager.DocumentModel.Controller != null;
      }
    }

    /// <summary>
    /// Remove a node from the list.
    /// </summary>
    /// <param name="removedNodeId">The node ID</param>
    public void RemoveControllerNode(byte removedNodeId)
    {
      RemoveControllerNodeInternal(removedNodeId);
    }

    private void RemoveControllerNodeInternal(byte removedNodeId)
    {
      // ID 0 is treated as "no node" and ignored.
      if (removedNodeId > 0)
        ControllerManager.DocumentModel.RemoveDevice(removedNodeId);
    }

    /// <summary>
    /// Add a node to the list
    /// </summary>
    /// <param name="addedNode"></param>
    public void AddControllerNode(IDeviceInfo addedNode)
    {
      // A null node skips all list changes and falls through to the failure log message.
      if (addedNode != null)
      {
        //if node was a failed node we should remove it from DocumentModel
        ControllerManager.DocumentModel.RemoveDevice(addedNode.Id);

        if (!nodesAddedFailedList.Contains(addedNode.Id))
        {
          GenericDevice genericDevice1 = ControllerManager.XmlDataManager.FindGenericDevice(addedNode.Generic);
          if (genericDevice1 != null)
          {
            // Uses the XML generic-device entry's Text, falling back to its Name when Text is
            // empty; an unknown generic class becomes "Generic Device:" followed by the hex byte.
            addedNode.Type = string.IsNullOrEmpty(genericDevice1.Text) ? genericDevice1.Name : genericDevice1.Text;
          }
          else
          {
            addedNode.Type = string.Concat("Generic Device:" + Tools.ToHexString(addedNode.Generic));
          }
          ControllerManager.DocumentModel.Devices.Add(addedNode);
        }
      }

      // Success is logged only for a non-null node whose ID is not in the failed list.
      if (addedNode != null && !nodesAddedFailedList.Contains(addedNode.Id))
        ControllerManager.LogManager.LogMessage("Node added to the network...");
      else
        ControllerManager.LogManager.LogMessage("Add Node to the network failed...");
    }

    /// <summary>
    /// Request Node Info for the selected node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnNodeInfoClick(object sender, EventArgs e)
    {
      IDeviceInfo device = ControllerManager.DocumentModel.CurrentDevice;
      // Wraps NodeInfoAction with the controller, node ID and device as its arguments, so the same
      // request can either run now or wait in the queue.
      QueueAction queueAction = new QueueAction(new FunctionCaller<IDeviceInfo, IController, byte, IDeviceInfo>(NodesHAL.NodeInfoAction),
          new object[] { ControllerManager.DocumentModel.Controller, device.Id, device}, Resources.MsgGetNodeReport, true, (byte)96, "Request Node Information", 0);
      // Sent at once when the node is listening, its queue is overridden, or Security has bit 32
      // or 64 set (for example Security 0x40). Otherwise it waits in that node's command queue and
      // a log line says so.
      if (device.IsListening || device.IsCommandQueueOverrided || (device.Security & 32) != 0 || (device.Security & 64) != 0)
        device = (IDeviceInfo)ControllerManager.DoAction(queueAction);
      else
      {
        ControllerManager.AddQueueCommand(device.Id, queueAction);
        ControllerManager.LogManager.LogMessage(string.Format("{0} added to command queue for Node {1}.", "Request Node Information", device.Id));
      }
    }

    /// <summary>
    /// Add node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnAddNodeClick(object sender, EventArgs e)
    {
      // Clearing first means failures from an earlier add do not block nodes added in this one.
      nodesAddedFailedList.Clear();
      ControllerManager.DoAction(new FunctionCaller<IDeviceInfo, IController>(NodesHAL.AddNodeAction),
          new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgAddNode, true, (byte)74);
      // The routing topology is reloaded after every add attempt, whatever its outcome.
      ControllerManager.Actions.RoutingTableFormActions.OnReloadTopologyClick(null, null);
    }

    /// <summary>
    /// Remove node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnRemoveNodeClick(object sender, EventArgs e)
    {
      // The layer returns the removed node's ID, with 0 meaning no node was removed.
      byte retValue =  (byte)ControllerManager.DoAction(new FunctionCaller<byte, IController>(NodesHAL.RemoveNodeAction),
          new object[] { ControllerManager.DocumentModel.Controller }, Resources.MsgRemoveNode, true,
          (byte)75);
      // The model and topology change only when a real node ID came back.
      if (retValue > 0)
      {
        RemoveControllerNodeInternal(retValue);
        ControllerManager.Actions.RoutingTableFormActions.OnReloadTopologyClick(null, null);
      }
    }

    /// <summary>
    /// Sends a ping frame to the selected node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnReachNodeClick(object sender, EventArgs e)
    {
      // Runs under DoAction with a progress message. A disconnected controller is reopened on its
      // own serial port before anything is sent.
      ControllerManager.DoAction(new EventHandler(
          delegate
          {
            // Force comport reconnection
            if (ControllerManager.DocumentModel.Controller != null)
            {
              if (ControllerManager.DocumentModel.Controller.ConnectionStatus == Enums.ConnectionStatuses.Disconnected)
                ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
              if (ControllerManager.DocumentModel.CurrentDevice != null)
              {
                // Sends a two-byte all-zero payload to the current device with the acknowledge and
                // auto-route options.
                ControllerManager.DocumentModel.Controller.SendData(ControllerManager.DocumentModel.CurrentDevice.Id, new byte[2], Enums.TransmitOptions.TransmitOptionAcknowledge | Enums.TransmitOptions.TransmitOptionAutoRoute);
              }
            }
          }), null, Resources.MsgReachNodeProgress, false, (byte)0);
    }

    /// <summary>
    /// SetOn for the selected node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnSetOnClick(object sender, EventArgs e)
    {
      SendBasicSetOnOff(true, GetSelectedDevices());
    }

    private List<IDeviceInfo> GetSelectedDevices()
    {
      // The default includes every selected row, even the controller's own node.
      return GetSelectedDevices(false);
    }

    /// <summary>
    /// Collects the bound devices of the selected grid rows. When excludeConnectedDevice is true,
    /// the row whose ID equals the controller's ID is left out.
    /// </summary>
    private List<IDeviceInfo> GetSelectedDevices(bool excludeConnectedDevice)
    {
      List<IDeviceInfo> selectedDevices = new List<IDeviceInfo>();
      foreach (DataGridViewRow row in ControllerManager.NodeForm.nodeGridViewControl.nodesGridView.SelectedRows)
      {
        IDeviceInfo device = row.DataBoundItem as IDeviceInfo;
        if (device != null)
        {
          if (!excludeConnectedDevice || device.Id != ControllerManager.DocumentModel.Controller.Id)
            selectedDevices.Add(device);
        }
      }
      return selectedDevices;
    }
    /// <summary>
    /// SetOff for the selected node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnSetOffClick(object sender, EventArgs e)
    {
      SendBasicSetOnOff(false, GetSelectedDevices());
    }

    /// <summary>
    /// SetOn for all nodes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnSetAllOnClick(object sender, EventArgs e)
    {
      SendSwitchOnOff(true);
    }

    /// <summary>
    /// SetOff for all nodes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnSetAllOffClick(object sender, EventArgs e)
    {
      SendSwitchOnOff(false);
    }

    /// <summary>
    /// Sends to every device in the model through SendSwitchOnOffAction, while SendBasicSetOnOff
    /// below sends only to the given devices through SendBasicSetOnOffAction.
    /// </summary>
    private void SendSwitchOnOff(bool isOn)
    {
      ControllerManager.DoAction(new ProcedureCaller<IController, IList<IDeviceInfo>, bool>(NodesHAL.SendSwitchOnOffAction),
          new object[] { ControllerManager.DocumentModel.Controller, ControllerManager.DocumentModel.Devices, isOn }, Resources.MsgSetOn, true, (byte)0);
    }

    private void SendBasicSetOnOff(bool isOn, List<IDeviceInfo> selectedNodes)
    {
      ControllerManager.DoAction(new ProcedureCaller<IController, IList<IDeviceInfo>, bool>(NodesHAL.SendBasicSetOnOffAction),
          new object[] { ControllerManager.DocumentModel.Controller, selectedNodes, isOn }, Resources.MsgSetOn, true, (byte)0);
    }

    /// <summary>
    /// SetValue/GetValue for the selected node
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnBasicToggleToolStripButtonClick(object sender, EventArgs e)
    {
      //remove basic set destination from the selected nodes to prevent double basic set.
      List<IDeviceInfo> selectedNodes = GetSelectedDevices(true);

      // The toggle button's checked state is passed as the bool argument to BasicGetAction.
      ControllerManager.DoAction(new ProcedureCaller<IController, IList<IDeviceInfo>, bool>(NodesHAL.BasicGetAction),
          new object[] { ControllerManager.DocumentModel.Controller, selectedNodes, ControllerManager.NodeForm.vcBasicToggleToolStripButton.Checked }, Resources.MsgSetOn, true, (byte)0);
    }

    /// <summary>
    /// Syncs node status with interface availability
    /// </summary>
    public void OnControllerNodeStatusChanged(NodeStatusChangedEventArgs args)
    {
      // Only Failed is handled; every other status is ignored.
      switch (args.Status)
      {
        case Enums.NodeStatuses.Failed:
          ControllerManager.LogManager.LogOperationFailure(string.Format("NodesStatuses.Failed received Node:{0}...", args.SourceNodeId));
          // The ID affects every later AddControllerNode call until the next add click clears the
          // list; repeated reports add duplicate entries.
          nodesAddedFailedList.Add(args.SourceNodeId);
          break;
      }
    }
  }
}
