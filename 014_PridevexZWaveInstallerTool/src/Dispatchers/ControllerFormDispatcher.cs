/*
 * Connects a controller form's load and close events, toolbar buttons, command-class memory
 * buttons and network-role options to the handlers in ControllerFormActions. It also subscribes
 * one handler to the document model's state changes. Drop removes the same set, one -= for each +=
 * in Bind. Because events accept duplicates, calling Bind twice without Drop attaches every
 * handler twice.
 */
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Interfaces;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;

namespace Pridevex.ZWave.InstallerTool.Dispatchers
{
    public class ControllerFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            // as gives null for a view that is not a ControllerForm, and the next line would then
            // throw, so the caller must pass the matching view.
            ControllerForm controllerForm = view as ControllerForm;

            controllerForm.Load += actions.ControllerFormActions.OnFormLoad;
            controllerForm.FormClosing += actions.ControllerFormActions.OnFormClosing;
            controllerForm.vcResetToolStripButton.Click += actions.ControllerFormActions.OnResetControllerClick;
            controllerForm.vcStartLearnModeToolStripButton.Click += actions.ControllerFormActions.OnStartLearnModeClick;
            controllerForm.vcRequestUpdateToolStripButton.Click += actions.ControllerFormActions.OnRequestNetworkUpdateClick;
            controllerForm.vcCreateNewPrimaryToolStripButton.Click += actions.ControllerFormActions.OnCreateNewPrimaryClick;
            controllerForm.vcShiftToolStripButton.Click += actions.ControllerFormActions.OnShiftControllerClick;
            // These two buttons belong to the embedded controllerViewControl rather than to the
            // form itself.
            controllerForm.controllerViewControl.vcBtnLoadCClassesFromDeviceMemory.Click += actions.ControllerFormActions.OnLoadCClassesFromDeviceMemory;
            controllerForm.controllerViewControl.vcBtnSaveCClassesToDeviceMemory.Click += actions.ControllerFormActions.OnSaveCClassesToDeviceMemory;

            // Each of the three role options has its own handler, and the assign button has a
            // separate one.
            controllerForm.vcSucRadioButton.Click += actions.ControllerFormActions.OnSUCNetworkRoleOptionClick;
            controllerForm.vcSisRadioButton.Click += actions.ControllerFormActions.OnSISNetworkRoleOptionClick;
            controllerForm.vcNoneRadioButton.Click += actions.ControllerFormActions.OnNoneNetworkRoleOptionClick;
            controllerForm.vcCmdAssign.Click += actions.ControllerFormActions.OnAssignNetworkRoleOptionClick;

            // From here on, the model holds a reference to the ControllerFormActions handler until
            // Drop removes it.
            documentModel.DocumentModelStateChanged += actions.ControllerFormActions.OnDocumentModelStateChanged;
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            // The same as cast applies: a view of another type makes this method throw on the next
            // line.
            ControllerForm controllerForm = view as ControllerForm;

            controllerForm.Load -= actions.ControllerFormActions.OnFormLoad;
            controllerForm.FormClosing -= actions.ControllerFormActions.OnFormClosing;
            controllerForm.vcResetToolStripButton.Click -= actions.ControllerFormActions.OnResetControllerClick;
            controllerForm.vcStartLearnModeToolStripButton.Click -= actions.ControllerFormActions.OnStartLearnModeClick;
            controllerForm.vcRequestUpdateToolStripButton.Click -= actions.ControllerFormActions.OnRequestNetworkUpdateClick;
            controllerForm.vcCreateNewPrimaryToolStripButton.Click -= actions.ControllerFormActions.OnCreateNewPrimaryClick;
            controllerForm.vcShiftToolStripButton.Click -= actions.ControllerFormActions.OnShiftControllerClick;
            controllerForm.controllerViewControl.vcBtnLoadCClassesFromDeviceMemory.Click -= actions.ControllerFormActions.OnLoadCClassesFromDeviceMemory;
            controllerForm.controllerViewControl.vcBtnSaveCClassesToDeviceMemory.Click -= actions.ControllerFormActions.OnSaveCClassesToDeviceMemory;
            controllerForm.vcSucRadioButton.Click -= actions.ControllerFormActions.OnSUCNetworkRoleOptionClick;
            controllerForm.vcSisRadioButton.Click -= actions.ControllerFormActions.OnSISNetworkRoleOptionClick;
            controllerForm.vcNoneRadioButton.Click -= actions.ControllerFormActions.OnNoneNetworkRoleOptionClick;
            controllerForm.vcCmdAssign.Click -= actions.ControllerFormActions.OnAssignNetworkRoleOptionClick;

            // Without this line, model state changes would keep invoking the handler after the
            // form has been dropped.
            documentModel.DocumentModelStateChanged -= actions.ControllerFormActions.OnDocumentModelStateChanged;
        }
    }
}
