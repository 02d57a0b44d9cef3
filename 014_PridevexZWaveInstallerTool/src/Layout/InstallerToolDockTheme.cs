namespace Pridevex.ZWave.InstallerTool.Layout
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Dock theme of the main window: the parts of the panel's default theme, with an auto-hide
    /// strip of no size (the tool hides no views to the side, and Mono would draw the default strip
    /// over the docked views) and a strip of plain tabs to switch the views of a pane.
    /// </summary>
    public class InstallerToolDockTheme : ThemeBase
    {
        public InstallerToolDockTheme(ThemeBase defaultTheme)
        {
            foreach (System.Reflection.PropertyInfo factory in typeof(DockPanelExtender).GetProperties())
            {
                factory.SetValue(Extender, factory.GetValue(defaultTheme.Extender, null), null);
            }
            Skin = defaultTheme.Skin;
            ColorPalette = defaultTheme.ColorPalette;
            ImageService = defaultTheme.ImageService;
            PaintingService = defaultTheme.PaintingService;
            Extender.AutoHideStripFactory = new EmptyAutoHideStripFactory();
            Extender.DockPaneStripFactory = new TabStripFactory();
        }

        private class TabStripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new TabStrip(pane);
            }
        }

        /// <summary>One tab per view of the pane, the active one white; a click activates a tab.</summary>
        private class TabStrip : DockPaneStripBase
        {
            private const int TabWidth = 110;

            public TabStrip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight()
            {
                return Font.Height + 8;
            }

            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                Rectangle bounds = RectangleToScreen(GetTabBounds(Tabs[index]));
                path.AddRectangle(bounds);
                return path;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return new Rectangle(Tabs.IndexOf(tab) * TabWidth, 0, TabWidth, Height - 1);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    Rectangle bounds = GetTabBounds(tab);
                    e.Graphics.FillRectangle(tab.Content == DockPane.ActiveContent ? Brushes.White : SystemBrushes.Control, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                int index = HitTest(e.Location);
                if (index >= 0)
                {
                    DockPane.ActiveContent = Tabs[index].Content;
                    Invalidate();
                }
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }
        }

        private class EmptyAutoHideStripFactory : DockPanelExtender.IAutoHideStripFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                return new EmptyAutoHideStrip(panel);
            }
        }

        private class EmptyAutoHideStrip : AutoHideStripBase
        {
            public EmptyAutoHideStrip(DockPanel panel) : base(panel)
            {
            }

            protected override int MeasureHeight()
            {
                return 0;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                return null;
            }
        }
    }
}
