/*
 * Modal dialog that edits the three M-DMD feature flags stored under the "M-DMD" key of a settings
 * object's custom settings. The constructor makes sure that entry exists, seeding defaults if
 * needed, and copies its flags into the check boxes. Accept builds a new property value from the
 * boxes and writes it back under the same key. Cancel closes the dialog without touching the
 * settings.
 */
using System;
using System.Windows.Forms;
using DLNABuilder;

namespace MDMD
{
    public class AdvancedDialog : Form
    {
        private System.Windows.Forms.Button _acceptButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.CheckBox _pushCheckBox;
        private System.Windows.Forms.CheckBox _printingCheckBox;
        private System.Windows.Forms.CheckBox _uploadCheckBox;
        /// <summary>
        /// Shared with the caller; Accept replaces this object's "M-DMD" entry, which is how the
        /// choices reach the plugin.
        /// </summary>
        private DLNASettings _settings;

        private System.ComponentModel.Container components = null;

        public AdvancedDialog(DLNASettings settings)
        {
            InitializeComponent();

            _settings = settings;

            // Filled first so that the three casts below never meet a missing entry.
            if ( _settings.CustomSettings.Contains( "M-DMD") == false)
            {
                _settings.CustomSettings["M-DMD"] = MDMDPlugin.GetDefaultProperty();
            }

            _uploadCheckBox.Checked        =   ((MDMDProperty)_settings.CustomSettings["M-DMD"]).SupportsUpload;
            _printingCheckBox.Checked      =   ((MDMDProperty)_settings.CustomSettings["M-DMD"]).SupportsPrinting;
            _pushCheckBox.Checked          =   ((MDMDProperty)_settings.CustomSettings["M-DMD"]).SupportsPush;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._acceptButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._uploadCheckBox = new System.Windows.Forms.CheckBox();
            this._printingCheckBox = new System.Windows.Forms.CheckBox();
            this._pushCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _acceptButton
            // 
            this._acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._acceptButton.Location = new System.Drawing.Point(230, 126);
            this._acceptButton.Name = "_acceptButton";
            this._acceptButton.TabIndex = 0;
            this._acceptButton.Text = "Accept";
            this._acceptButton.Click += new System.EventHandler(this._acceptButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(142, 126);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            // 
            // _uploadCheckBox
            // 
            this._uploadCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._uploadCheckBox.Location = new System.Drawing.Point(16, 24);
            this._uploadCheckBox.Name = "_uploadCheckBox";
            this._uploadCheckBox.Size = new System.Drawing.Size(290, 24);
            this._uploadCheckBox.TabIndex = 2;
            this._uploadCheckBox.Text = "Include the DLNA Upload Capability (+UP+)";
            // 
            // _printingCheckBox
            // 
            this._printingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._printingCheckBox.Location = new System.Drawing.Point(16, 56);
            this._printingCheckBox.Name = "_printingCheckBox";
            this._printingCheckBox.Size = new System.Drawing.Size(290, 24);
            this._printingCheckBox.TabIndex = 3;
            this._printingCheckBox.Text = "Include the DLNA Print Capability (+PR1+)";
            // 
            // _pushCheckBox
            // 
            this._pushCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pushCheckBox.Location = new System.Drawing.Point(16, 88);
            this._pushCheckBox.Name = "_pushCheckBox";
            this._pushCheckBox.Size = new System.Drawing.Size(290, 24);
            this._pushCheckBox.TabIndex = 4;
            this._pushCheckBox.Text = "Include the DLNA Push Controller Capability (+PU+)";
            // 
            // AdvancedDialog
            // 
            this.AcceptButton = _acceptButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = _cancelButton;
            this.ClientSize = new System.Drawing.Size(314, 160);
            this.ControlBox = false;
            this.Controls.Add(this._pushCheckBox);
            this.Controls.Add(this._printingCheckBox);
            this.Controls.Add(this._uploadCheckBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._acceptButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AdvancedDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced Setting for the MDMD";
            this.ResumeLayout(false);

        }
        #endregion

        private void _acceptButton_Click(object sender, EventArgs e)
        {
            // A fresh struct replaces the stored one: the property is a value type, so changing a
            // copy read from the settings would not reach the stored value.
            MDMDProperty Temp = new MDMDProperty();

            Temp.SupportsUpload             = _uploadCheckBox.Checked;
            Temp.SupportsPrinting           = _printingCheckBox.Checked;
            Temp.SupportsPush               = _pushCheckBox.Checked;

            _settings.CustomSettings["M-DMD"] = Temp;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
