/*
 * Attaches the log form's Load and FormClosing events to LogFormActions handlers in Bind, detaches
 * the same pair in Drop, and leaves the document model untouched.
 */
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;
using Pridevex.ZWave.InstallerTool.Interfaces;

namespace Pridevex.ZWave.InstallerTool.Dispatchers
{
    public class LogFormDispatcher : IViewDispatcher
    {
        public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            // A view that is not a LogForm turns into null here and throws below.
            LogForm logForm = view as LogForm;

            logForm.Load += actions.LogFormActions.OnFormLoad;
            logForm.FormClosing += actions.LogFormActions.OnFormClosing;        
        }

        public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
        {
            LogForm logForm = view as LogForm;

            logForm.Load -= actions.LogFormActions.OnFormLoad;
            logForm.FormClosing -= actions.LogFormActions.OnFormClosing;
        }
    }
}
