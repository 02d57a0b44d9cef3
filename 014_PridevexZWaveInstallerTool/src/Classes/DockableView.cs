/*
 * Docking window that serves as its own IView container and keeps a DockStyle value of its own.
 * That value is updated during layout when the window sits docked on the left.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Pridevex.ZWave.InstallerTool.Interfaces;

namespace Pridevex.ZWave.InstallerTool.Classes {
  /// <summary>
  /// Base user control containing the basic functionality to handle the 
  /// dispatcher pattern.
  /// </summary>
  public class DockableView : DockContent, IView {
    private DockStyle mDockStyle;

    public Form ViewContainer {
      get { return this; }
    }

    public DockStyle DockStyle {
      get { return mDockStyle; }
      set { mDockStyle = value; }
    }

    /// <summary>
    /// Runs after the base layout. Only a layout pass whose affected control is this view, while
    /// its DockState is DockLeft, stores DockStyle.Left. Any other state leaves the stored value
    /// unchanged.
    /// </summary>
    protected override void OnLayout(LayoutEventArgs levent) {
      base.OnLayout(levent);
      if (levent.AffectedControl is DockableView) {
        DockState state = this.DockState;
        if (state != DockState.DockLeft) {
          return;
        }

        this.DockStyle = DockStyle.Left;
      }
    }
  }
}
