/*
 * A dockable form filled by a single NodeGridViewControl. It exposes that control's toolbar
 * buttons, node grid and info tree as properties so dispatchers can attach handlers without
 * reaching into the inner control. Dispose releases the designer's component container before
 * calling the base disposal.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Pridevex.ZWave.InstallerTool.Classes;
using Pridevex.ZWave.InstallerTool.Interfaces;

namespace Pridevex.ZWave.InstallerTool.UI
{
    public class NodeForm : DockableView
    {
        public NodeForm()
        {
            //This call is required by the Windows.Forms Designer.
            this.DoubleBuffered = true;
            // This creates nodeGridViewControl, which every vc property reads through, so none of
            // them is usable until this call has run.
            InitializeComponent();

            //Add any initialization below this call
        }

        #region Member Variables

        #endregion

        #region WindowForm Designer generated code	
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Assigned once in InitializeComponent and docked to fill the whole form.
        /// </summary>
        public Pridevex.Framework.UI.Views.NodeGridViewControl nodeGridViewControl;

        public ToolStrip vcToolStripMain
        {
            // Each getter returns the child control's own member on every read, so handlers attach
            // to the live control.
            get { return this.nodeGridViewControl.mainStrip; }
        }

        public ToolStripButton vcAddNodeToolStripButton
        {
            get { return this.nodeGridViewControl.btnAdd; }
        }

        public ToolStripButton vcRemoveNodeToolStripButton
        {
            get { return this.nodeGridViewControl.btnRemove; }
        }

        public ToolStripButton vcSetOnToolStripButton
        {
            get { return this.nodeGridViewControl.btnOn; }
        }

        public ToolStripButton vcSetOffToolStripButton
        {
            get { return this.nodeGridViewControl.btnOff; }
        }

        public ToolStripButton vcSetAllOnToolStripButton
        {
            get { return this.nodeGridViewControl.btnAllOn; }
        }

        public ToolStripButton vcSetAllOffToolStripButton
        {
            get { return this.nodeGridViewControl.btnAllOff; }
        }

        public ToolStripButton vcReachNodeToolStripButton
        {
            get { return this.nodeGridViewControl.btnReach; }
        }

        public ToolStripButton vcNodeInfoToolStripButton
        {
            get { return this.nodeGridViewControl.btnNodeInfo; }
        }

        public Pridevex.Framework.UI.Controls.TreeInfoView vcNodeInfoTreeView
        {
            get { return this.nodeGridViewControl.treeInfoView1; }
        }
        
		/// <summary>
		/// This getter returns the inner nodesGridView, a DataGridView.
		/// </summary>
		public DataGridView vcNodesListView
		{
			get { return this.nodeGridViewControl.nodesGridView; }
		}

        public ToolStripButton vcBasicToggleToolStripButton
        {
            get { return this.nodeGridViewControl.btnBasicToggle; }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is false on the finalizer path, where other managed objects must not be
            // touched.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            // The base disposal runs last, after the form's own container has been released.
            base.Dispose( disposing );
        }		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeForm));
            this.nodeGridViewControl = new Pridevex.Framework.UI.Views.NodeGridViewControl();
            this.SuspendLayout();
            // 
            // nodeGridViewControl
            // 
            this.nodeGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodeGridViewControl.Location = new System.Drawing.Point(0, 0);
            this.nodeGridViewControl.Name = "nodeGridViewControl";
            this.nodeGridViewControl.Size = new System.Drawing.Size(341, 382);
            this.nodeGridViewControl.TabIndex = 0;
            // 
            // NodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 382);
            this.Controls.Add(this.nodeGridViewControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "NodeForm";
            this.TabText = "Node";
            this.Text = "Node";
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
