// Stand-in for the controls of the Pridevex.Framework.UI libraries (not in the repo) that the
// InstallerTool (014) views are built from: the node info tree, the bit image grid column and the
// node and controller view controls with the buttons, boxes, tree and grid the tool's actions use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pridevex.Framework.UI.Controls
{
    /// <summary>One tree entry built ahead of showing it: text, image and children.</summary>
    public class PrefetchedObject
    {
        private List<PrefetchedObject> mChildren = new List<PrefetchedObject>();

        public string Text { get; set; }

        public int ImageIndex { get; set; }

        public List<PrefetchedObject> Children
        {
            get { return mChildren; }
        }
    }

    public delegate PrefetchedObject CreatePrefetchedObjectDelegate(object currentObject);

    /// <summary>
    /// Tree that shows every item of a bound list as the PrefetchedObject that
    /// CreatePrefetchedObject makes of it, rebuilt whenever the list changes.
    /// </summary>
    public class TreeInfoView : TreeView
    {
        private IBindingList mDataSource;
        private CreatePrefetchedObjectDelegate mCreatePrefetchedObject;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBindingList DataSource
        {
            get { return mDataSource; }
            set
            {
                if (mDataSource != null)
                    mDataSource.ListChanged -= OnListChanged;
                mDataSource = value;
                if (mDataSource != null)
                    mDataSource.ListChanged += OnListChanged;
                RefreshItems();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CreatePrefetchedObjectDelegate CreatePrefetchedObject
        {
            get { return mCreatePrefetchedObject; }
            set
            {
                mCreatePrefetchedObject = value;
                RefreshItems();
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(RefreshItems));
            else
                RefreshItems();
        }

        public void RefreshItems()
        {
            BeginUpdate();
            Nodes.Clear();
            if (mDataSource != null && mCreatePrefetchedObject != null)
            {
                foreach (object item in mDataSource)
                {
                    PrefetchedObject obj = null;
                    try
                    {
                        obj = mCreatePrefetchedObject(item);
                    }
                    catch (Exception ex)
                    {
                        obj = new PrefetchedObject();
                        obj.Text = string.Format("{0}: {1}", item, ex.Message);
                    }
                    if (obj != null)
                        Nodes.Add(CreateNode(obj));
                }
            }
            EndUpdate();
        }

        private static TreeNode CreateNode(PrefetchedObject obj)
        {
            TreeNode node = new TreeNode(obj.Text, obj.ImageIndex, obj.ImageIndex);
            foreach (PrefetchedObject child in obj.Children)
                node.Nodes.Add(CreateNode(child));
            return node;
        }
    }

    /// <summary>Grid column that shows the image TrueImageIndex of Images for a true value.</summary>
    public class DataGridViewBitImageColumn : DataGridViewImageColumn
    {
        public DataGridViewBitImageColumn()
        {
            CellTemplate = new DataGridViewBitImageCell();
            ValueType = typeof(bool);
        }

        public ImageList Images { get; set; }

        public int TrueImageIndex { get; set; }
    }

    public class DataGridViewBitImageCell : DataGridViewImageCell
    {
        private static readonly Bitmap Empty = new Bitmap(1, 1);

        public DataGridViewBitImageCell()
        {
            ValueType = typeof(bool);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            DataGridViewBitImageColumn column = OwningColumn as DataGridViewBitImageColumn;
            // Mono leaves the value of a row added after binding at its default: it is read from
            // the bound item.
            object item = rowIndex >= 0 && DataGridView != null ? DataGridView.Rows[rowIndex].DataBoundItem : null;
            if (item != null && column != null && !string.IsNullOrEmpty(column.DataPropertyName))
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(item)[column.DataPropertyName];
                if (property != null)
                    value = property.GetValue(item);
            }
            if (value is bool && (bool)value && column != null && column.Images != null &&
                column.TrueImageIndex < column.Images.Images.Count)
                return column.Images.Images[column.TrueImageIndex];
            return Empty;
        }
    }

    internal static class PlaceholderImages
    {
        /// <summary>An image list of plain coloured squares standing for the library's icons.</summary>
        internal static ImageList Create(params Color[] colors)
        {
            ImageList list = new ImageList();
            list.ImageSize = new Size(16, 16);
            foreach (Color color in colors)
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);
                    using (Brush brush = new SolidBrush(color))
                        g.FillEllipse(brush, 3, 3, 10, 10);
                }
                list.Images.Add(bitmap);
            }
            return list;
        }
    }
}

namespace Pridevex.Framework.UI.Views
{
    using Pridevex.Framework.UI.Controls;

    /// <summary>Node list view: tool strip of node commands, node grid and node info tree.</summary>
    public class NodeGridViewControl : UserControl
    {
        public ToolStrip mainStrip;
        public ToolStripButton btnAdd, btnRemove, btnOn, btnOff, btnAllOn, btnAllOff, btnReach, btnNodeInfo,
            btnBasicToggle, btnNWInclusion, btnIsFailed, btnRemoveFailed, btnReplaceFailed, btnNOP, btnWUISet;
        public ToolStripTextBox txtNOPId, txtWUIValue;
        public DataGridView nodesGridView;
        public TreeInfoView treeInfoView1;
        private SplitContainer split;
        private ImageList mImages;

        public NodeGridViewControl()
        {
            // Listening, virtual, node, parameter and value images.
            mImages = PlaceholderImages.Create(Color.Green, Color.Gray, Color.Blue, Color.Orange, Color.Purple);
            mainStrip = new ToolStrip();
            btnAdd = Button("Add", "Add node");
            btnRemove = Button("Remove", "Remove node");
            btnOn = Button("On", "Switch selected nodes on");
            btnOff = Button("Off", "Switch selected nodes off");
            btnAllOn = Button("All On", "Switch all nodes on");
            btnAllOff = Button("All Off", "Switch all nodes off");
            btnReach = Button("Reach", "Reach the selected node");
            btnNodeInfo = Button("Node Info", "Request node information");
            btnBasicToggle = Button("Basic", "Basic toggle");
            btnBasicToggle.CheckOnClick = true;
            btnNWInclusion = Button("NWI", "Network wide inclusion");
            btnIsFailed = Button("Is Failed", "Is failed node");
            btnRemoveFailed = Button("Remove Failed", "Remove failed node");
            btnReplaceFailed = Button("Replace Failed", "Replace failed node");
            btnNOP = Button("NOP", "Send NOP");
            btnWUISet = Button("WUI Set", "Set wake up interval");
            txtNOPId = new ToolStripTextBox("txtNOPId");
            txtWUIValue = new ToolStripTextBox("txtWUIValue");
            mainStrip.Items.AddRange(new ToolStripItem[] { btnAdd, btnRemove, btnOn, btnOff, btnAllOn, btnAllOff,
                btnReach, btnNodeInfo, btnBasicToggle, btnNWInclusion, btnIsFailed, btnRemoveFailed, btnReplaceFailed,
                btnNOP, txtNOPId, btnWUISet, txtWUIValue });
            mainStrip.Dock = DockStyle.Top;

            nodesGridView = new DataGridView();
            nodesGridView.Name = "nodesGridView";
            nodesGridView.Dock = DockStyle.Fill;
            nodesGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            nodesGridView.AllowUserToAddRows = false;
            nodesGridView.AllowUserToDeleteRows = false;
            nodesGridView.ReadOnly = true;
            nodesGridView.RowHeadersVisible = false;

            treeInfoView1 = new TreeInfoView();
            treeInfoView1.Name = "treeInfoView1";
            treeInfoView1.Dock = DockStyle.Fill;

            split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(nodesGridView);
            split.Panel2.Controls.Add(treeInfoView1);

            Controls.Add(split);
            Controls.Add(mainStrip);
        }

        public ImageList Images
        {
            get { return mImages; }
        }

        private static ToolStripButton Button(string text, string toolTip)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Name = "btn" + text.Replace(" ", "");
            button.ToolTipText = toolTip;
            return button;
        }
    }

    /// <summary>Controller view: tool strip of controller commands, info tree, network role box.</summary>
    public class ControllerViewControl : UserControl
    {
        public ToolStrip mainStrip;
        public ToolStripButton vcStartLearnModeToolStripButton, vcCreateNewPrimaryToolStripButton,
            vcResetToolStripButton, vcShiftToolStripButton, vcRequestUpdateToolStripButton;
        public TreeView vcControllerInfoTreeView;
        public GroupBox vcNetworkRoleGroupBox;
        public RadioButton vcSucRadioButton, vcSisRadioButton, vcNoneRadioButton;
        public Button vcCmdAssign, vcBtnLoadCClassesFromDeviceMemory, vcBtnSaveCClassesToDeviceMemory;
        private ImageList mImages;

        public ControllerViewControl()
        {
            // Controller, property and library images.
            mImages = PlaceholderImages.Create(Color.Blue, Color.Orange, Color.Gray);
            vcResetToolStripButton = new ToolStripButton("Reset");
            vcStartLearnModeToolStripButton = new ToolStripButton("Learn Mode");
            vcRequestUpdateToolStripButton = new ToolStripButton("Request Update");
            vcCreateNewPrimaryToolStripButton = new ToolStripButton("Create New Primary");
            vcShiftToolStripButton = new ToolStripButton("Shift");
            mainStrip = new ToolStrip();
            mainStrip.Items.AddRange(new ToolStripItem[] { vcResetToolStripButton, vcStartLearnModeToolStripButton,
                vcRequestUpdateToolStripButton, vcCreateNewPrimaryToolStripButton, vcShiftToolStripButton });
            mainStrip.Dock = DockStyle.Top;

            vcControllerInfoTreeView = new TreeView();
            vcControllerInfoTreeView.Name = "vcControllerInfoTreeView";
            vcControllerInfoTreeView.Dock = DockStyle.Fill;

            vcSucRadioButton = Radio("SUC", 8, 20);
            vcSisRadioButton = Radio("SIS", 8, 44);
            vcNoneRadioButton = Radio("None", 8, 68);
            vcCmdAssign = Button("Assign", 130, 40, 75);
            vcNetworkRoleGroupBox = new GroupBox();
            vcNetworkRoleGroupBox.Text = "Network Role";
            vcNetworkRoleGroupBox.Dock = DockStyle.Top;
            vcNetworkRoleGroupBox.Height = 96;
            vcNetworkRoleGroupBox.Controls.AddRange(new Control[] { vcSucRadioButton, vcSisRadioButton, vcNoneRadioButton, vcCmdAssign });

            vcBtnLoadCClassesFromDeviceMemory = Button("Load", 8, 20, 75);
            vcBtnSaveCClassesToDeviceMemory = Button("Save", 90, 20, 75);
            GroupBox memoryPanel = new GroupBox();
            memoryPanel.Text = "Command classes in device memory";
            memoryPanel.Dock = DockStyle.Bottom;
            memoryPanel.Height = 56;
            memoryPanel.Controls.Add(vcBtnLoadCClassesFromDeviceMemory);
            memoryPanel.Controls.Add(vcBtnSaveCClassesToDeviceMemory);

            Controls.Add(vcControllerInfoTreeView);
            Controls.Add(vcNetworkRoleGroupBox);
            Controls.Add(memoryPanel);
            Controls.Add(mainStrip);
        }

        public ImageList Images
        {
            get { return mImages; }
        }

        private static RadioButton Radio(string text, int x, int y)
        {
            RadioButton radio = new RadioButton();
            radio.Text = text;
            radio.Location = new Point(x, y);
            radio.AutoCheck = true;
            return radio;
        }

        private static Button Button(string text, int x, int y, int width)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(x, y);
            button.Width = width;
            button.AutoSize = true;
            return button;
        }
    }
}
