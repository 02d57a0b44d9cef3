namespace Pridevex.ZWave.InstallerTool.Layout
{
    using System.Drawing;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Dock theme of the main window: the parts of the panel's default theme, with an auto-hide
    /// strip of no size (the tool hides no views to the side, and Mono would draw the default strip
    /// over the docked views).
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
