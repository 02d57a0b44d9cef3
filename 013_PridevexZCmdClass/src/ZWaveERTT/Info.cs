/*
 * A fixed-size modal dialog that shows six strings handed in by the caller, each as a caption
 * label at x=12 with its value label at x=110, rows 24 pixels apart. The OK button carries
 * DialogResult.OK and is the accept button, so Enter or a click closes the dialog when it is shown
 * with ShowDialog.
 */
using System.Windows.Forms;

namespace ZWaveERTT
{
    /// <summary>
    /// Shows the module's library, version, chip type and revision, and the port and baud rate in use.
    /// </summary>
    public class Info : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelLibrary;
        private System.Windows.Forms.Label labelLibraryField;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelVersionField;
        private System.Windows.Forms.Label labelChipType;
        private System.Windows.Forms.Label labelChipTypeField;
        private System.Windows.Forms.Label labelChipRev;
        private System.Windows.Forms.Label labelChipRevField;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelPortField;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.Label labelBaudRateField;
        private System.Windows.Forms.Button buttonOK;

        /// <summary>
        /// Constructor
        /// </summary>
        public Info(string library, string version, string chipType, string chipRev, string port, string baudRate)
        {
            // InitializeComponent must run first: it creates the labels, which are null until
            // then.
            InitializeComponent();
            // Values are shown exactly as passed; the form neither formats nor checks them.
            labelLibraryField.Text = library;
            labelVersionField.Text = version;
            labelChipTypeField.Text = chipType;
            labelChipRevField.Text = chipRev;
            labelPortField.Text = port;
            labelBaudRateField.Text = baudRate;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelLibrary = new System.Windows.Forms.Label();
            this.labelLibraryField = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelVersionField = new System.Windows.Forms.Label();
            this.labelChipType = new System.Windows.Forms.Label();
            this.labelChipTypeField = new System.Windows.Forms.Label();
            this.labelChipRev = new System.Windows.Forms.Label();
            this.labelChipRevField = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelPortField = new System.Windows.Forms.Label();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.labelBaudRateField = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLibrary
            // 
            this.labelLibrary.Location = new System.Drawing.Point(12, 12);
            this.labelLibrary.Name = "labelLibrary";
            this.labelLibrary.Size = new System.Drawing.Size(90, 20);
            this.labelLibrary.Text = "Library:";
            // 
            // labelLibraryField
            // 
            this.labelLibraryField.Location = new System.Drawing.Point(110, 12);
            this.labelLibraryField.Name = "labelLibraryField";
            this.labelLibraryField.Size = new System.Drawing.Size(160, 20);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(12, 36);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(90, 20);
            this.labelVersion.Text = "Version:";
            // 
            // labelVersionField
            // 
            this.labelVersionField.Location = new System.Drawing.Point(110, 36);
            this.labelVersionField.Name = "labelVersionField";
            this.labelVersionField.Size = new System.Drawing.Size(160, 20);
            // 
            // labelChipType
            // 
            this.labelChipType.Location = new System.Drawing.Point(12, 60);
            this.labelChipType.Name = "labelChipType";
            this.labelChipType.Size = new System.Drawing.Size(90, 20);
            this.labelChipType.Text = "Chip type:";
            // 
            // labelChipTypeField
            // 
            this.labelChipTypeField.Location = new System.Drawing.Point(110, 60);
            this.labelChipTypeField.Name = "labelChipTypeField";
            this.labelChipTypeField.Size = new System.Drawing.Size(160, 20);
            // 
            // labelChipRev
            // 
            this.labelChipRev.Location = new System.Drawing.Point(12, 84);
            this.labelChipRev.Name = "labelChipRev";
            this.labelChipRev.Size = new System.Drawing.Size(90, 20);
            this.labelChipRev.Text = "Chip revision:";
            // 
            // labelChipRevField
            // 
            this.labelChipRevField.Location = new System.Drawing.Point(110, 84);
            this.labelChipRevField.Name = "labelChipRevField";
            this.labelChipRevField.Size = new System.Drawing.Size(160, 20);
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(12, 108);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(90, 20);
            this.labelPort.Text = "Port:";
            // 
            // labelPortField
            // 
            this.labelPortField.Location = new System.Drawing.Point(110, 108);
            this.labelPortField.Name = "labelPortField";
            this.labelPortField.Size = new System.Drawing.Size(160, 20);
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.Location = new System.Drawing.Point(12, 132);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(90, 20);
            this.labelBaudRate.Text = "Baud rate:";
            // 
            // labelBaudRateField
            // 
            this.labelBaudRateField.Location = new System.Drawing.Point(110, 132);
            this.labelBaudRateField.Name = "labelBaudRateField";
            this.labelBaudRateField.Size = new System.Drawing.Size(160, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(100, 164);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.Text = "OK";
            // 
            // Info
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(282, 200);
            this.Controls.Add(this.labelLibrary);
            this.Controls.Add(this.labelLibraryField);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelVersionField);
            this.Controls.Add(this.labelChipType);
            this.Controls.Add(this.labelChipTypeField);
            this.Controls.Add(this.labelChipRev);
            this.Controls.Add(this.labelChipRevField);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.labelPortField);
            this.Controls.Add(this.labelBaudRate);
            this.Controls.Add(this.labelBaudRateField);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Info";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
