/*
 * Dialog for choosing a communication interface. It does not fill its own list: on Load it raises
 * OnLoadInterfaces, and on Detect it raises OnDetectInterface, so outside handlers fill
 * InterfacesListBox and the red NoCommInterfacesLabel. Picking a list item stores that item's
 * device and port DeviceID for the caller to read after OK. The Defaults and Apply buttons are
 * hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Controllers;

namespace Pridevex.ZWave.InstallerTool.UI {
  /// <summary>
  /// Settings form used to select the communication interface.
  /// </summary>
  public class SettingsForm : Form {
    #region Events

    /// <summary>
    /// The events use explicit accessors over private delegate fields, so the form can check the
    /// field for null and invoke it directly.
    /// </summary>
    private EventHandler mOnLoadInterfaces;

    public event EventHandler OnLoadInterfaces {
      add { mOnLoadInterfaces += value; }
      remove { mOnLoadInterfaces -= value; }
    }

    private EventHandler mOnDetectInterface;

    public event EventHandler OnDetectInterface {
      add { mOnDetectInterface += value; }
      remove { mOnDetectInterface -= value; }
    }

    #endregion

    #region Members

    /// <summary>
    /// Set only when a list item is selected. It keeps its last value when the selection becomes
    /// empty.
    /// </summary>
    private IInstallerController mSelectedDevice;
    private string mSelectedDeviceId;

    private IContainer components;
    private TabControl tabControlMain;
    private TabPage comPortTabPage;
    private Button cmdDefaults;
    private Button cmdApply;
    private Button cmdOK;
    private Button cmdCancel;
    private Button cmdDetect;
    private ListBox interfacesListBox;
    private Label lblEmpty;

    #endregion

    #region Constructors

    public SettingsForm()
    {
      DoubleBuffered = true;
      InitializeComponent();
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// lblEmpty starts with no text and zero size but is AutoSize, so it grows only when outside
    /// code sets its text.
    /// </summary>
    private void InitializeComponent() {
      this.tabControlMain = new TabControl();
      this.comPortTabPage = new TabPage();
      this.cmdDetect = new Button();
      this.interfacesListBox = new ListBox();
      this.cmdDefaults = new Button();
      this.cmdApply = new Button();
      this.cmdOK = new Button();
      this.cmdCancel = new Button();
      this.lblEmpty = new Label();
      this.tabControlMain.SuspendLayout();
      this.comPortTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlMain
      // 
      this.tabControlMain.Controls.Add(this.comPortTabPage);
      this.tabControlMain.Dock = DockStyle.Top;
      this.tabControlMain.Location = new Point(0, 0);
      this.tabControlMain.Name = "tabControlMain";
      this.tabControlMain.SelectedIndex = 0;
      this.tabControlMain.Size = new Size(408, 394);
      this.tabControlMain.TabIndex = 0;
      // 
      // comPortTabPage
      // 
      this.comPortTabPage.Controls.Add(this.lblEmpty);
      this.comPortTabPage.Controls.Add(this.cmdDetect);
      this.comPortTabPage.Controls.Add(this.interfacesListBox);
      this.comPortTabPage.Location = new Point(4, 22);
      this.comPortTabPage.Name = "comPortTabPage";
      this.comPortTabPage.Padding = new Padding(3);
      this.comPortTabPage.Size = new Size(400, 368);
      this.comPortTabPage.TabIndex = 0;
      this.comPortTabPage.Text = "Communication";
      this.comPortTabPage.UseVisualStyleBackColor = true;
      // 
      // cmdDetect
      // 
      this.cmdDetect.Location = new Point(317, 333);
      this.cmdDetect.Name = "cmdDetect";
      this.cmdDetect.Size = new Size(75, 23);
      this.cmdDetect.TabIndex = 2;
      this.cmdDetect.Text = "Detect";
      this.cmdDetect.UseVisualStyleBackColor = true;
      this.cmdDetect.Click += new EventHandler(this.cmdDetect_Click);
      // 
      // interfacesListBox
      // 
      this.interfacesListBox.Dock = DockStyle.Top;
      this.interfacesListBox.FormattingEnabled = true;
      this.interfacesListBox.Location = new Point(3, 3);
      this.interfacesListBox.Name = "interfacesListBox";
      this.interfacesListBox.Size = new Size(394, 290);
      this.interfacesListBox.TabIndex = 1;
      this.interfacesListBox.SelectedIndexChanged += new EventHandler(this.interfacesListBox_SelectedIndexChanged);
      // 
      // cmdDefaults
      // 
      this.cmdDefaults.Location = new Point(12, 411);
      this.cmdDefaults.Name = "cmdDefaults";
      this.cmdDefaults.Size = new Size(75, 23);
      this.cmdDefaults.TabIndex = 1;
      this.cmdDefaults.Text = "Defaults";
      this.cmdDefaults.UseVisualStyleBackColor = true;
      this.cmdDefaults.Visible = false;
      // 
      // cmdApply
      // 
      this.cmdApply.Location = new Point(157, 411);
      this.cmdApply.Name = "cmdApply";
      this.cmdApply.Size = new Size(75, 23);
      this.cmdApply.TabIndex = 2;
      this.cmdApply.Text = "Apply";
      this.cmdApply.UseVisualStyleBackColor = true;
      this.cmdApply.Visible = false;
      // 
      // cmdOK
      // 
      this.cmdOK.DialogResult = DialogResult.OK;
      this.cmdOK.Location = new Point(239, 411);
      this.cmdOK.Name = "cmdOK";
      this.cmdOK.Size = new Size(75, 23);
      this.cmdOK.TabIndex = 3;
      this.cmdOK.Text = "OK";
      this.cmdOK.UseVisualStyleBackColor = true;
      // 
      // cmdCancel
      // 
      this.cmdCancel.DialogResult = DialogResult.Cancel;
      this.cmdCancel.Location = new Point(321, 411);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new Size(75, 23);
      this.cmdCancel.TabIndex = 4;
      this.cmdCancel.Text = "Cancel";
      this.cmdCancel.UseVisualStyleBackColor = true;
      // 
      // lblEmpty
      // 
      this.lblEmpty.AutoSize = true;
      this.lblEmpty.ForeColor = Color.Red;
      this.lblEmpty.Location = new Point(8, 299);
      this.lblEmpty.Margin = new Padding(2, 0, 2, 0);
      this.lblEmpty.Name = "lblEmpty";
      this.lblEmpty.Size = new Size(0, 13);
      this.lblEmpty.TabIndex = 4;
      // 
      // SettingsForm
      // 
      this.AcceptButton = this.cmdOK;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.cmdCancel;
      this.ClientSize = new Size(408, 446);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOK);
      this.Controls.Add(this.cmdApply);
      this.Controls.Add(this.cmdDefaults);
      this.Controls.Add(this.tabControlMain);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Settings";
      this.Load += new EventHandler(this.SettingsForm_Load);
      this.tabControlMain.ResumeLayout(false);
      this.comPortTabPage.ResumeLayout(false);
      this.comPortTabPage.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    #region Properties

    public Pridevex.ZWave.Devices.IInstallerController SelectedDevice {
      get { return mSelectedDevice; }
      set { mSelectedDevice = value; }
    }

    public string SelectedDeviceId {
      get { return mSelectedDeviceId; }
      set { mSelectedDeviceId = value; }
    }
    
    public ListBox InterfacesListBox {
      get { return this.interfacesListBox; }
    }

    public Label NoCommInterfacesLabel {
      get { return lblEmpty; }
    }

    #endregion

    #region Control-events

    /// <summary>
    /// Forwards the Load event's own sender and arguments to the subscribers.
    /// </summary>
    private void SettingsForm_Load(object sender, EventArgs e) {
      if (mOnLoadInterfaces != null) {
        mOnLoadInterfaces(sender, e);
      }
    }

    /// <summary>
    /// Passes the form itself as sender and a new EventArgs, not the button that was clicked.
    /// </summary>
    private void cmdDetect_Click(object sender, EventArgs e) {
      if (mOnDetectInterface != null) {
        mOnDetectInterface(this, new EventArgs());
      }
    }

    /// <summary>
    /// Every list item must be a DeviceWrapper, since the cast throws otherwise. A null selection
    /// leaves both stored values unchanged.
    /// </summary>
    private void interfacesListBox_SelectedIndexChanged(object sender, EventArgs e) {
      if (this.InterfacesListBox.SelectedItem != null) {
        SelectedDevice = ((DeviceWrapper)this.InterfacesListBox.SelectedItem).Device;
        SelectedDeviceId = ((DeviceWrapper)this.InterfacesListBox.SelectedItem).PortInfo.DeviceID;
      }
    }
    #endregion 
  }
}
