namespace Pridevex.ZWave.InstallerTool.Layout
{
    using System.IO;
    using System.Text;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The layout is kept as text in the settings; DockPanelSuite 3.1.1 reads and writes it only
    /// as a stream, in the utf-16 the layout XML declares.
    /// </summary>
    internal static class DockPanelXmlBridge
    {
        internal static void LoadFromXml(this DockPanel dockPanel, TextReader reader, DeserializeDockContent deserializeContent, bool closeStream)
        {
            dockPanel.LoadFromXml(new MemoryStream(Encoding.Unicode.GetBytes(reader.ReadToEnd())), deserializeContent, closeStream);
        }

        internal static void SaveAsXml(this DockPanel dockPanel, TextWriter writer)
        {
            MemoryStream stream = new MemoryStream();
            dockPanel.SaveAsXml(stream, Encoding.Unicode);
            writer.Write(Encoding.Unicode.GetString(stream.ToArray()).TrimStart('\uFEFF'));
        }
    }
}
