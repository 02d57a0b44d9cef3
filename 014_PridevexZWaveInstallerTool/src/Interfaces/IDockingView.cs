/*
 * Lets a view hand over the form that hosts it.
 */
using System.Windows.Forms;


namespace Pridevex.ZWave.InstallerTool.Interfaces
{    
    public interface IDockingView
    {
        Form ViewContainer { get; }
    }
}
