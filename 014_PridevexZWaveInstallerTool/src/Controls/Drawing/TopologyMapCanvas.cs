/*
 * Draws a Z-Wave routing matrix on a picture box. Each item in the bound collection becomes a
 * header node along the top (a column) and a header node down the left (a row), and each
 * column/row pair becomes a coloured cell element. When the collection raises CollectionChanged,
 * the control rebuilds nodes and elements on the UI thread, grows itself to fit and repaints.
 * Nodes and elements get Site = this and read the canvas margins and padding when they paint.
 * Painting draws the frame, then the nodes, then the elements. Mouse moves and clicks set each
 * element's hovered or selected flag, re-sort the elements and repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Pridevex.ZWave;
using Pridevex.Framework;
using System.Xml.Schema;
using Pridevex.ZWave.InstallerTool.Models;
using System.ComponentModel;

namespace Pridevex.ZWave.InstallerTool.Controls.Drawing
{
	public class TopologyMapCanvas : PictureBox
	{
		#region Constant

		/// <summary>
		/// Header nodes are 25×25 tiles, and each matrix cell is 51×51; header nodes are spaced one
		/// 51-pixel cell step apart.
		/// </summary>
		public const int NODE_HEIGHT = 25;
		public const int NODE_WIDTH = 25;
		public const int ELEMENT_HEIGHT = 51;
		public const int ELEMENT_WIDTH = 51;

		#endregion Constant

		#region Fields

		private TopologyMapElement mSelectedElement;

		/// <summary>
		/// Margins are the gap between the control edge and the drawn frame; header nodes sit
		/// inside the top and left margins (25 node + 5 padding fits in 45).
		/// </summary>
		private int mMarginTop = 45;
		private int mMarginLeft = 45;
		private int mMarginRight = 45;
		private int mMarginBottom = 45;

		/// <summary>
		/// TopologyMapNode.Paint reads PaddingTop and PaddingLeft as the gap between a header node
		/// and the frame.
		/// </summary>
		private int mPaddingTop = 5;
		private int mPaddingLeft = 5;
		private int mPaddingRight = 5;
		private int mPaddingBottom = 5;

		/// <summary>
		/// Parallel lists: AddNode appends one node to each per item, so index k in both refers to
		/// the same item.
		/// </summary>
		private List<TopologyMapNode> mVerticalNodes = new List<TopologyMapNode>();
		private List<TopologyMapNode> mHorizontalNodes = new List<TopologyMapNode>();

		/// <summary>
		/// Holds N×N cells for N items; list order is paint order, so later elements are drawn over
		/// earlier ones.
		/// </summary>
		private List<TopologyMapElement> mElements = new List<TopologyMapElement>();

		private Color mBackColor = Color.White;
		private Pen mDefaultPen = new Pen(Color.Gray);

		/// <summary>
		/// The initial collection has no CollectionChanged handler; one is attached only when
		/// DataSource is assigned.
		/// </summary>
		private TopologyMapItemCollection mDataSource = new TopologyMapItemCollection();

		#endregion Fields

		#region Constructors

		public TopologyMapCanvas()
		{
			// Double buffering avoids flicker, since every mouse move repaints; ResizeRedraw is
			// needed because the frame size depends on Width and Height.
			DoubleBuffered = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

		}

		#endregion Constructors

		#region Properties

		public TopologyMapElement SelectedElement
		{
			get { return mSelectedElement; }
			set { mSelectedElement = value; }
		}

		public int PaddingBottom
		{
			get { return mPaddingBottom; }
			set { mPaddingBottom = value; }
		}

		public int PaddingRight
		{
			get { return mPaddingRight; }
			set { mPaddingRight = value; }
		}

		public int PaddingLeft
		{
			get { return mPaddingLeft; }
			set { mPaddingLeft = value; }
		}

		public int PaddingTop
		{
			get { return mPaddingTop; }
			set { mPaddingTop = value; }
		}

		public int MarginTop
		{
			get { return mMarginTop; }
			set { mMarginTop = value; }
		}

		public int MarginLeft
		{
			get { return mMarginLeft; }
			set { mMarginLeft = value; }
		}

		public int MarginRignt
		{
			get { return mMarginRight; }
			set { mMarginRight = value; }
		}

		public int MarginBottom
		{
			get { return mMarginBottom; }
			set { mMarginBottom = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal List<TopologyMapNode> VerticalNodes
		{
			get { return mVerticalNodes; }
			set { mVerticalNodes = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal List<TopologyMapNode> HorizontalNodes
		{
			get { return mHorizontalNodes; }
			set { mHorizontalNodes = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal List<TopologyMapElement> Elements
		{
			get { return mElements; }
		}

		/// <summary>
		/// Stored in its own field rather than the base control, and read by OnPaintBackground.
		/// </summary>
		public override Color BackColor
		{
			get { return mBackColor; }
			set { mBackColor = value; }
		}

		public Pen DefaultPen
		{
			get { return mDefaultPen; }
			set { mDefaultPen = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TopologyMapItemCollection DataSource
		{
			get { return mDataSource; }
			set
			{
				mDataSource = value;
				if (mDataSource != null)
				{
					mDataSource.CollectionChanged -= new EventHandler<NotifyCollectionChangedEventArgs>(mDataSource_CollectionChanged);
					mDataSource.CollectionChanged += new EventHandler<NotifyCollectionChangedEventArgs>(mDataSource_CollectionChanged);
				}
			}
		}
		#endregion Properties

		#region Delegates

		private delegate void LoadItemsDelegate();

		#endregion Delegates

		#region Override methods

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Every element under the pointer is flagged hovered and all others are cleared.
			foreach (TopologyMapElement elm in Elements)
			{
				if (elm.HitTest(e.Location))
				{
					elm.Hovered = true;
				}
				else
				{
					elm.Hovered = false;
				}
			}
			// Re-sorting with TopologyMapElementComparer after the flags change decides which
			// elements are painted last, and so on top.
			Elements.Sort(new TopologyMapElementComparer());
			Invalidate(true);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// Every hit element is marked selected, and SelectedElement ends up as the last hit in
			// list order.
			foreach (TopologyMapElement elm in Elements)
			{
				if (elm.HitTest(e.Location))
				{
					elm.Selected = true;
					SelectedElement = elm;
				}
				else
				{
					elm.Selected = false;
				}
			}

			Elements.Sort(new TopologyMapElementComparer());

			Invalidate(true);
		}


		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Fills only the invalidated clip area with the BackColor field.
			e.Graphics.FillRectangle(new SolidBrush(BackColor), e.ClipRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			DrawCanvas(e.Graphics);
			DrawNodes(e.Graphics);
			DrawElements(e.Graphics);
		}

		void mDataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The event may arrive on another thread; Invoke runs LoadItems on the UI thread and
			// waits, because LoadItems changes Width, Height and the lists.
			if (InvokeRequired)
			{
				Invoke(new LoadItemsDelegate(LoadItems));
				return;
			}
			LoadItems();
		}

		#endregion Override methods

		#region Service methods

		private void LoadItems()
		{
			// Rebuilds everything from scratch; an empty collection leaves a bare frame.
			HorizontalNodes.Clear();
			VerticalNodes.Clear();
			Elements.Clear();
			if (DataSource.Count > 0)
			{
				// Size only grows: 10 items need 10*51+45+45 = 600 pixels, so a 400-wide control
				// becomes 600 while an 800-wide one stays 800.
				if (this.Width < DataSource.Count * ELEMENT_WIDTH + MarginLeft + MarginRignt)
				{
					Width = DataSource.Count * ELEMENT_WIDTH + MarginLeft + MarginRignt;
				}
				if (this.Height < DataSource.Count * ELEMENT_HEIGHT + MarginTop + MarginBottom)
				{
					Height = DataSource.Count * ELEMENT_HEIGHT + MarginTop + MarginBottom;
				}

				foreach (TopologyMapItem item in DataSource)
				{
					AddNode(item);
				}

				// Must run after all AddNode calls, because it pairs the nodes already in the
				// lists.
				AddElements();
			}

			Invalidate(true);
		}

		private void DrawCanvas(Graphics graphics)
		{
			// With the default margins and a 600×600 control, the frame is drawn at (45,45) with
			// size 510×510.
			Rectangle rectangle = new Rectangle(MarginLeft, MarginTop, this.Width - (MarginLeft + MarginRignt), this.Height - (MarginTop + MarginBottom));
			graphics.DrawRectangle(DefaultPen, rectangle);
		}

		private void DrawElements(Graphics graphics)
		{
			foreach (TopologyMapElement elm in Elements)
			{
				elm.Paint(graphics);
			}
		}

		private void DrawNodes(Graphics graphics)
		{
			foreach (TopologyMapNode node in VerticalNodes)
			{
				node.Paint(graphics);
			}

			foreach (TopologyMapNode node in HorizontalNodes)
			{
				node.Paint(graphics);
			}
		}

		/// <summary>
		/// Index is the list count before adding, so it is 0-based; the label pads the device Id to
		/// three digits (7 becomes "007"); Tag supplies the item to GetRoutingInfoColor.
		/// </summary>
		public void AddNode(TopologyMapItem item)
		{
			TopologyMapNode vertical = new TopologyMapNode();
			TopologyMapNode horizontal = new TopologyMapNode();

			vertical.Index = VerticalNodes.Count;
			vertical.Type = TopologyMapNode.NodeTypes.Vertical;
			vertical.Site = this;
			vertical.BackColor = item.GetColorByDeviceType();
			vertical.Label = item.Device.Id.ToString().PadLeft(3, '0');
			vertical.Tag = item;

			horizontal.Index = HorizontalNodes.Count;
			horizontal.Type = TopologyMapNode.NodeTypes.Horizontal;
			horizontal.Site = this;
			horizontal.BackColor = item.GetColorByDeviceType();
			horizontal.Label = item.Device.Id.ToString().PadLeft(3, '0');
			horizontal.Tag = item;

			HorizontalNodes.Add(horizontal);
			VerticalNodes.Add(vertical);
		}

		public void AddElements()
		{
			// The outer loop walks columns (horizontal nodes) and the inner loop walks rows, so 4
			// items yield 16 elements.
			for (int cnt = 0; cnt < HorizontalNodes.Count; cnt++)
			{
				for (int i = 0; i < VerticalNodes.Count; i++)
				{
					TopologyMapElement element = new TopologyMapElement();
					element.BackColor = GetRoutingInfoColor(HorizontalNodes[cnt], VerticalNodes[i]);
					element.Site = this;
					element.ColumnIndex = cnt;
					element.RowIndex = i;
					element.HorizontalNode = HorizontalNodes[cnt];
					element.VerticalNode = VerticalNodes[i];
					Elements.Add(element);
				}
			}
		}

		/// <summary>
		/// White when column and row are the same device or the row item has no routing info;
		/// otherwise Red, unless the row's routing bytes flag the column's device Id, which gives
		/// Blue.
		/// </summary>
		private Color GetRoutingInfoColor(TopologyMapNode hTopologyMapNode, TopologyMapNode vTopologyMapNode)
		{
			Color color = Color.Red;
			if (hTopologyMapNode.Tag.Device.Id != vTopologyMapNode.Tag.Device.Id && vTopologyMapNode.Tag.DeviceRoutingInfo != null)
			{
				int cnt = 0;
				foreach (byte b in vTopologyMapNode.Tag.DeviceRoutingInfo)
				{
					cnt++;
					for (byte i = 0; i < 8; i++)
					{
						int bit = (b >> i) & 1;
						if (bit == 1)
						{
							// Byte k (counted from 1) at bit i stands for Id (k-1)*8 + i + 1; for
							// example, second byte 0x04 (bit 2) gives 16 - 5 = 11.
							if (hTopologyMapNode.Tag.Device.Id == (cnt * 8) - (8 - (i + 1)))
							{
								color = Color.Blue;
							}
						}
					}
				}
			}
			else
			{
				color = Color.White;
			}
			return color;
		}

		#endregion Service methods
	}
}
