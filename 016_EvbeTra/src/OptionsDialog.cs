/*
 * Edits an Options object through a three-tab dialog covering C# output, C header output and XML
 * schema settings. The constructor copies the current values into the text boxes. The path boxes
 * are read-only and change only through folder or file pickers. OK checks the two default file
 * names, stores every field that is valid, and closes only when both names pass. Otherwise it
 * reports the first error and moves focus to the box that caused it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvbeTra.Properties;


namespace EvbeTra
{
    public class OptionsDialog : System.Windows.Forms.Form
    {  
        /// <summary>
        /// Holds the settings passed in by the caller; OKBtn_Click assigns straight into it.
        /// </summary>
        private Options options;
        
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabControl tabControlOptions;
        private System.Windows.Forms.TabPage tabPageCSGenerate;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.TabPage tabPageCGeneration;
        private System.Windows.Forms.TextBox textBox_DefaultCSFileName;
        private System.Windows.Forms.Label label_DefaultCSFileName;
        private System.Windows.Forms.Button button_ModifyCSOutputFileLocation;
        private System.Windows.Forms.TextBox textBox_CSOutputFileLocation;
        private System.Windows.Forms.Label label_CSOutputFileLocation;
        private System.Windows.Forms.Button button_CHOutputFileLocation;
        private System.Windows.Forms.TextBox textBox_CHOutputFileLocation;
        private System.Windows.Forms.Label label_CHOutFileLocation;
        private System.Windows.Forms.Button button_CHTemplateFile;
        private System.Windows.Forms.TextBox textBox_DefaultCHFileName;
        private System.Windows.Forms.Label label_DefaultCHFileName;
        private System.Windows.Forms.Label label_CHTemplateFile;
        private System.Windows.Forms.TextBox textBox_CHTemplateFile;
        private System.Windows.Forms.TabPage tabPageXMLValidation;
        private System.Windows.Forms.Button button_XMLSchema;
        private System.Windows.Forms.Label label_XMLSchema;
        private System.Windows.Forms.TextBox textBox_XMLSchema;
        
        /// <summary>
        /// InitializeComponent must run first so that the text boxes exist before they are filled
        /// from options.
        /// </summary>
        public OptionsDialog(Options opt)
        {
            InitializeComponent();
            options = opt;
            textBox_DefaultCSFileName.Text = options.CSDefaultFileName;
            textBox_CSOutputFileLocation.Text = options.CSOutputFileLocation;
            textBox_DefaultCHFileName.Text = options.CHDefaultFileName;
            textBox_CHOutputFileLocation.Text = options.CHOutputFileLocation;
            textBox_CHTemplateFile.Text = options.CHTemplateFile;
            textBox_XMLSchema.Text = options.XMLSchemaFile;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // msg holds only the first error: each check sets it and problemControl only while msg
            // is still empty, so a bad C# name hides a bad header name.
            String msg = "";
            String s;
            Control problemControl = null;
            s = textBox_DefaultCSFileName.Text.Trim();
            // A name fails when it is empty after trimming or contains a character from
            // Path.GetInvalidFileNameChars, such as '/'. A failed name leaves the old option value
            // in place.
            if (s.Length == 0 || s.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                if (msg.Length == 0)
                {
                    msg = Resources.OptionsDialog_InvalidDefaultCSharpFile;
                    problemControl = textBox_DefaultCSFileName;
                }
            }
            else
            {
                options.CSDefaultFileName = s; 
            }
            // The location, template and schema fields are stored whether or not a name failed.
            // After a failed OK they are already in options, even if the dialog is then cancelled.
            options.CSOutputFileLocation = textBox_CSOutputFileLocation.Text;
            s = textBox_DefaultCHFileName.Text.Trim();
            if (s.Length == 0 || s.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                if (msg.Length == 0)
                {
                    msg += Resources.OptionsDialog_InvalidDefaultCHeaderFile;
                    problemControl = textBox_DefaultCHFileName;
                }
            }
            else
            {
                options.CHDefaultFileName = s;
            }
            options.CHOutputFileLocation = textBox_CHOutputFileLocation.Text;
            options.CHTemplateFile = textBox_CHTemplateFile.Text;
            options.XMLSchemaFile = textBox_XMLSchema.Text;
            // On error the dialog stays open, switches to the tab holding the faulty box and
            // focuses it. The Parent cast works because each text box sits directly on a TabPage.
            if (msg.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show(msg, Resources.OptionsDialog_ErrorBoxCaption);
                if (problemControl != null)
                {
                    TabPage parentControl = problemControl.Parent as TabPage;
                    if (parentControl != null)
                    {
                        tabControlOptions.SelectedTab = parentControl;
                        problemControl.Focus();
                    }
                }
            }
            else
            {
                // Reached only when both names were valid and stored.
                Close();
            }
        }

        private void button_ModifyCSOutputFileLocation_Click(object sender, EventArgs e)
        {
            // Starts from the current folder and writes back only when the user confirms, so
            // cancelling the browser keeps the old text.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = textBox_CSOutputFileLocation.Text;
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_CSOutputFileLocation.Text = dlg.SelectedPath;
            }
        }

        private void button_CHOutputFileLocation_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = textBox_CHOutputFileLocation.Text;
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_CHOutputFileLocation.Text = dlg.SelectedPath;
            }
        }

        private void button_CHTemplateFile_Click(object sender, EventArgs e)
        {
            // CheckFileExists makes the picker accept only an existing file, whose full path then
            // replaces the text box contents.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = textBox_CHTemplateFile.Text;
            dlg.CheckFileExists = true;
            dlg.Title = Resources.OptionsDialog_SelectCHeaderTemplate_Title;
            dlg.Filter = Resources.OptionsDialog_SelectCHeaderTempalte_Filter;
            dlg.DefaultExt = "h";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_CHTemplateFile.Text = dlg.FileName;
            }
        }

        private void buttonXMLSchema_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = textBox_XMLSchema.Text;
            dlg.CheckFileExists = true;
            dlg.Title = Resources.OptionsDialog_SelectXmlSchema_Title;
            dlg.Filter = Resources.OptionsDialog_SelectXmlSchema_Filter;
            dlg.DefaultExt = "xsd";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_XMLSchema.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Closing on cancel comes from CancelBtn's DialogResult, set in InitializeComponent, not
        /// from this handler. options stays as it was unless an earlier OK attempt had already
        /// assigned fields.
        /// </summary>
        private void CancelBtn_Click(object sender, System.EventArgs e)
        {
        }

		private void OptionsDialog_Load(object sender, System.EventArgs e)
		{
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit Dispose call, not from
			// finalization.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControlOptions = new System.Windows.Forms.TabControl();
            this.tabPageCSGenerate = new System.Windows.Forms.TabPage();
            this.button_ModifyCSOutputFileLocation = new System.Windows.Forms.Button();
            this.textBox_CSOutputFileLocation = new System.Windows.Forms.TextBox();
            this.label_CSOutputFileLocation = new System.Windows.Forms.Label();
            this.textBox_DefaultCSFileName = new System.Windows.Forms.TextBox();
            this.label_DefaultCSFileName = new System.Windows.Forms.Label();
            this.tabPageCGeneration = new System.Windows.Forms.TabPage();
            this.button_CHOutputFileLocation = new System.Windows.Forms.Button();
            this.textBox_CHOutputFileLocation = new System.Windows.Forms.TextBox();
            this.label_CHOutFileLocation = new System.Windows.Forms.Label();
            this.button_CHTemplateFile = new System.Windows.Forms.Button();
            this.textBox_DefaultCHFileName = new System.Windows.Forms.TextBox();
            this.label_DefaultCHFileName = new System.Windows.Forms.Label();
            this.label_CHTemplateFile = new System.Windows.Forms.Label();
            this.textBox_CHTemplateFile = new System.Windows.Forms.TextBox();
            this.tabPageXMLValidation = new System.Windows.Forms.TabPage();
            this.button_XMLSchema = new System.Windows.Forms.Button();
            this.label_XMLSchema = new System.Windows.Forms.Label();
            this.textBox_XMLSchema = new System.Windows.Forms.TextBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.tabControlOptions.SuspendLayout();
            this.tabPageCSGenerate.SuspendLayout();
            this.tabPageCGeneration.SuspendLayout();
            this.tabPageXMLValidation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlOptions
            // 
            this.tabControlOptions.Controls.Add(this.tabPageCSGenerate);
            this.tabControlOptions.Controls.Add(this.tabPageCGeneration);
            this.tabControlOptions.Controls.Add(this.tabPageXMLValidation);
            this.tabControlOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControlOptions.Location = new System.Drawing.Point(0, 0);
            this.tabControlOptions.Margin = new System.Windows.Forms.Padding(4);
            this.tabControlOptions.Name = "tabControlOptions";
            this.tabControlOptions.SelectedIndex = 0;
            this.tabControlOptions.Size = new System.Drawing.Size(1125, 214);
            this.tabControlOptions.TabIndex = 0;
            // 
            // tabPageCSGenerate
            // 
            this.tabPageCSGenerate.Controls.Add(this.button_ModifyCSOutputFileLocation);
            this.tabPageCSGenerate.Controls.Add(this.textBox_CSOutputFileLocation);
            this.tabPageCSGenerate.Controls.Add(this.label_CSOutputFileLocation);
            this.tabPageCSGenerate.Controls.Add(this.textBox_DefaultCSFileName);
            this.tabPageCSGenerate.Controls.Add(this.label_DefaultCSFileName);
            this.tabPageCSGenerate.Location = new System.Drawing.Point(4, 25);
            this.tabPageCSGenerate.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageCSGenerate.Name = "tabPageCSGenerate";
            this.tabPageCSGenerate.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageCSGenerate.Size = new System.Drawing.Size(1117, 185);
            this.tabPageCSGenerate.TabIndex = 0;
            this.tabPageCSGenerate.Text = "C# Generation";
            this.tabPageCSGenerate.UseVisualStyleBackColor = true;
            // 
            // button_ModifyCSOutputFileLocation
            // 
            this.button_ModifyCSOutputFileLocation.Location = new System.Drawing.Point(1000, 59);
            this.button_ModifyCSOutputFileLocation.Margin = new System.Windows.Forms.Padding(4);
            this.button_ModifyCSOutputFileLocation.Name = "button_ModifyCSOutputFileLocation";
            this.button_ModifyCSOutputFileLocation.Size = new System.Drawing.Size(100, 28);
            this.button_ModifyCSOutputFileLocation.TabIndex = 4;
            this.button_ModifyCSOutputFileLocation.Text = "Modify";
            this.button_ModifyCSOutputFileLocation.UseVisualStyleBackColor = true;
            this.button_ModifyCSOutputFileLocation.Click += new System.EventHandler(this.button_ModifyCSOutputFileLocation_Click);
            // 
            // textBox_CSOutputFileLocation
            // 
            this.textBox_CSOutputFileLocation.Location = new System.Drawing.Point(215, 62);
            this.textBox_CSOutputFileLocation.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_CSOutputFileLocation.Name = "textBox_CSOutputFileLocation";
            this.textBox_CSOutputFileLocation.ReadOnly = true;
            this.textBox_CSOutputFileLocation.Size = new System.Drawing.Size(759, 22);
            this.textBox_CSOutputFileLocation.TabIndex = 3;
            // 
            // label_CSOutputFileLocation
            // 
            this.label_CSOutputFileLocation.AutoSize = true;
            this.label_CSOutputFileLocation.Location = new System.Drawing.Point(9, 65);
            this.label_CSOutputFileLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_CSOutputFileLocation.Name = "label_CSOutputFileLocation";
            this.label_CSOutputFileLocation.Size = new System.Drawing.Size(156, 17);
            this.label_CSOutputFileLocation.TabIndex = 2;
            this.label_CSOutputFileLocation.Text = "C# Output File Location";
            // 
            // textBox_DefaultCSFileName
            // 
            this.textBox_DefaultCSFileName.Location = new System.Drawing.Point(215, 18);
            this.textBox_DefaultCSFileName.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_DefaultCSFileName.Name = "textBox_DefaultCSFileName";
            this.textBox_DefaultCSFileName.Size = new System.Drawing.Size(239, 22);
            this.textBox_DefaultCSFileName.TabIndex = 1;
            // 
            // label_DefaultCSFileName
            // 
            this.label_DefaultCSFileName.AutoSize = true;
            this.label_DefaultCSFileName.Location = new System.Drawing.Point(9, 22);
            this.label_DefaultCSFileName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_DefaultCSFileName.Name = "label_DefaultCSFileName";
            this.label_DefaultCSFileName.Size = new System.Drawing.Size(179, 17);
            this.label_DefaultCSFileName.TabIndex = 0;
            this.label_DefaultCSFileName.Text = "Default C# Class File Name";
            // 
            // tabPageCGeneration
            // 
            this.tabPageCGeneration.Controls.Add(this.button_CHOutputFileLocation);
            this.tabPageCGeneration.Controls.Add(this.textBox_CHOutputFileLocation);
            this.tabPageCGeneration.Controls.Add(this.label_CHOutFileLocation);
            this.tabPageCGeneration.Controls.Add(this.button_CHTemplateFile);
            this.tabPageCGeneration.Controls.Add(this.textBox_DefaultCHFileName);
            this.tabPageCGeneration.Controls.Add(this.label_DefaultCHFileName);
            this.tabPageCGeneration.Controls.Add(this.label_CHTemplateFile);
            this.tabPageCGeneration.Controls.Add(this.textBox_CHTemplateFile);
            this.tabPageCGeneration.Location = new System.Drawing.Point(4, 25);
            this.tabPageCGeneration.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageCGeneration.Name = "tabPageCGeneration";
            this.tabPageCGeneration.Size = new System.Drawing.Size(1117, 185);
            this.tabPageCGeneration.TabIndex = 1;
            this.tabPageCGeneration.Text = "C Generation";
            this.tabPageCGeneration.UseVisualStyleBackColor = true;
            // 
            // button_CHOutputFileLocation
            // 
            this.button_CHOutputFileLocation.Location = new System.Drawing.Point(1000, 59);
            this.button_CHOutputFileLocation.Margin = new System.Windows.Forms.Padding(4);
            this.button_CHOutputFileLocation.Name = "button_CHOutputFileLocation";
            this.button_CHOutputFileLocation.Size = new System.Drawing.Size(100, 28);
            this.button_CHOutputFileLocation.TabIndex = 4;
            this.button_CHOutputFileLocation.Text = "Modify";
            this.button_CHOutputFileLocation.UseVisualStyleBackColor = true;
            this.button_CHOutputFileLocation.Click += new System.EventHandler(this.button_CHOutputFileLocation_Click);
            // 
            // textBox_CHOutputFileLocation
            // 
            this.textBox_CHOutputFileLocation.Location = new System.Drawing.Point(215, 62);
            this.textBox_CHOutputFileLocation.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_CHOutputFileLocation.Name = "textBox_CHOutputFileLocation";
            this.textBox_CHOutputFileLocation.ReadOnly = true;
            this.textBox_CHOutputFileLocation.Size = new System.Drawing.Size(759, 22);
            this.textBox_CHOutputFileLocation.TabIndex = 3;
            // 
            // label_CHOutFileLocation
            // 
            this.label_CHOutFileLocation.AutoSize = true;
            this.label_CHOutFileLocation.Location = new System.Drawing.Point(9, 65);
            this.label_CHOutFileLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_CHOutFileLocation.Name = "label_CHOutFileLocation";
            this.label_CHOutFileLocation.Size = new System.Drawing.Size(135, 17);
            this.label_CHOutFileLocation.TabIndex = 2;
            this.label_CHOutFileLocation.Text = "Output File Location";
            // 
            // button_CHTemplateFile
            // 
            this.button_CHTemplateFile.Location = new System.Drawing.Point(1000, 103);
            this.button_CHTemplateFile.Margin = new System.Windows.Forms.Padding(4);
            this.button_CHTemplateFile.Name = "button_CHTemplateFile";
            this.button_CHTemplateFile.Size = new System.Drawing.Size(100, 28);
            this.button_CHTemplateFile.TabIndex = 7;
            this.button_CHTemplateFile.Text = "Modify";
            this.button_CHTemplateFile.UseVisualStyleBackColor = true;
            this.button_CHTemplateFile.Click += new System.EventHandler(this.button_CHTemplateFile_Click);
            // 
            // textBox_DefaultCHFileName
            // 
            this.textBox_DefaultCHFileName.Location = new System.Drawing.Point(215, 18);
            this.textBox_DefaultCHFileName.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_DefaultCHFileName.Name = "textBox_DefaultCHFileName";
            this.textBox_DefaultCHFileName.Size = new System.Drawing.Size(239, 22);
            this.textBox_DefaultCHFileName.TabIndex = 1;
            // 
            // label_DefaultCHFileName
            // 
            this.label_DefaultCHFileName.AutoSize = true;
            this.label_DefaultCHFileName.Location = new System.Drawing.Point(9, 22);
            this.label_DefaultCHFileName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_DefaultCHFileName.Name = "label_DefaultCHFileName";
            this.label_DefaultCHFileName.Size = new System.Drawing.Size(184, 17);
            this.label_DefaultCHFileName.TabIndex = 0;
            this.label_DefaultCHFileName.Text = "Default C Header File Name";
            // 
            // label_CHTemplateFile
            // 
            this.label_CHTemplateFile.AutoSize = true;
            this.label_CHTemplateFile.Location = new System.Drawing.Point(9, 110);
            this.label_CHTemplateFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_CHTemplateFile.Name = "label_CHTemplateFile";
            this.label_CHTemplateFile.Size = new System.Drawing.Size(106, 17);
            this.label_CHTemplateFile.TabIndex = 5;
            this.label_CHTemplateFile.Text = "C Template File";
            // 
            // textBox_CHTemplateFile
            // 
            this.textBox_CHTemplateFile.Location = new System.Drawing.Point(215, 106);
            this.textBox_CHTemplateFile.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_CHTemplateFile.Name = "textBox_CHTemplateFile";
            this.textBox_CHTemplateFile.ReadOnly = true;
            this.textBox_CHTemplateFile.Size = new System.Drawing.Size(759, 22);
            this.textBox_CHTemplateFile.TabIndex = 6;
            // 
            // tabPageXMLValidation
            // 
            this.tabPageXMLValidation.Controls.Add(this.button_XMLSchema);
            this.tabPageXMLValidation.Controls.Add(this.label_XMLSchema);
            this.tabPageXMLValidation.Controls.Add(this.textBox_XMLSchema);
            this.tabPageXMLValidation.Location = new System.Drawing.Point(4, 25);
            this.tabPageXMLValidation.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageXMLValidation.Name = "tabPageXMLValidation";
            this.tabPageXMLValidation.Size = new System.Drawing.Size(1117, 185);
            this.tabPageXMLValidation.TabIndex = 2;
            this.tabPageXMLValidation.Text = "XML Validation";
            this.tabPageXMLValidation.UseVisualStyleBackColor = true;
            // 
            // button_XMLSchema
            // 
            this.button_XMLSchema.Location = new System.Drawing.Point(1000, 25);
            this.button_XMLSchema.Margin = new System.Windows.Forms.Padding(4);
            this.button_XMLSchema.Name = "button_XMLSchema";
            this.button_XMLSchema.Size = new System.Drawing.Size(100, 28);
            this.button_XMLSchema.TabIndex = 10;
            this.button_XMLSchema.Text = "Modify";
            this.button_XMLSchema.UseVisualStyleBackColor = true;
            this.button_XMLSchema.Click += new System.EventHandler(this.buttonXMLSchema_Click);
            // 
            // label_XMLSchema
            // 
            this.label_XMLSchema.AutoSize = true;
            this.label_XMLSchema.Location = new System.Drawing.Point(9, 27);
            this.label_XMLSchema.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_XMLSchema.Name = "label_XMLSchema";
            this.label_XMLSchema.Size = new System.Drawing.Size(91, 17);
            this.label_XMLSchema.TabIndex = 8;
            this.label_XMLSchema.Text = "XML Schema";
            // 
            // textBox_XMLSchema
            // 
            this.textBox_XMLSchema.Location = new System.Drawing.Point(215, 27);
            this.textBox_XMLSchema.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_XMLSchema.Name = "textBox_XMLSchema";
            this.textBox_XMLSchema.ReadOnly = true;
            this.textBox_XMLSchema.Size = new System.Drawing.Size(759, 22);
            this.textBox_XMLSchema.TabIndex = 9;
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(877, 225);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(4);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(100, 28);
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "&OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(1005, 225);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(4);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(100, 28);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "&Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(1125, 268);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.tabControlOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsDialog_Load);
            this.tabControlOptions.ResumeLayout(false);
            this.tabPageCSGenerate.ResumeLayout(false);
            this.tabPageCSGenerate.PerformLayout();
            this.tabPageCGeneration.ResumeLayout(false);
            this.tabPageCGeneration.PerformLayout();
            this.tabPageXMLValidation.ResumeLayout(false);
            this.tabPageXMLValidation.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
