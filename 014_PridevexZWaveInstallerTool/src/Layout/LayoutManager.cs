/*
 * Restores the main window's size, window state and docking layout from the application settings
 * at startup, and writes them back at close.
 */
namespace Pridevex.ZWave.InstallerTool.Layout
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;

    using WeifenLuo.WinFormsUI.Docking;
    
    using Pridevex.ZWave.InstallerTool.Controllers;
    using Pridevex.ZWave.InstallerTool.Properties;

    /// <summary>
    /// Holds no state of its own; every value is read from or written to Settings.Default.
    /// </summary>
    public static class LayoutManager
    {
        internal static void OnLoad(ControllerManager Controller, DeserializeDockContent DeserializeDockContent)
        {
            try
            {
                Controller.MainForm.Height = Settings.Default.FormHeight;
                Controller.MainForm.Width = Settings.Default.FormWidth;
                Controller.MainForm.WindowState = Settings.Default.FormState;
            }
            catch (NullReferenceException)
            {
                // Default size is ok
                // if settings are empty at the beginning of the program (1st start ever)
            }

            TextReader layoutReader = null;
            try
            {
                // The saved user layout is tried first; an XmlException or ArgumentException,
                // including the ArgumentNullException that StringReader throws for a null setting,
                // falls back to DefaultLayout. If DefaultLayout also fails, that exception
                // propagates out of the catch block.
                layoutReader = new StringReader(Settings.Default.UserLayout);
                Controller.MainForm.MainDockPanel.LoadFromXml(
                    layoutReader,
                    DeserializeDockContent,
                    true);
            }
            catch (XmlException)
            {
                layoutReader = new StringReader(Settings.Default.DefaultLayout);
                Controller.MainForm.MainDockPanel.LoadFromXml(
                    layoutReader,
                    DeserializeDockContent,
                    true);
            }
            catch (ArgumentException)
            {
                layoutReader = new StringReader(Settings.Default.DefaultLayout);
                Controller.MainForm.MainDockPanel.LoadFromXml(
                    layoutReader,
                    DeserializeDockContent,
                    true);
            }
            finally
            {
                if (layoutReader != null )
                {
                    layoutReader.Close();
                }
            }
        }

        internal static void OnClose(ControllerManager Controller)
        {
            try
            {
                // The dock layout is serialized into a string so it can be kept in the UserLayout
                // setting that OnLoad reads.
                StringBuilder layoutSetting = new StringBuilder();
                using (TextWriter layoutWriter = new StringWriter(layoutSetting))
                {
                    Controller.MainForm.MainDockPanel.SaveAsXml(layoutWriter);
                    layoutWriter.Close();
                }

                Settings.Default.UserLayout = layoutSetting.ToString();
                // An IOException here skips saving the layout and does not stop the close.
                Settings.Default.Save();
            }
            catch (IOException)
            {
                // If cant save layout -> skip it
            }

            // These are written after the Save call above, so they reach storage only when
            // Settings.Default is saved again later.
            Settings.Default.FormHeight = Controller.MainForm.Height;
            Settings.Default.FormWidth = Controller.MainForm.Width;
            Settings.Default.FormState = Controller.MainForm.WindowState;
        }
    }
}
