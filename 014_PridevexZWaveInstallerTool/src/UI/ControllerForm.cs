/*
 * Docked window that holds a single ControllerViewControl filling its client area. Its properties
 * pass that control's toolbar buttons, assign button, role radio buttons and info tree view
 * through to callers, so action code can reach them through the form.
 */
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.Framework.UI.Views;
using System.ComponentModel;

namespace Pridevex.ZWave.InstallerTool.UI {
  public class ControllerForm : DockableView {
    private IContainer components;
    public ControllerViewControl controllerViewControl;

    /// <summary>
    /// DoubleBuffered is set before InitializeComponent builds the child control.
    /// </summary>
    public ControllerForm() {
      DoubleBuffered = true;
      InitializeComponent();
    }

    /// <summary>
    /// The components container is created in InitializeComponent and is disposed here before the
    /// base form.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style setup. The form's icon is loaded from this type's resources under the key
    /// "$this.Icon".
    /// </summary>
    private void InitializeComponent() {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ControllerForm));
      this.controllerViewControl = new ControllerViewControl();
      this.SuspendLayout();
      // 
      // controllerViewControl
      // 
      this.controllerViewControl.Dock = DockStyle.Fill;
      this.controllerViewControl.Location = new System.Drawing.Point(0, 0);
      this.controllerViewControl.Name = "controllerViewControl";
      this.controllerViewControl.Size = new System.Drawing.Size(529, 442);
      this.controllerViewControl.TabIndex = 0;
      // 
      // ControllerForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(529, 442);
      this.Controls.Add(this.controllerViewControl);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new Padding(4);
      this.Name = "ControllerForm";
      this.TabText = "Controller";
      this.Text = "Controller";
      this.ResumeLayout(false);
    }

    #region ControlProperties 

    /// <summary>
    /// Each property reads the inner control's member at the moment it is called instead of caching
    /// it, so callers always get the child control's current instance.
    /// </summary>
    public ToolStripButton vcStartLearnModeToolStripButton{
      get { return controllerViewControl.vcStartLearnModeToolStripButton; }
    }

    public ToolStripButton vcCreateNewPrimaryToolStripButton {
      get { return controllerViewControl.vcCreateNewPrimaryToolStripButton; }
    }

    public ToolStripButton vcResetToolStripButton {
      get { return controllerViewControl.vcResetToolStripButton; }
    }

    public ToolStripButton vcShiftToolStripButton {
      get { return controllerViewControl.vcShiftToolStripButton; }
    }

    public ToolStripButton vcRequestUpdateToolStripButton {
      get { return controllerViewControl.vcRequestUpdateToolStripButton; }
    }

    public Button vcCmdAssign {
      get { return controllerViewControl.vcCmdAssign; }
    }
    
    public RadioButton vcNoneRadioButton {
      get { return controllerViewControl.vcNoneRadioButton; }
    }

    public RadioButton vcSisRadioButton {
      get { return controllerViewControl.vcSisRadioButton; }
    }

    public RadioButton vcSucRadioButton {
      get { return controllerViewControl.vcSucRadioButton; }
    }

    public TreeView vcControllerInfoTreeView{
      get { return controllerViewControl.vcControllerInfoTreeView; }
    }

    #endregion
  }
}
