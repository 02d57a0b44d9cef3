using System;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Interfaces;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;

namespace Pridevex.ZWave.InstallerTool.Dispatchers
{
    /// <summary>
    /// Connects NodeForm events, its tool strip buttons and document model changes to the
    /// NodeFormActions handlers. Drop removes exactly what Bind adds.
    /// </summary>
    public class NodeFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            NodeForm nodeForm = view as NodeForm;

            nodeForm.Load += actions.NodeFormActions.OnFormLoad;
            nodeForm.FormClosing += actions.NodeFormActions.OnFormClosing;
            nodeForm.vcAddNodeToolStripButton.Click += actions.NodeFormActions.OnAddNodeClick;
            nodeForm.vcRemoveNodeToolStripButton.Click += actions.NodeFormActions.OnRemoveNodeClick;
            nodeForm.vcSetOnToolStripButton.Click += actions.NodeFormActions.OnSetOnClick;
            nodeForm.vcSetOffToolStripButton.Click += actions.NodeFormActions.OnSetOffClick;
            nodeForm.vcSetAllOnToolStripButton.Click += actions.NodeFormActions.OnSetAllOnClick;
            nodeForm.vcSetAllOffToolStripButton.Click += actions.NodeFormActions.OnSetAllOffClick;
            nodeForm.vcReachNodeToolStripButton.Click += actions.NodeFormActions.OnReachNodeClick;
            nodeForm.vcNodeInfoToolStripButton.Click += actions.NodeFormActions.OnNodeInfoClick;
            nodeForm.vcBasicToggleToolStripButton.Click += actions.NodeFormActions.OnBasicToggleToolStripButtonClick;

            documentModel.DocumentModelStateChanged += actions.NodeFormActions.OnDocumentModelStateChanged;
            // The single-node buttons follow the selected row.
            documentModel.DevicesCurrencyManager.PositionChanged += actions.NodeFormActions.OnDocumentModelStateChanged;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            NodeForm nodeForm = view as NodeForm;

            nodeForm.Load -= actions.NodeFormActions.OnFormLoad;
            nodeForm.FormClosing -= actions.NodeFormActions.OnFormClosing;
            nodeForm.vcAddNodeToolStripButton.Click -= actions.NodeFormActions.OnAddNodeClick;
            nodeForm.vcRemoveNodeToolStripButton.Click -= actions.NodeFormActions.OnRemoveNodeClick;
            nodeForm.vcSetOnToolStripButton.Click -= actions.NodeFormActions.OnSetOnClick;
            nodeForm.vcSetOffToolStripButton.Click -= actions.NodeFormActions.OnSetOffClick;
            nodeForm.vcSetAllOnToolStripButton.Click -= actions.NodeFormActions.OnSetAllOnClick;
            nodeForm.vcSetAllOffToolStripButton.Click -= actions.NodeFormActions.OnSetAllOffClick;
            nodeForm.vcReachNodeToolStripButton.Click -= actions.NodeFormActions.OnReachNodeClick;
            nodeForm.vcNodeInfoToolStripButton.Click -= actions.NodeFormActions.OnNodeInfoClick;
            nodeForm.vcBasicToggleToolStripButton.Click -= actions.NodeFormActions.OnBasicToggleToolStripButtonClick;

            documentModel.DocumentModelStateChanged -= actions.NodeFormActions.OnDocumentModelStateChanged;
            documentModel.DevicesCurrencyManager.PositionChanged -= actions.NodeFormActions.OnDocumentModelStateChanged;
        }
    }
}
