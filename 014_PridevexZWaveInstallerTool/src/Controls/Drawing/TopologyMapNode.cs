/*
 * Draws one header tile of the topology matrix: a rounded 25×25 box with a grey shadow, a
 * white-to-colour vertical gradient and a centred label. Its position is recomputed on every paint
 * from Type, Index and the margins and padding of the canvas held in Site. The resulting Bounds
 * shape both the outline path and the label area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pridevex.ZWave.InstallerTool.Models;

namespace Pridevex.ZWave.InstallerTool.Controls.Drawing
{
    public class TopologyMapNode : TopologyMapShape
    {
        /// <summary>
        /// Index is the 0-based position among nodes of the same Type; Tag is the data item the
        /// canvas uses for colouring.
        /// </summary>
        private int mIndex;
        private NodeTypes mType = NodeTypes.None;
        private TopologyMapItem mTag;
        /// <summary>
        /// Used as the width and height of each corner arc's bounding box, so each corner curve
        /// spans 8 pixels.
        /// </summary>
        private int radius = 8;

        public NodeTypes Type
        {
            get { return mType; }
            set { mType = value;}
        }

        public int Index
        {
            get { return mIndex; }
            set { mIndex = value;}
        }

        public TopologyMapItem Tag
        {
            get { return mTag; }
            set { mTag = value;}
        }

        public override void Paint(Graphics graphics)
        {
            // Without a Site nothing is drawn; a node of Type None keeps its previous Location.
            if (Site != null)
            {

                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                if (Type == NodeTypes.Horizontal)
                {
                    // 13 is (51 - 25) / 2, centring the tile over its column; with default
                    // margins, Index 2 lands at (45+13+102, 45-30) = (160, 15).
                    Location = new Point(Site.MarginLeft + 13 + Index * TopologyMapCanvas.ELEMENT_WIDTH, Site.MarginTop - (TopologyMapCanvas.NODE_HEIGHT + Site.PaddingTop));
                }
                else if (Type == NodeTypes.Vertical)
                {
                    // Mirrors the horizontal case down the left side: x = 45 - 30 = 15 and y = 45
                    // + 13 + Index*51 with the defaults.
                    Location = new Point(Site.MarginLeft- (TopologyMapCanvas.NODE_WIDTH + Site.PaddingLeft), Site.MarginTop + 13 + Index * TopologyMapCanvas.ELEMENT_HEIGHT);
                }

                Bounds = new Rectangle( Location.X, Location.Y, TopologyMapCanvas.NODE_WIDTH, TopologyMapCanvas.NODE_HEIGHT );

                GraphicsPath path = GetPath(0);
                // The shadow is the same outline shifted 4 pixels right and down and filled first,
                // so the tile covers all of it but the lower-right edge.
                GraphicsPath shadow = GetPath(4);
                graphics.FillPath(new SolidBrush(Color.LightGray), shadow);
                LinearGradientBrush fillBrush = new LinearGradientBrush(Bounds, Color.White, BackColor, 90f);
                graphics.FillPath(fillBrush, path);
                graphics.DrawPath(DefaultPen, path);

                if (!string.IsNullOrEmpty(Label))
                {
                    DrawLabel(graphics);
                }
            }
            
        }

        private void DrawLabel(Graphics graphics)
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            // Centred horizontally only; vertically the text starts at the top of Bounds.
            graphics.DrawString(Label, DefaultFont, DefaultPen.Brush, Bounds, stringFormat);
        }

        /// <summary>
        /// Creates graphics path for the shape
        /// </summary>
        private GraphicsPath GetPath(int shift)
        {
            // Traces the corners clockwise from the top-left; CloseFigure adds the left side back
            // to the start point.
            GraphicsPath path = new GraphicsPath();

            path.AddArc(Bounds.X, Bounds.Y, radius, radius, 180f, 90f);
            path.AddLine(Bounds.X + radius / 2, Bounds.Y, Bounds.Right - radius, Bounds.Y);
            path.AddArc(Bounds.Right - radius, Bounds.Y, radius, radius, 270f, 90f);
            path.AddLine(Bounds.Right, Bounds.Y + radius / 2, Bounds.Right, Bounds.Bottom - radius);
            path.AddArc(Bounds.Right - radius, Bounds.Bottom - radius, radius, radius, 0f, 90f);
            path.AddLine(Bounds.Right - radius, Bounds.Bottom, Bounds.Left + radius, Bounds.Bottom);
            path.AddArc(Bounds.Left, Bounds.Bottom - radius, radius, radius, 90f, 90f);
            path.CloseFigure();

            // A shift of 0 skips the transform and returns the outline in place.
            if (shift != 0)
            {
                Matrix trans = new Matrix();
                trans.Translate(shift,shift);
                path.Transform(trans);
            }

            return path;
        }


        public enum NodeTypes
        {
            /// <summary>
            /// None is the default, so a node never given a Type is not repositioned.
            /// </summary>
            None = 0,
            Horizontal,
            Vertical
        }
    }
}
