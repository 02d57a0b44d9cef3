/*
 * Lets the user step through every node of a given TreeView whose text contains the typed string,
 * ignoring case. The first click on the find button collects all matches once, depth-first with
 * each parent before its children. Each click then selects the next match and expands it and all
 * its ancestors so it shows. After the first click the search text is locked, and once every match
 * has been shown the find button is disabled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using EvbeTra.Properties;


namespace EvbeTra
{
    public class FindDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxFindText;
        private Label label1;
        private Button buttonCancel;
        private Button buttonOK;
        private System.Windows.Forms.TreeView treeView;
        /// <summary>
        /// Holds the matches from the single search; nodeIdx is the next one to show, and findDone
        /// stops later clicks from searching again.
        /// </summary>
        private ArrayList foundNodes;
        private int nodeIdx;
        private bool findDone;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxFindText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxFindText
            // 
            this.textBoxFindText.Location = new System.Drawing.Point(92, 23);
            this.textBoxFindText.Name = "textBoxFindText";
            this.textBoxFindText.Size = new System.Drawing.Size(176, 20);
            this.textBoxFindText.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fi&nd what";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(193, 62);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(92, 62);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "&Find First";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FindDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(280, 110);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFindText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindDialog";
            this.Text = "Find Tree Node";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FindDialog(System.Windows.Forms.TreeView tw)
        {
            treeView = tw;
            foundNodes = new ArrayList();
            nodeIdx = 0;
            findDone = false;
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Both this text and each node's text are lowered, so "Foo" finds "myfoo"; an empty
            // string matches every node.
            String findText = textBoxFindText.Text.ToLower();
            if (!findDone)
            {
                FindNodes(findText);
                findDone = true;
            }
            if (nodeIdx < foundNodes.Count)
            {
                TreeNode ptn = foundNodes[nodeIdx] as TreeNode;
                treeView.SelectedNode = ptn;
                ptn.Expand();
                while (ptn.Parent != null)
                {
                    ptn = ptn.Parent;
                    ptn.Expand();
                }
                nodeIdx++;
            }
            buttonOK.Text = Resources.FindDialog_FindNext;
            textBoxFindText.Enabled = false;
            // This is also true right after the first click when nothing matched (0 == 0), so the
            // button is disabled at once.
            if (nodeIdx == foundNodes.Count)
            {
                buttonOK.Enabled = false;
                buttonCancel.Text = Resources.FindDialog_Close;
            }
        }

        private void FindNodes(String text)
        {
            foreach (TreeNode tn in treeView.Nodes)
            {
                RecurseFind(tn, text);
            }
        }

        private void RecurseFind(TreeNode tn, String text)
        {
            if (tn.Text.ToLower().Contains(text))
            {
                foundNodes.Add(tn);
            }
            foreach (TreeNode ctn in tn.Nodes)
            {
                RecurseFind(ctn, text);
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
