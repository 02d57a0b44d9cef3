/*
 * Connects MainForm events to the handlers in actions.MainFormActions and disconnects them again.
 * Bind and Drop handle the same ten events: form load, form closing, the dock panel's active
 * content change, and seven menu item clicks. Drop only removes what Bind added when both get the
 * same MainFormActions instance, because C# matches a removed method-group delegate by both target
 * object and method.
 */
using System.ComponentModel.Design;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.InstallerTool.UI;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.Interfaces;

namespace Pridevex.ZWave.InstallerTool.Dispatchers
{
  /// <summary>
  /// Main form dispatcher.
  /// </summary>
  public class MainFormDispatcher : IViewDispatcher
  {
    #region IViewDispatcher Members

    /// <summary>
    /// Bind action to the view.
    /// </summary>
    /// <param name="view">View object.</param>
    /// <param name="actions">Collection of action objects.</param>
    /// <param name="documentModel">Document model object.</param>
    public void Bind(IView view, ActionCollection actions, DocumentModel documentModel)
    {
      // The cast throws InvalidCastException if the view passed in is not a MainForm.
      MainForm mainForm = (MainForm)view;

      // Load and FormClosing handlers let MainFormActions react to the form's own lifetime, before
      // any menu clicks.
      mainForm.Load += actions.MainFormActions.OnFormLoad;
      mainForm.FormClosing += actions.MainFormActions.OnFormClosing;
      
      // Handles the DockPanel's active content change, so the actions hear when the user moves
      // between docked windows.
      mainForm.MainDockPanel.ActiveContentChanged += actions.MainFormActions.OnActiveContentChanged;

      // Hook up menùstrip items' events
      mainForm.ControllerToolStripMenuItem.Click += actions.MainFormActions.OnControllerToolStripMenuItemClick;
      mainForm.NodeToolStripMenuItem.Click += actions.MainFormActions.OnNodeToolStripMenuItemClick;
      mainForm.LogToolStripMenuItem.Click += actions.MainFormActions.OnLogToolStripMenuItemClick;
      // This is the same menu item whose Checked state the routing table form's load and closing
      // handlers set.
      mainForm.TopologyMapToolStripMenuItem.Click += actions.MainFormActions.OnTopologyMapToolStripMenuItemClick;
      mainForm.ExitToolStripMenuItem.Click += actions.MainFormActions.OnExitToolStripMenuItemClick;
      mainForm.SettingsToolStripMenuItem.Click += actions.MainFormActions.OnSettingsToolStripMenuItemClick;
      mainForm.AboutToolStripMenuItem.Click += actions.MainFormActions.OnAboutToolStripMenuItemClick;
    }

    /// <summary>
    /// Drop actions from the view.
    /// </summary>
    /// <param name="view">View object.</param>
    /// <param name="actions">Collection of action objects.</param>
    /// <param name="documentModel">Document model object.</param>
    public void Drop(IView view, ActionCollection actions, DocumentModel documentModel)
    {
      // Must be given the same ActionCollection that Bind used. If MainFormActions were a
      // different instance, the removals would match nothing and the handlers would stay attached.
      MainForm mainForm = (MainForm)view;

      // Removing a handler that was never added does nothing. If Bind ran twice, each handler is
      // attached twice and one Drop removes only one copy.
      mainForm.Load -= actions.MainFormActions.OnFormLoad;
      mainForm.FormClosing -= actions.MainFormActions.OnFormClosing;

      mainForm.MainDockPanel.ActiveContentChanged -= actions.MainFormActions.OnActiveContentChanged;

      // Unhook menùstrip items' events
      mainForm.ControllerToolStripMenuItem.Click -= actions.MainFormActions.OnControllerToolStripMenuItemClick;
      mainForm.NodeToolStripMenuItem.Click -= actions.MainFormActions.OnNodeToolStripMenuItemClick;
      mainForm.LogToolStripMenuItem.Click -= actions.MainFormActions.OnLogToolStripMenuItemClick;
      mainForm.TopologyMapToolStripMenuItem.Click -= actions.MainFormActions.OnTopologyMapToolStripMenuItemClick;
      mainForm.ExitToolStripMenuItem.Click -= actions.MainFormActions.OnExitToolStripMenuItemClick;
      mainForm.SettingsToolStripMenuItem.Click -= actions.MainFormActions.OnSettingsToolStripMenuItemClick;
      mainForm.AboutToolStripMenuItem.Click -= actions.MainFormActions.OnAboutToolStripMenuItemClick;
    }

    #endregion
  }
}
