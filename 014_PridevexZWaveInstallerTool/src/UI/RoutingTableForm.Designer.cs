namespace Pridevex.ZWave.InstallerTool.UI
{
    partial class RoutingTableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapControl topologyMap;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem reloadTopologyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doRediscoveryToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxNodeTypeColors;
        private System.Windows.Forms.PropertyGrid propertyGridNodeTypeColors;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxCheckLinkQuality;
        private System.Windows.Forms.Button buttonCheckLinkQuality;
        private System.Windows.Forms.Label labelLastResult;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfFrames;
        private System.Windows.Forms.NumericUpDown numericUpDownTxLevel;
        private System.Windows.Forms.Label labelNumberOfFrames;
        private System.Windows.Forms.Label labelSetTxLevel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingTableForm));
            this.topologyMap = new Pridevex.ZWave.InstallerTool.Controls.Drawing.TopologyMapControl();
            this.groupBoxNodeTypeColors = new System.Windows.Forms.GroupBox();
            this.propertyGridNodeTypeColors = new System.Windows.Forms.PropertyGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.reloadTopologyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doRediscoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxCheckLinkQuality = new System.Windows.Forms.GroupBox();
            this.buttonCheckLinkQuality = new System.Windows.Forms.Button();
            this.labelLastResult = new System.Windows.Forms.Label();
            this.numericUpDownNumberOfFrames = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTxLevel = new System.Windows.Forms.NumericUpDown();
            this.labelNumberOfFrames = new System.Windows.Forms.Label();
            this.labelSetTxLevel = new System.Windows.Forms.Label();
            this.groupBoxNodeTypeColors.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxCheckLinkQuality.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // topologyMap
            // 
            this.topologyMap.AutoScroll = true;
            this.topologyMap.BackColor = System.Drawing.Color.White;
            this.topologyMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topologyMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topologyMap.Location = new System.Drawing.Point(0, 28);
            this.topologyMap.Margin = new System.Windows.Forms.Padding(5);
            this.topologyMap.Name = "topologyMap";
            this.topologyMap.Size = new System.Drawing.Size(540, 247);
            this.topologyMap.TabIndex = 2;
            // 
            // groupBoxNodeTypeColors
            // 
            this.groupBoxNodeTypeColors.Controls.Add(this.propertyGridNodeTypeColors);
            this.groupBoxNodeTypeColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNodeTypeColors.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNodeTypeColors.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxNodeTypeColors.Name = "groupBoxNodeTypeColors";
            this.groupBoxNodeTypeColors.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxNodeTypeColors.Size = new System.Drawing.Size(227, 136);
            this.groupBoxNodeTypeColors.TabIndex = 7;
            this.groupBoxNodeTypeColors.TabStop = false;
            this.groupBoxNodeTypeColors.Text = "Node Type Colors";
            // 
            // propertyGridNodeTypeColors
            // 
            this.propertyGridNodeTypeColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridNodeTypeColors.HelpVisible = false;
            this.propertyGridNodeTypeColors.Location = new System.Drawing.Point(4, 19);
            this.propertyGridNodeTypeColors.Margin = new System.Windows.Forms.Padding(8);
            this.propertyGridNodeTypeColors.Name = "propertyGridNodeTypeColors";
            this.propertyGridNodeTypeColors.Size = new System.Drawing.Size(219, 113);
            this.propertyGridNodeTypeColors.TabIndex = 0;
            this.propertyGridNodeTypeColors.ToolbarVisible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadTopologyToolStripMenuItem,
            this.doRediscoveryToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(540, 28);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // reloadTopologyToolStripMenuItem
            // 
            this.reloadTopologyToolStripMenuItem.Name = "reloadTopologyToolStripMenuItem";
            this.reloadTopologyToolStripMenuItem.Size = new System.Drawing.Size(136, 24);
            this.reloadTopologyToolStripMenuItem.Text = "Reload Topology";
            // 
            // doRediscoveryToolStripMenuItem
            // 
            this.doRediscoveryToolStripMenuItem.Name = "doRediscoveryToolStripMenuItem";
            this.doRediscoveryToolStripMenuItem.Size = new System.Drawing.Size(124, 24);
            this.doRediscoveryToolStripMenuItem.Text = "Do Rediscovery";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxNodeTypeColors);
            this.panel1.Controls.Add(this.groupBoxCheckLinkQuality);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 275);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(540, 136);
            this.panel1.TabIndex = 8;
            // 
            // groupBoxCheckLinkQuality
            // 
            this.groupBoxCheckLinkQuality.Controls.Add(this.buttonCheckLinkQuality);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelLastResult);
            this.groupBoxCheckLinkQuality.Controls.Add(this.numericUpDownNumberOfFrames);
            this.groupBoxCheckLinkQuality.Controls.Add(this.numericUpDownTxLevel);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelNumberOfFrames);
            this.groupBoxCheckLinkQuality.Controls.Add(this.labelSetTxLevel);
            this.groupBoxCheckLinkQuality.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBoxCheckLinkQuality.Location = new System.Drawing.Point(227, 0);
            this.groupBoxCheckLinkQuality.Margin = new System.Windows.Forms.Padding(8);
            this.groupBoxCheckLinkQuality.Name = "groupBoxCheckLinkQuality";
            this.groupBoxCheckLinkQuality.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxCheckLinkQuality.Size = new System.Drawing.Size(313, 136);
            this.groupBoxCheckLinkQuality.TabIndex = 6;
            this.groupBoxCheckLinkQuality.TabStop = false;
            this.groupBoxCheckLinkQuality.Text = "Check Link Quality";
            // 
            // buttonCheckLinkQuality
            // 
            this.buttonCheckLinkQuality.Location = new System.Drawing.Point(203, 80);
            this.buttonCheckLinkQuality.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCheckLinkQuality.Name = "buttonCheckLinkQuality";
            this.buttonCheckLinkQuality.Size = new System.Drawing.Size(100, 28);
            this.buttonCheckLinkQuality.TabIndex = 3;
            this.buttonCheckLinkQuality.Text = "Check";
            this.buttonCheckLinkQuality.UseVisualStyleBackColor = true;
            // 
            // labelLastResult
            // 
            this.labelLastResult.AutoSize = true;
            this.labelLastResult.Location = new System.Drawing.Point(40, 125);
            this.labelLastResult.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelLastResult.Name = "labelLastResult";
            this.labelLastResult.Size = new System.Drawing.Size(0, 17);
            this.labelLastResult.TabIndex = 2;
            // 
            // numericUpDownNumberOfFrames
            // 
            this.numericUpDownNumberOfFrames.Location = new System.Drawing.Point(203, 50);
            this.numericUpDownNumberOfFrames.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownNumberOfFrames.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownNumberOfFrames.Name = "numericUpDownNumberOfFrames";
            this.numericUpDownNumberOfFrames.Size = new System.Drawing.Size(100, 22);
            this.numericUpDownNumberOfFrames.TabIndex = 1;
            // 
            // numericUpDownTxLevel
            // 
            this.numericUpDownTxLevel.Location = new System.Drawing.Point(203, 23);
            this.numericUpDownTxLevel.Margin = new System.Windows.Forms.Padding(4);
            this.numericUpDownTxLevel.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDownTxLevel.Name = "numericUpDownTxLevel";
            this.numericUpDownTxLevel.Size = new System.Drawing.Size(100, 22);
            this.numericUpDownTxLevel.TabIndex = 1;
            // 
            // labelNumberOfFrames
            // 
            this.labelNumberOfFrames.AutoSize = true;
            this.labelNumberOfFrames.Location = new System.Drawing.Point(4, 51);
            this.labelNumberOfFrames.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNumberOfFrames.Name = "labelNumberOfFrames";
            this.labelNumberOfFrames.Size = new System.Drawing.Size(168, 17);
            this.labelNumberOfFrames.TabIndex = 0;
            this.labelNumberOfFrames.Text = "Number of frames to use:";
            // 
            // labelSetTxLevel
            // 
            this.labelSetTxLevel.AutoSize = true;
            this.labelSetTxLevel.Location = new System.Drawing.Point(4, 28);
            this.labelSetTxLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSetTxLevel.Name = "labelSetTxLevel";
            this.labelSetTxLevel.Size = new System.Drawing.Size(93, 17);
            this.labelSetTxLevel.TabIndex = 0;
            this.labelSetTxLevel.Text = "Set TX Level:";
            // 
            // RoutingTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 411);
            this.Controls.Add(this.topologyMap);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RoutingTableForm";
            this.TabText = "Topology Map";
            this.Text = "Topology Map";
            this.groupBoxNodeTypeColors.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBoxCheckLinkQuality.ResumeLayout(false);
            this.groupBoxCheckLinkQuality.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
