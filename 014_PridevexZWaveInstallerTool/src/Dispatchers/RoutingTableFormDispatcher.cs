/*
 * Wires the routing-table form's load and close events, its topology-reload and rediscovery menu
 * items, its link-quality button and its node-type color grid to RoutingTableFormActions. Drop
 * detaches the same six handlers. Unlike the controller dispatcher, this one never subscribes to
 * the document model.
 */
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Interfaces;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;

namespace Pridevex.ZWave.InstallerTool.Dispatchers
{
    public class RoutingTableFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            // A view of another type yields null here, and the next line throws.
            RoutingTableForm routingTableForm = view as RoutingTableForm;

            routingTableForm.Load += actions.RoutingTableFormActions.OnFormLoad;
            routingTableForm.FormClosing += actions.RoutingTableFormActions.OnFormClosing;
            routingTableForm.ReloadTopologyToolStripMenuItem.Click +=
                actions.RoutingTableFormActions.OnReloadTopologyClick;
            routingTableForm.DoRediscoveryToolStripMenuItem.Click += actions.RoutingTableFormActions.OnDoRediscoveryClick;
            // PropertyGrid raises PropertyValueChanged after an edited value is committed, so the
            // handler sees the new color.
            routingTableForm.PropertyGridNodeTypeColors.PropertyValueChanged +=
                actions.RoutingTableFormActions.OnNodeTypeColorsPropertyValueChanged;
            routingTableForm.CheckLinkQualityButton.Click += actions.RoutingTableFormActions.OnCheckLinkQuality;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            RoutingTableForm routingTableForm = view as RoutingTableForm;

            // Removal works because delegates to the same target and method compare equal, so each
            // -= undoes one matching +=.
            routingTableForm.Load -= actions.RoutingTableFormActions.OnFormLoad;
            routingTableForm.FormClosing -= actions.RoutingTableFormActions.OnFormClosing;
            routingTableForm.ReloadTopologyToolStripMenuItem.Click -=
                actions.RoutingTableFormActions.OnReloadTopologyClick;
            routingTableForm.DoRediscoveryToolStripMenuItem.Click -=
                actions.RoutingTableFormActions.OnDoRediscoveryClick;
            routingTableForm.PropertyGridNodeTypeColors.PropertyValueChanged -=
                actions.RoutingTableFormActions.OnNodeTypeColorsPropertyValueChanged;
            routingTableForm.CheckLinkQualityButton.Click -= actions.RoutingTableFormActions.OnCheckLinkQuality;
        }
    }
}
