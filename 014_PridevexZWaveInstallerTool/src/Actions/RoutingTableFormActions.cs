/*
 * Handles the routing table form's events and drives the controller for the topology view. On load
 * it ticks the main form's topology map menu item, binds the map to the document model's
 * TopologyMapItemCollection and shows a fresh NodeTypeColors object in a property grid. On close
 * it unticks that item. Reload, rediscovery, link-quality checks and colour edits each pass a
 * delegate to ControllerManager.DoAction. Inside each delegate the controller's serial port is
 * reopened first if its ConnectionStatus is Error. ReloadTopology is the one place that clears and
 * refills the shared item collection.
 */
using System;
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.InstallerTool.Models;

namespace Pridevex.ZWave.InstallerTool.Actions {
  public class RoutingTableFormActions : BaseAction {
    #region Constructor

    public RoutingTableFormActions(ControllerManager controller)
      : base(controller) {
    }

    #endregion

    #region Methods

    /// <summary>
    /// The map is bound to the same collection object that ReloadTopology later clears and refills,
    /// so a reload never has to rebind DataSource.
    /// </summary>
    public void OnFormLoad(object sender, EventArgs e) {
      // reset Topology map stripmenu checkbox
      ControllerManager.MainForm.TopologyMapToolStripMenuItem.Checked = true;
      ControllerManager.RoutingTableForm.TopologyMap.DataSource = ControllerManager.DocumentModel.TopologyMapItemCollection;

      // A new NodeTypeColors instance is made on every load. OnNodeTypeColorsPropertyValueChanged
      // calls Save on whichever instance the grid holds.
      ControllerManager.RoutingTableForm.PropertyGridNodeTypeColors.SelectedObject = 
        new NodeTypeColors(); 
    }

    /// <summary>
    /// Clears the menu check that OnFormLoad set, so the menu item matches whether the form is
    /// open.
    /// </summary>
    public void OnFormClosing(object sender, FormClosingEventArgs e) {
      ControllerManager.MainForm.TopologyMapToolStripMenuItem.Checked = false;
    }

    /// <summary>
    /// Any exception from ReloadTopology is caught and discarded inside the delegate, so DoAction
    /// never receives it.
    /// </summary>
    public void OnReloadTopologyClick(object sender, EventArgs e) {
      ControllerManager.DoAction(new EventHandler(delegate(object s, EventArgs ea) {
        try {
          ReloadTopology();
        }
        catch {
        }
      }), null, Properties.Resources.MsgReLoadingTopology, false, 0);
    }

    /// <summary>
    /// Does nothing when no controller is set. BeginUpdate and EndUpdate wrap the clear and refill,
    /// and the finally makes sure EndUpdate runs even if GetNodes or GetRoutingInfo throws, which
    /// can leave the collection only partly filled.
    /// </summary>
    private void ReloadTopology() {
      if (ControllerManager.DocumentModel.Controller != null) {
        if (ControllerManager.DocumentModel.Controller.ConnectionStatus == Pridevex.ZWave.Enums.ConnectionStatuses.Error) {
          ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
        }

        ControllerManager.DocumentModel.TopologyMapItemCollection.BeginUpdate();
        try {
        ControllerManager.DocumentModel.TopologyMapItemCollection.Clear();
        // GetNodes is called before IncludedNodes is read, so the loop walks the list as it stands
        // after that call.
        ControllerManager.DocumentModel.Controller.GetNodes();
        foreach (Pridevex.ZWave.Devices.IDeviceInfo di in ControllerManager.DocumentModel.Controller.IncludedNodes) {
          // The returned byte array goes to TopologyMapItem without being parsed here, together
          // with the XmlDataManager.
          byte[] rTable = ControllerManager.DocumentModel.Controller.GetRoutingInfo(di.Id, 0, 0);
          ControllerManager.DocumentModel.TopologyMapItemCollection.Add(
            new TopologyMapItem(di, rTable, ControllerManager.XmlDataManager));
        }
        }
        finally {
        ControllerManager.DocumentModel.TopologyMapItemCollection.EndUpdate();
        }
      }
    }

    /// <summary>
    /// Sends a neighbor update request for DocumentModel.CurrentDevice and then reloads the
    /// topology. When no device is current, no request is sent, but the reload still happens.
    /// </summary>
    public void OnDoRediscoveryClick(object sender, EventArgs e) {
      ControllerManager.DoAction(new EventHandler(delegate(object s, EventArgs ea) {
        if (ControllerManager.DocumentModel.Controller != null) {
          if (ControllerManager.DocumentModel.Controller.ConnectionStatus == Pridevex.ZWave.Enums.ConnectionStatuses.Error) {
            ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
          }

          if (ControllerManager.DocumentModel.CurrentDevice != null) {
            Pridevex.ZWave.Enums.RequestNeighborUpdateStatuses status = 
              ControllerManager.DocumentModel.Controller.RequestNodeNeighborUpdate(
                ControllerManager.DocumentModel.CurrentDevice.Id);

            // Started shows no message. Done shows the done text. Failed, and any other status
            // value, show the failed text.
            switch (status) {
              case Pridevex.ZWave.Enums.RequestNeighborUpdateStatuses.Started:
                break;
              case Pridevex.ZWave.Enums.RequestNeighborUpdateStatuses.Done:
                ControllerManager.ShowMessage(Properties.Resources.MsgRequestNeighborUpdateDone, false);
                break;
              case Pridevex.ZWave.Enums.RequestNeighborUpdateStatuses.Failed:
                ControllerManager.ShowMessage(Properties.Resources.MsgRequestNeighborUpdateFailed, false);
                break;
              default:
                ControllerManager.ShowMessage(Properties.Resources.MsgRequestNeighborUpdateFailed, false);
                break;
            }
          }
        }
      }), null, Properties.Resources.MsgRediscoveryProgress, false, 0);

      // The reload goes through its own DoAction call after this one returns, whatever status the
      // neighbor update produced.
      OnReloadTopologyClick(sender, e);
    }
    
    /// <summary>
    /// Works only when the form is alive and the selected map cell has both nodes and both tags.
    /// The vertical node's device is the sender and the horizontal node's device is the target of
    /// the power level test.
    /// </summary>
    public void OnCheckLinkQuality(object sender, EventArgs e) {
      if ((ControllerManager.RoutingTableForm != null)
        && (!ControllerManager.RoutingTableForm.IsDisposed)
        && (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement != null)
        && (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode != null)
        && (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode != null)
        && (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode.Tag != null)
        && (ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode.Tag != null)
        ) {
        Pridevex.ZWave.Devices.IDeviceInfo srcDevice = ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.VerticalNode.Tag.Device;
        Pridevex.ZWave.Devices.IDeviceInfo destDevice = ControllerManager.RoutingTableForm.TopologyMap.SelectedElement.HorizontalNode.Tag.Device;

        // Both values are read from the form before DoAction is called, so the delegate uses the
        // values as they were at click time.
        byte txLevel = (byte)ControllerManager.RoutingTableForm.TxLevelNumericUpDown.Value;
        short numberOfFrames = (short)ControllerManager.RoutingTableForm.NumberOfFramesNumericUpDown.Value;

        ControllerManager.DoAction(new EventHandler(delegate(object s, EventArgs ea) {
          if (ControllerManager.DocumentModel.Controller != null) {
            if (ControllerManager.DocumentModel.Controller.ConnectionStatus == Pridevex.ZWave.Enums.ConnectionStatuses.Error) {
              ControllerManager.DocumentModel.Controller.Open(ControllerManager.DocumentModel.Controller.SerialPort);
            }

            // Saves the session layer's request timeout and raises it to 10 seconds only when more
            // than 40 frames are requested (41 gives 10 s, 40 keeps the old value). It is restored
            // after SendData returns.
            TimeSpan reqTimeout = ControllerManager.ZWaveManager.SessionLayer.RequestTimeout;
            if (numberOfFrames > 40) {
              ControllerManager.ZWaveManager.SessionLayer.RequestTimeout = new TimeSpan(0, 0, 10);
            }

            // The command payload is the destination id, the tx level, then the frame count as
            // big-endian high and low bytes. For example, 300 frames (0x012C) gives 0x01, 0x2C.
            // The frame is sent with acknowledge and auto-route options.
            ControllerManager.DocumentModel.Controller.SendData(
              srcDevice.Id,
              ControllerManager.XmlDataManager.FillCommand(
                "COMMAND_CLASS_POWERLEVEL", "POWERLEVEL_TEST_NODE_SET", new byte[] { destDevice.Id, txLevel, (byte)((numberOfFrames >> 8) & 0xff), (byte)(numberOfFrames & 0xff) }), 
              Pridevex.ZWave.Enums.TransmitOptions.TransmitOptionAcknowledge | Pridevex.ZWave.Enums.TransmitOptions.TransmitOptionAutoRoute);

            ControllerManager.ZWaveManager.SessionLayer.RequestTimeout = reqTimeout;
          }
        }), null, Properties.Resources.MsgCheckLinkQualityProgress, false, 0);
      }
    }

    /// <summary>
    /// Acts only when the sender is a PropertyGrid holding a NodeTypeColors object. It saves the
    /// edited colours, then rebuilds the topology with the same exception-discarding wrapper as
    /// OnReloadTopologyClick.
    /// </summary>
    public void OnNodeTypeColorsPropertyValueChanged(object sender, PropertyValueChangedEventArgs e) {
      if (sender is PropertyGrid) {
        PropertyGrid grid = sender as PropertyGrid;
        if ((grid.SelectedObject != null) && (grid.SelectedObject is NodeTypeColors)) {
          ((NodeTypeColors)grid.SelectedObject).Save();
          ControllerManager.DoAction(new EventHandler(delegate(object s, EventArgs ea) {
            try {
              ReloadTopology();
            }
            catch {
            }
          }), null, Properties.Resources.MsgReLoadingTopology, false, 0);
        }
      }
    }
    #endregion
  }
}
