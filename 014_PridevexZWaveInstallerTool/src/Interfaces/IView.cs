/*
 * Contract for a view: the form that contains it, plus a dock style that can be read and set.
 */
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Models;

namespace Pridevex.ZWave.InstallerTool.Interfaces
{
    public interface IView
    {
        Form ViewContainer { get; }
        DockStyle DockStyle { set; get; }
    }
}
