namespace EvbeTra.Properties
{
    /// <summary>
    /// Strongly typed access to the texts and toolbar images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("EvbeTra.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string DeleteBasDev => ResourceManager.GetString("DeleteBasDev", Culture);

        internal static string DeleteBasDevCap => ResourceManager.GetString("DeleteBasDevCap", Culture);

        internal static string DeleteCC => ResourceManager.GetString("DeleteCC", Culture);

        internal static string DeleteCCCap => ResourceManager.GetString("DeleteCCCap", Culture);

        internal static string DeleteCmd => ResourceManager.GetString("DeleteCmd", Culture);

        internal static string DeleteCmdCap => ResourceManager.GetString("DeleteCmdCap", Culture);

        internal static string DeleteGenDev => ResourceManager.GetString("DeleteGenDev", Culture);

        internal static string DeleteGenDevCap => ResourceManager.GetString("DeleteGenDevCap", Culture);

        internal static string DeleteParam => ResourceManager.GetString("DeleteParam", Culture);

        internal static string DeleteParamCant1 => ResourceManager.GetString("DeleteParamCant1", Culture);

        internal static string DeleteParamCap => ResourceManager.GetString("DeleteParamCap", Culture);

        internal static string DeleteSpecDev => ResourceManager.GetString("DeleteSpecDev", Culture);

        internal static string DeleteSpecDevCap => ResourceManager.GetString("DeleteSpecDevCap", Culture);

        internal static string DeleteVariantGroup => ResourceManager.GetString("DeleteVariantGroup", Culture);

        internal static string DeleteVariantGroupCap => ResourceManager.GetString("DeleteVariantGroupCap", Culture);

        internal static string DlgAddCmd => ResourceManager.GetString("DlgAddCmd", Culture);

        internal static string DlgEditCmd => ResourceManager.GetString("DlgEditCmd", Culture);

        internal static string DlgAddBasDev => ResourceManager.GetString("DlgAddBasDev", Culture);

        internal static string DlgEditBasDev => ResourceManager.GetString("DlgEditBasDev", Culture);

        internal static string DlgAddGenDev => ResourceManager.GetString("DlgAddGenDev", Culture);

        internal static string DlgEditGenDev => ResourceManager.GetString("DlgEditGenDev", Culture);

        internal static string DlgAddSpecDev => ResourceManager.GetString("DlgAddSpecDev", Culture);

        internal static string DlgEditSpecDev => ResourceManager.GetString("DlgEditSpecDev", Culture);

        internal static string DlgAddCC => ResourceManager.GetString("DlgAddCC", Culture);

        internal static string DlgEditCC => ResourceManager.GetString("DlgEditCC", Culture);

        internal static string DlgAddParam => ResourceManager.GetString("DlgAddParam", Culture);

        internal static string DlgEditParam => ResourceManager.GetString("DlgEditParam", Culture);

        internal static string InvalidKeyUsed => ResourceManager.GetString("InvalidKeyUsed", Culture);

        internal static string EditorBasDev => ResourceManager.GetString("EditorBasDev", Culture);

        internal static string EditorGenDev => ResourceManager.GetString("EditorGenDev", Culture);

        internal static string EditorSpecDev => ResourceManager.GetString("EditorSpecDev", Culture);

        internal static string EditorClass => ResourceManager.GetString("EditorClass", Culture);

        internal static string EditorVersion => ResourceManager.GetString("EditorVersion", Culture);

        internal static string EditorCmd => ResourceManager.GetString("EditorCmd", Culture);

        internal static string EditorParam => ResourceManager.GetString("EditorParam", Culture);

        internal static string EditorTreeVariantGroup => ResourceManager.GetString("EditorTreeVariantGroup", Culture);

        internal static string FileChanged => ResourceManager.GetString("FileChanged", Culture);

        internal static string FileChangedCap => ResourceManager.GetString("FileChangedCap", Culture);

        internal static string FileOpenFilter => ResourceManager.GetString("FileOpenFilter", Culture);

        internal static string FileOpenTitle => ResourceManager.GetString("FileOpenTitle", Culture);

        internal static string FileSaveTitle => ResourceManager.GetString("FileSaveTitle", Culture);

        internal static string FindDialog_Close => ResourceManager.GetString("FindDialog_Close", Culture);

        internal static string FindDialog_FindNext => ResourceManager.GetString("FindDialog_FindNext", Culture);

        internal static string InvalidNameUsed => ResourceManager.GetString("InvalidNameUsed", Culture);

        internal static string MainForm_CHGenerationError_Title => ResourceManager.GetString("MainForm_CHGenerationError_Title", Culture);

        internal static string MainForm_CSGenerationError_Title => ResourceManager.GetString("MainForm_CSGenerationError_Title", Culture);

        internal static string MainForm_Created => ResourceManager.GetString("MainForm_Created", Culture);

        internal static string MainForm_Overwritten => ResourceManager.GetString("MainForm_Overwritten", Culture);

        internal static string MainForm_GenerateCHInfo => ResourceManager.GetString("MainForm_GenerateCHInfo", Culture);

        internal static string MainForm_GenerateCSInfo => ResourceManager.GetString("MainForm_GenerateCSInfo", Culture);

        internal static string MainForm_Line => ResourceManager.GetString("MainForm_Line", Culture);

        internal static string OpenErrorBasDev => ResourceManager.GetString("OpenErrorBasDev", Culture);

        internal static string OpenErrorBasDevExists => ResourceManager.GetString("OpenErrorBasDevExists", Culture);

        internal static string OpenErrorBitError => ResourceManager.GetString("OpenErrorBitError", Culture);

        internal static string OpenErrorCC => ResourceManager.GetString("OpenErrorCC", Culture);

        internal static string OpenErrorCCExists => ResourceManager.GetString("OpenErrorCCExists", Culture);

        internal static string OpenErrorCmd => ResourceManager.GetString("OpenErrorCmd", Culture);

        internal static string OpenErrorCmdExists => ResourceManager.GetString("OpenErrorCmdExists", Culture);

        internal static string OpenErrorCmdWrongXML => ResourceManager.GetString("OpenErrorCmdWrongXML", Culture);

        internal static string OpenErrorGenDev => ResourceManager.GetString("OpenErrorGenDev", Culture);

        internal static string OpenErrorGenDevExists => ResourceManager.GetString("OpenErrorGenDevExists", Culture);

        internal static string OpenErrorParam => ResourceManager.GetString("OpenErrorParam", Culture);

        internal static string OpenErrorParamWrongXML => ResourceManager.GetString("OpenErrorParamWrongXML", Culture);

        internal static string OpenErrorSpecDev => ResourceManager.GetString("OpenErrorSpecDev", Culture);

        internal static string OpenErrorSpecDevExists => ResourceManager.GetString("OpenErrorSpecDevExists", Culture);

        internal static string OpenErrorSpecDevWrongXML => ResourceManager.GetString("OpenErrorSpecDevWrongXML", Culture);

        internal static string OpenErrorWrongField => ResourceManager.GetString("OpenErrorWrongField", Culture);

        internal static string OpenWarningRenumber => ResourceManager.GetString("OpenWarningRenumber", Culture);

        internal static string OptionsDialog_ErrorBoxCaption => ResourceManager.GetString("OptionsDialog_ErrorBoxCaption", Culture);

        internal static string OptionsDialog_InvalidDefaultCHeaderFile => ResourceManager.GetString("OptionsDialog_InvalidDefaultCHeaderFile", Culture);

        internal static string OptionsDialog_InvalidDefaultCSharpFile => ResourceManager.GetString("OptionsDialog_InvalidDefaultCSharpFile", Culture);

        internal static string OptionsDialog_SelectCHeaderTempalte_Filter => ResourceManager.GetString("OptionsDialog_SelectCHeaderTempalte_Filter", Culture);

        internal static string OptionsDialog_SelectCHeaderTemplate_Title => ResourceManager.GetString("OptionsDialog_SelectCHeaderTemplate_Title", Culture);

        internal static string OptionsDialog_SelectXmlSchema_Filter => ResourceManager.GetString("OptionsDialog_SelectXmlSchema_Filter", Culture);

        internal static string OptionsDialog_SelectXmlSchema_Title => ResourceManager.GetString("OptionsDialog_SelectXmlSchema_Title", Culture);

        internal static string ReadOnlyCap => ResourceManager.GetString("ReadOnlyCap", Culture);

        internal static string ReadOnlyOff => ResourceManager.GetString("ReadOnlyOff", Culture);

        internal static string ReadOnlyOn => ResourceManager.GetString("ReadOnlyOn", Culture);

        internal static string TreeNodeBasicDevice => ResourceManager.GetString("TreeNodeBasicDevice", Culture);

        internal static string TreeNodeClass => ResourceManager.GetString("TreeNodeClass", Culture);

        internal static string TreeNodeDevice => ResourceManager.GetString("TreeNodeDevice", Culture);

        internal static string TreeTextClass => ResourceManager.GetString("TreeTextClass", Culture);

        internal static string WindowCaption => ResourceManager.GetString("WindowCaption", Culture);

        internal static string SystemLog_Action_FileSave => ResourceManager.GetString("SystemLog_Action_FileSave", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Add => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Add", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Collapse => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Collapse", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Edit => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Edit", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Expand => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Expand", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Find => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Find", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_New => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_New", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Open => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Open", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Remove => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Remove", Culture);

        internal static global::System.Drawing.Bitmap Toolbar_Save => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Toolbar_Save", Culture);
    }
}
