/*
 * Edits a single Command in place as a modal dialog. A Key of 0 means a new command: it gets a
 * name prefix from its parent class, help text and the next free key. Typing a name rebuilds Name
 * and Help from each other and checks the name against every command in every class, disabling OK
 * on a clash. Key and mask changes are written to the command as the controls change. OK itself
 * only stores the comment and marks the command changed.
 */
#region Using directives
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
#endregion
namespace EvbeTra
{
	public class CommandDialog : Form 
	{

		/// <summary>
		/// The command being edited; the handlers write to it directly.
		/// </summary>
		public Command		zw;
	    bool    			edit = false;
		SortedList<string, Command> mCommandList;
		SortedList<string, CommandClass> mCommandClassList;
	    /// <summary>
	    /// Name at open, so the command's own unchanged name is not reported as a duplicate.
	    /// </summary>
	    string              orgName;
        private IContainer components;
        private TextBox textBox1;
        private Label label1;
        private TextBox textBox2;
        private Label label2;
        private Button button1;
        private Button button2;
        private Label label3;
        private Label label5;
        private TextBox textBox3;
        private NumericUpDown numericUpDown1;
        private BitBox bbOptionalMask;
        private CheckBox checkBox1;

	    public CommandDialog(ref Command zw, SortedList<string, CommandClass> slIn) 
	    {
			this.zw = zw;
			orgName = zw.Name;
			mCommandClassList = slIn;
			
			InitializeComponent();
			DialogResult = DialogResult.Cancel;

			// Key 0 marks a new command; any other key means editing an existing one.
			edit = !(zw.Key == 0);
		    Text = edit ? Properties.Resources.DlgEditCmd : Properties.Resources.DlgAddCmd;
            
            mCommandList = ((CommandClass)zw.Parent).CommandList;

			if (!edit) 
			{
				zw.Name = CreateName(zw.Parent);
				zw.Help = zw.HelpFromName(zw.Name) + " ";
				zw.Key = GetKey();
			}

	        textBox1.Text = zw.Help;
	        // Setting textBox1 above runs textBox1_TextChanged, which fills textBox2 before this
	        // duplicate check.
	        if (FindName(textBox2.Text)) 
	        {
	            label3.Text = string.Format(Properties.Resources.InvalidNameUsed);
	            button1.Enabled = false;
	        }
	        else
	        {
	            label3.Text = "";
	            button1.Enabled = true;
	        }

	        // Checking the box runs checkBox1_CheckedChanged, which shows the stored mask bits in
	        // bbOptionalMask.
	        if (zw.CmdMask > 0)
	        {
                checkBox1.Checked = true;
	        }

	        numericUpDown1.Value = zw.Key;
			textBox3.Text = edit ? zw.Comment : "";
		}


		/// <summary>
		/// Name, key and mask are already stored, so only the comment is taken here.
		/// </summary>
		void button1_Click(object sender, EventArgs e) 
		{
			zw.Comment = textBox3.Text;
			zw.SetChanged();
			DialogResult = DialogResult.OK;
			Close();
		}


		void button2_Click(object sender, EventArgs e)
		{
			Close();
		}


        void textBox1_TextChanged(object sender, EventArgs e)
        {
	        textBox2.Text = zw.Name = zw.NameFromHelp(textBox1.Text);
	        // Help and Name text may be altered in any way. 
	        // Re-acquire.
	        zw.Help = zw.HelpFromName(zw.Name);
	        if (FindName(textBox2.Text)) 
	        {
	            label3.Text = string.Format(Properties.Resources.InvalidNameUsed);
	            button1.Enabled = false;
	        }
	        else
	        {
	            label3.Text = "";
	            button1.Enabled = true;
	        }
        }

        void textBox1_Leave(object sender, EventArgs e)
        {
            // Shows the help text in its normalized form once focus leaves.
            textBox1.Text = zw.Help;
        }


        /// <summary>
        /// Returns one more than the highest key in the parent class, with 1 as the minimum: keys 1
        /// and 3 give 4, and an empty list gives 1.
        /// </summary>
        int GetKey() 
        {
            int    key = 1;
			foreach (var kv in mCommandList) 
			{
			    if (kv.Value.Key >= key)
				    key = kv.Value.Key+1;
			}

			return (key);
        }


        /// <summary>
        /// True if any command not currently in edit, in any class, has this name; in edit mode the
        /// original name never counts.
        /// </summary>
        bool FindName(string name)
        {
            if (edit && name == orgName)
                return (false);
			foreach (var kvc in mCommandClassList) 
			{
                foreach (var kv in kvc.Value.CommandList)
                {
                    if (!kv.Value.InEdit && (kv.Value.Name == name))
                        return (true);
                }
            }
            return (false);
        }

		string CreateName(ZWClass par)	
		{
			// A parent named COMMAND_CLASS_X yields the prefix X_.
			return(zw.Parent.Name.Replace("COMMAND_CLASS_", "") + "_");
		}

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            button1.Enabled = !FindName(textBox2.Text);
            zw.Key = (int)numericUpDown1.Value;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            bbOptionalMask.Enabled = checkBox1.Checked;
            int firstBit;
            int lastBit;
            // Unchecking clears the mask, so the code below clears the bit display.
            if (!checkBox1.Checked)
            {
                zw.CmdMask = 0;
            }
            zw.GetMaskBits(out firstBit, out lastBit);
            if ((lastBit > 0) && (firstBit <= 8))
            {
                // GetMaskBits gives 1-based bits while the box uses 0-based positions: bits 1 to 3
                // become range 0 to 2.
                bbOptionalMask.SetBitRange(firstBit - 1, lastBit - 1);
            }
            else
            {
               bbOptionalMask.ClearBits();
            }
        }

        private void bbOptionalMask_RangeChanged(object sender, EventArgs e)
        {
            zw.CmdMask = 0;
            // Rebuilds the mask from the selected range: range 1 to 3 gives i from 2 to 4, so
            // 2+4+8 = 14.
            for (int i = bbOptionalMask.BitRangeStart+1; i <= bbOptionalMask.BitRangeEnd + 1; i ++)
            {
                zw.CmdMask += (Byte)Math.Pow(2,(i - 1));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            label1 = new Label();
            textBox2 = new TextBox();
            label2 = new Label();
            button1 = new Button();
            button2 = new Button();
            label3 = new Label();
            label5 = new Label();
            textBox3 = new TextBox();
            numericUpDown1 = new NumericUpDown();
            checkBox1 = new CheckBox();
            bbOptionalMask = new BitBox();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown1)).BeginInit();
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Location = new Point(138, 12);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(454, 20);
            textBox1.TabIndex = 1;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            textBox1.Leave += new EventHandler(textBox1_Leave);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = SystemColors.ControlText;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(35, 13);
            label1.TabIndex = 0;
            label1.Text = "Name";
            // 
            // textBox2
            // 
            textBox2.BorderStyle = BorderStyle.None;
            textBox2.Location = new Point(138, 38);
            textBox2.Name = "textBox2";
            textBox2.ReadOnly = true;
            textBox2.Size = new Size(454, 13);
            textBox2.TabIndex = 2;
            textBox2.TabStop = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 66);
            label2.Name = "label2";
            label2.Size = new Size(100, 13);
            label2.TabIndex = 4;
            label2.Text = "Hexadecimal value:";
            // 
            // button1
            // 
            button1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            button1.Location = new Point(374, 140);
            button1.Name = "button1";
            button1.Size = new Size(106, 23);
            button1.TabIndex = 9;
            button1.Text = "Ok";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(486, 140);
            button2.Name = "button2";
            button2.Size = new Size(106, 23);
            button2.TabIndex = 10;
            button2.Text = "Cancel";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = Color.Red;
            label3.Location = new Point(135, 122);
            label3.Name = "label3";
            label3.Size = new Size(28, 13);
            label3.TabIndex = 3;
            label3.Text = "error";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ForeColor = SystemColors.ControlText;
            label5.Location = new Point(12, 93);
            label5.Name = "label5";
            label5.Size = new Size(51, 13);
            label5.TabIndex = 7;
            label5.Text = "Comment";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(138, 90);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(454, 20);
            textBox3.TabIndex = 8;
            // 
            // numericUpDown1
            // 
            numericUpDown1.Hexadecimal = true;
            numericUpDown1.Location = new Point(138, 64);
            numericUpDown1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 20);
            numericUpDown1.TabIndex = 11;
            numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.CheckAlign = ContentAlignment.MiddleRight;
            checkBox1.FlatStyle = FlatStyle.System;
            checkBox1.Location = new Point(221, 64);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(172, 18);
            checkBox1.TabIndex = 40;
            checkBox1.Text = "Is Command byte fragmented:";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // 
            // bbOptionalMask
            // 
            bbOptionalMask.EmptyBitColor = SystemColors.Window;
            bbOptionalMask.Enabled = false;
            bbOptionalMask.FilledBitColor = SystemColors.ControlDark;
            bbOptionalMask.Inversed = true;
            bbOptionalMask.Location = new Point(398, 64);
            bbOptionalMask.LockedBitColor = SystemColors.ControlDarkDark;
            bbOptionalMask.Margin = new Padding(2);
            bbOptionalMask.Name = "bbOptionalMask";
            bbOptionalMask.SeparatorColor = SystemColors.ControlDarkDark;
            bbOptionalMask.SeparatorWidth = SeparatorWidth.Weak;
            bbOptionalMask.ShowBitCaptions = true;
            bbOptionalMask.Size = new Size(194, 19);
            bbOptionalMask.TabIndex = 39;
            bbOptionalMask.RangeChanged += new EventHandler( bbOptionalMask_RangeChanged );
            // 
            // CommandDialog
            // 
            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = button2;
            ClientSize = new Size(604, 175);
            Controls.Add(checkBox1);
            Controls.Add(bbOptionalMask);
            Controls.Add(numericUpDown1);
            Controls.Add(label5);
            Controls.Add(textBox3);
            Controls.Add(label3);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(label2);
            Controls.Add(textBox2);
            Controls.Add(label1);
            Controls.Add(textBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CommandDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Command Dialog";
            ((System.ComponentModel.ISupportInitialize)(numericUpDown1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
