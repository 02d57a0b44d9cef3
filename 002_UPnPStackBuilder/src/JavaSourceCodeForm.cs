/*
 * Hosts two tabbed, editable text boxes preloaded with a Java sample program template and a
 * JBuilder project template, both holding pipe-delimited tokens such as |PROJECTNAME|; the two
 * getters return their current text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace UPnPStackBuilder
{
	public class JavaSourceCodeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TextBox sampleAppTextBox;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox projectTextBox;


		/// <summary>
		/// Returns whatever the box holds now, so user edits replace the built-in template and its
		/// tokens come back unfilled.
		/// </summary>
		public string GetSampleApp()
		{
			return(sampleAppTextBox.Text);
		}
		public string GetProjectFile()
		{
			return(projectTextBox.Text);
		}

		private System.ComponentModel.Container components = null;

		public JavaSourceCodeForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code

        private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.sampleAppTextBox = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.projectTextBox = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.tabPage1,
                                                                                      this.tabPage2});
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(688, 574);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.sampleAppTextBox});
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(680, 548);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "SampleApp.java";
            // 
            // sampleAppTextBox
            // 
            this.sampleAppTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sampleAppTextBox.Multiline = true;
            this.sampleAppTextBox.Name = "sampleAppTextBox";
            this.sampleAppTextBox.Size = new System.Drawing.Size(680, 548);
            this.sampleAppTextBox.TabIndex = 0;
            this.sampleAppTextBox.Text = @"|HEADER|

import Intel.UPnP.*;

public class |PROJECTNAME|
{
  |VARIABLES|
  public static void main(String[] Args)
  {
    new |PROJECTNAME|();
  }

  public |PROJECTNAME|()
  {
    try
    {
|MAINCODE|}
    catch(Exception e)
    {
      e.printStackTrace();
    }
  }
}";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.projectTextBox});
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(680, 548);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "SampleApplication.jpx";
            // 
            // projectTextBox
            // 
            this.projectTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectTextBox.Multiline = true;
            this.projectTextBox.Name = "projectTextBox";
            this.projectTextBox.Size = new System.Drawing.Size(680, 548);
            this.projectTextBox.TabIndex = 0;
            this.projectTextBox.Text = @"<?xml version=""1.0"" encoding=""UTF-8""?>

<!--JBuilder XML Project-->
<project>
  <property category=""runtime.0"" name=""RunnableType"" value=""com.borland.jbuilder.runtime.ApplicationRunner"" />
  <property category=""runtime.0"" name=""application.class"" value=""|PROJECTNAME|.|PROJECTNAME|"" />
  <property category=""sys"" name=""AuthorLabel"" value=""@author"" />
  <property category=""sys"" name=""BackupPath"" value=""bak"" />
  <property category=""sys"" name=""BeansInstantiate"" value=""false"" />
  <property category=""sys"" name=""BraceStyle"" value=""1"" />
  <property category=""sys"" name=""CheckStable"" value=""1"" />
  <property category=""sys"" name=""Company"" value="""" />
  <property category=""sys"" name=""CompanyLabel"" value=""Company:"" />
  <property category=""sys"" name=""Copyright"" value=""Copyright (c) 2001"" />
  <property category=""sys"" name=""CopyrightLabel"" value=""Copyright:"" />
  <property category=""sys"" name=""Description"" value="""" />
  <property category=""sys"" name=""DescriptionLabel"" value=""Description:"" />
  <property category=""sys"" name=""DocPath"" value="""" />
  <property category=""sys"" name=""EventMatch"" value=""false"" />
  <property category=""sys"" name=""EventStyle"" value=""1"" />
  <property category=""sys"" name=""ExcludeClassEnabled"" value=""0"" />
  <property category=""sys"" name=""InstanceVisibility"" value=""0"" />
  <property category=""sys"" name=""JDK"" value=""java 1.3.0_02"" />
  <property category=""sys"" name=""LastTag"" value=""0"" />
  <property category=""sys"" name=""Libraries"" value=""Intel.UPnP"" />
  <property category=""sys"" name=""MakeStable"" value=""0"" />
  <property category=""sys"" name=""OutPath"" value=""classes"" />
  <property category=""sys"" name=""SourcePath"" value=""."" />
  <property category=""sys"" name=""Title"" value="""" />
  <property category=""sys"" name=""TitleLabel"" value=""Title:"" />
  <property category=""sys"" name=""Version"" value=""1.0"" />
  <property category=""sys"" name=""VersionLabel"" value=""@version"" />
  <property category=""sys"" name=""WorkingDirectory"" value=""."" />
|FILES|
</project>";
            // 
            // JavaSourceCodeForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(688, 574);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.tabControl1});
            this.Name = "JavaSourceCodeForm";
            this.Text = "JavaSourceCodeForm";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
