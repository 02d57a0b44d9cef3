/*
 * Shows one byte as eight bit cells and lets the user pick a run of adjacent bits by dragging. A
 * mouse press sets dragStart and selects one bit, moves stretch the range while dragStart is set,
 * and release fixes it, clears dragStart and raises RangeChanged. SetBitRange orders and clamps
 * both ends, and OnPaint fills the cells inside the range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvbeTra
{
	/// <summary>
	/// Eight bit cells of one byte in which a range of adjacent bits is chosen with the mouse (press
	/// on the first bit, release on the last). Inversed puts bit 7 on the left.
	/// </summary>
	public class BitBox : Control
	{
		private int rangeStart = -1;
		private int rangeEnd = -1;
		/// <summary>
		/// Set to the pressed bit only while a drag is in progress, otherwise -1.
		/// </summary>
		private int dragStart = -1;

		public event EventHandler RangeChanged;

		public BitBox()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public Color EmptyBitColor { get; set; } = SystemColors.Window;
		public Color FilledBitColor { get; set; } = SystemColors.ControlDark;
		/// <summary>
		/// Color of the chosen bits while the box is disabled.
		/// </summary>
		public Color LockedBitColor { get; set; } = SystemColors.ControlDarkDark;
		public Color SeparatorColor { get; set; } = SystemColors.ControlDarkDark;
		public SeparatorWidth SeparatorWidth { get; set; } = SeparatorWidth.Normal;
		public bool Inversed { get; set; }
		public bool ShowBitCaptions { get; set; }

		/// <summary>
		/// Lowest chosen bit (0 to 7), -1 when none is chosen.
		/// </summary>
		public int BitRangeStart
		{
			get { return rangeStart; }
		}

		public int BitRangeEnd
		{
			get { return rangeEnd; }
		}

		public void SetBitRange(int start, int end)
		{
			// Ends may come in either order: start 5, end 2 gives 2 to 5, and values outside 0 to
			// 7 are clamped.
			rangeStart = Math.Max(0, Math.Min(start, end));
			rangeEnd = Math.Min(7, Math.Max(start, end));
			Invalidate();
		}

		public void ClearBits()
		{
			rangeStart = rangeEnd = -1;
			Invalidate();
		}

		private int BitAt(int x)
		{
			// With Width 80 and x 35, 35*8/80 gives cell 3, which is bit 4 when Inversed. Max(1,
			// Width) keeps a zero width from dividing by zero, and the clamp handles drags past
			// either edge.
			int cell = Math.Max(0, Math.Min(7, x * 8 / Math.Max(1, Width)));
			return Inversed ? 7 - cell : cell;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			dragStart = BitAt(e.X);
			SetBitRange(dragStart, dragStart);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragStart >= 0)
				SetBitRange(dragStart, BitAt(e.X));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (dragStart < 0)
				return;
			SetBitRange(dragStart, BitAt(e.X));
			dragStart = -1;
			// Only a release raises the event; SetBitRange and mouse moves do not.
			if (RangeChanged != null)
				RangeChanged(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			float w = (float)Width / 8;
			using (Pen pen = new Pen(SeparatorColor, Math.Max(1, (int)SeparatorWidth)))
			{
				for (int cell = 0; cell < 8; cell++)
				{
					int bit = Inversed ? 7 - cell : cell;
					bool filled = bit >= rangeStart && bit <= rangeEnd && rangeStart >= 0;
					Color c = filled ? (Enabled ? FilledBitColor : LockedBitColor) : EmptyBitColor;
					RectangleF r = new RectangleF(cell * w, 0, w, Height);
					using (Brush b = new SolidBrush(c))
						e.Graphics.FillRectangle(b, r);
					if (ShowBitCaptions)
						TextRenderer.DrawText(e.Graphics, bit.ToString(), Font, Rectangle.Round(r), ForeColor);
					// Cell 0 gets no line because the border drawn after the loop covers the left
					// edge.
					if (SeparatorWidth != SeparatorWidth.None && cell > 0)
						e.Graphics.DrawLine(pen, cell * w, 0, cell * w, Height);
				}
				// Width - 1 and Height - 1 keep the right and bottom border lines inside the
				// client area.
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
