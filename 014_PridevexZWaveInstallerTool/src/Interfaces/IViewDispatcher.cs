/*
 * Attaches a view to an action collection and document model with Bind, and detaches it with Drop,
 * which takes the same three arguments.
 */
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Models;


namespace Pridevex.ZWave.InstallerTool.Interfaces
{
    public interface IViewDispatcher
    {
        void Bind(IView view, ActionCollection actions, DocumentModel documentModel);
        void Drop(IView view, ActionCollection actions, DocumentModel documentModel);
    }
}
