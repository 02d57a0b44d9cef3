/*
 * A WinForms editor window keeps three sorted lists of basic devices, generic devices and command
 * classes, shows them as a tree with three roots, and lets the user add, edit, remove, reorder,
 * version and flag entries as read-only through dialogs. An edit updates the owning list or
 * parameter group first and then rebuilds or reinserts the affected tree nodes. After that,
 * SetTreeImages refreshes the changed icons and EnableMenuItems decides which commands fit the
 * selection. The document counts as unsaved when any of three form flags is set or any item
 * reports HasChanged, and CanClose checks this before New, Open and closing. Save writes the lists
 * as XML, the generate commands pass the same data to code generators, and most actions write a
 * line to the log pane through SystemLogSingleton callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using Pridevex.ZWave.XMLCodeGeneratorLibrary;
using System.Text;

namespace EvbeTra
{
    public partial class Form1 : Form
    {
        #region global variables

        /// <summary>
        /// True while the document has no file name yet. Save then goes through Save As, and
        /// CanClose shows --- in place of a file name.
        /// </summary>
        private bool newXml;
        /// <summary>
        /// Full path of the current document. It is empty after New and after a failed open.
        /// </summary>
        public string xmlFileName;
        /// <summary>
        /// Each list is keyed by the item's GetTreeText. The sorted key order is the order of the
        /// nodes under the matching root, and IndexOfKey gives the child index passed to AddToTree
        /// when an item is inserted.
        /// </summary>
        public SortedList<string, BasicDevice> basicDeviceList = new SortedList<string, BasicDevice>();
        public SortedList<string, GenericDevice> genericDeviceList = new SortedList<string, GenericDevice>();
        public SortedList<string, CommandClass> commandClassList = new SortedList<string, CommandClass>();
        /// <summary>
        /// These flags record changes that no remaining item can report through HasChanged, such as
        /// removing a top-level entry or truncating parameters. Only the constructor, New, Open and
        /// a successful Save clear them.
        /// </summary>
        private bool basicDeviceChanged;
        private bool genericDeviceChanged;
        private bool commandClassChanged;

        /// <summary>
        /// The modeless find window opened from the toolbar. It is replaced each time Find is
        /// pressed.
        /// </summary>
        private FindDialog findDlg;
        /// <summary>
        /// Directory of the executable. It locates the options file and the help file.
        /// </summary>
        private string appPath;
        /// <summary>
        /// Created in the constructor, loaded in Form1_Load and saved when the form closes. It also
        /// supplies the start folders for the file dialogs and the output paths for the generators.
        /// </summary>
        public Options options;

        #endregion
        #region init form

        /// <summary>
        /// Builds the layout, shows an empty unnamed document with its three root nodes, routes log
        /// output to the lower text pane and creates the options object, which is not loaded yet.
        /// </summary>
        public Form1(string ExecutablePath)
        {
            InitializeComponent();

            // WindowCaption takes a file name and a separator. Both empty mean an unnamed
            // document, which New and a failed Open also use.
            this.Text = string.Format(Properties.Resources.WindowCaption, "", "");
            // Tab stops, in pixels, for the read-only pane that shows the selected item's editor
            // text.
            richTextBox1.SelectionTabs = new int[] { 100, 200, 300, 400 };
            // Node icons are indexes into imageList1. There, each item kind has a plain, changed,
            // read-only and read-only-changed image, and each root has a plain and a changed one.
            tree.ImageList = imageList1;
            newXml = true;
            basicDeviceChanged = genericDeviceChanged = commandClassChanged = false;
            
            // The tree is still empty here. FillTree needs that, because it addresses the roots it
            // adds as Nodes[0], [1] and [2].
            FillTree();

            // The callbacks are registered before the first DoAddLogLine, so that line already
            // reaches richTextBoxInfo.
            SystemLogSingleton.Instance.Setup(LogAddLineCallBack, ClearLocCallBack);
            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.FileNew, "---");

            // appPath is the executable's directory without a trailing separator. The options file
            // is the executable's name in lower case with .ini, so C:\Tools\Editor.EXE gives
            // C:\Tools and editor.ini.
            appPath = Path.GetDirectoryName(ExecutablePath);
            string s = Path.GetFileNameWithoutExtension(ExecutablePath).ToLower() + ".ini";
            // Only constructed here; the stored settings are read later in Form1_Load.
            options = new Options(appPath, s);

            // No find window exists until the toolbar Find button is used.
            findDlg = null;
        }

	    /// <summary>
	    /// Adds the three root nodes in a fixed order: basic devices, generic devices, command
	    /// classes. Each list's items go below their root. Callers must clear tree.Nodes first.
	    /// Roots carry a null Tag, and the other handlers use that to tell a root from an item.
	    /// </summary>
	    private void FillTree()
        {
            TreeNode node;
            // Mono keeps a cleared node as the selection; nothing is selected in a new tree.
            tree.SelectedNode = null;
            // A root shows its changed icon if its form flag is set or any of its items reports
            // HasChanged. For example, with the flag false and one of three devices changed, the
            // index is ImgRootBas + ImgChanged.
            bool changed = basicDeviceChanged;
            node = tree.Nodes.Add(Properties.Resources.TreeNodeBasicDevice);
            node.Tag = null;
            foreach (KeyValuePair<string, BasicDevice> kvp in basicDeviceList)
            {
                // Every item is added with -1 as the position argument, in the list's key order,
                // so the node order matches the sorted list.
                kvp.Value.AddToTree(tree.Nodes[0], -1);
                if (kvp.Value.HasChanged())
                    changed = true;
            }
            node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootBas + (changed ? ZWDefines.ImgChanged : 0);
            changed = genericDeviceChanged;
            node = tree.Nodes.Add(Properties.Resources.TreeNodeDevice);
            node.Tag = null;
            foreach (KeyValuePair<string, GenericDevice> kvp in genericDeviceList)
            {
                kvp.Value.AddToTree(tree.Nodes[1], -1);
                if (kvp.Value.HasChanged())
                    changed = true;
            }
            node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootGen + (changed ? ZWDefines.ImgChanged : 0);
            changed = commandClassChanged;
            node = tree.Nodes.Add(Properties.Resources.TreeNodeClass);
            node.Tag = null;
            foreach (KeyValuePair<string, CommandClass> kvp in commandClassList)
            {
                kvp.Value.AddToTree(tree.Nodes[2], -1);
                if (kvp.Value.HasChanged())
                    changed = true;
            }
            node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootCmd + (changed ? ZWDefines.ImgChanged : 0);
            // The selection was cleared above, so every item command ends up disabled. Only the
            // truncate entry depends on the data instead of the selection.
            EnableMenuItems();
        }

        /// <summary>
        /// Refreshes icons in place without rebuilding the tree. Roots get their icon from
        /// ClassesChanged and tagged nodes from each object's GetImageIndex. It walks one level
        /// under the basic-device root, two under the generic-device root and three under the
        /// command-class root; nodes below those depths keep the icon they were given when added.
        /// </summary>
        private void SetTreeImages()
        {
            TreeNode node;
            bool changedBasicDevices;
            bool changedGenericDevices;
            bool changedCommandClass;
            ClassesChanged(out changedBasicDevices, out changedGenericDevices, out changedCommandClass);

            node = tree.Nodes[0];
            if (node != null)
            {
                node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootBas + (changedBasicDevices ? ZWDefines.ImgChanged : 0);
                foreach (TreeNode n in node.Nodes)
                {
                    // Untagged nodes are skipped, because only a ZWClass supplies an image index.
                    if (n.Tag != null)
                    {
                        n.SelectedImageIndex = n.ImageIndex = ((ZWClass)n.Tag).GetImageIndex();
                    }
                }
            }
            node = tree.Nodes[1];
            if (node != null)
            {
                node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootGen + (changedGenericDevices ? ZWDefines.ImgChanged : 0);
                foreach (TreeNode n in node.Nodes)
                {
                    if (n.Tag != null)
                    {
                        n.SelectedImageIndex = n.ImageIndex = ((ZWClass)n.Tag).GetImageIndex();
                    }
                    foreach (TreeNode n1 in n.Nodes)
                    {
                        if (n1.Tag != null)
                        {
                            n1.SelectedImageIndex = n1.ImageIndex = ((ZWClass)n1.Tag).GetImageIndex();
                        }
                    }
                }
            }
            node = tree.Nodes[2];
            if (node != null)
            {
                node.SelectedImageIndex = node.ImageIndex = ZWDefines.ImgRootCmd + (changedCommandClass ? ZWDefines.ImgChanged : 0);
                foreach (TreeNode n in node.Nodes)
                {
                    if (n.Tag != null)
                    {
                        n.SelectedImageIndex = n.ImageIndex = ((ZWClass)n.Tag).GetImageIndex();
                    }
                    foreach (TreeNode n1 in n.Nodes)
                    {
                        if (n1.Tag != null)
                        {
                            n1.SelectedImageIndex = n1.ImageIndex = ((ZWClass)n1.Tag).GetImageIndex();
                        }
                        foreach (TreeNode n2 in n1.Nodes)
                        {
                            if (n2.Tag != null)
                            {
                                n2.SelectedImageIndex = n2.ImageIndex = ((ZWClass)n2.Tag).GetImageIndex();
                            }
                        }
                    }
                }
            }
        }

	    /// <summary>
	    /// Each out flag starts from its form flag. Only if that is false does it become true when
	    /// any item of that list reports HasChanged. The result is true if any of the three ends up
	    /// set; for example, no flags and one changed command class give chgcmd true and a true
	    /// result.
	    /// </summary>
	    private bool ClassesChanged(out bool chgbas, out bool chggen, out bool chgcmd)
        {
            chgbas = basicDeviceChanged;
            chggen = genericDeviceChanged;
            chgcmd = commandClassChanged;
            if (!chgbas)
            {
                foreach (KeyValuePair<string, BasicDevice> kvp in basicDeviceList)
                {
                    if (kvp.Value.HasChanged())
                        chgbas = true;
                }
            }
            if (!chggen)
            {
                foreach (KeyValuePair<string, GenericDevice> kvp in genericDeviceList)
                {
                    if (kvp.Value.HasChanged())
                        chggen = true;
                }
            }
            if (!chgcmd)
            {
                foreach (KeyValuePair<string, CommandClass> kvp in commandClassList)
                {
                    if (kvp.Value.HasChanged())
                        chgcmd = true;
                }
            }
            return ((chgbas || chggen) || chgcmd);
        }

	    /// <summary>
	    /// Tells whether the current document may be discarded. With no changes it returns true at
	    /// once. Otherwise Yes saves and then allows closing only if nothing still counts as
	    /// changed, No discards the changes, and Cancel keeps the document.
	    /// </summary>
	    private bool CanClose()
        {
            bool chgbas, chggen, chgcmd;
            if (ClassesChanged(out chgbas, out chggen, out chgcmd))
            {
                // An unnamed document appears as --- in the prompt text.
                string s = (newXml ? "---" : Path.GetFileName(xmlFileName));
                DialogResult dr = MessageBox.Show(string.Format(Properties.Resources.FileChanged, s),
                    Properties.Resources.FileChangedCap, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                    return true;
                if (dr == DialogResult.Yes)
                {
                    saveToolStripMenuItem_Click(null, null);
                    // Checked again instead of assumed, because the save handler returns normally
                    // both when Save As is cancelled and when an IOException was caught. In either
                    // case the document stays open.
                    return !ClassesChanged(out chgbas, out chggen, out chgcmd);
                }
                return false;
            }
            return true;
        }

        #endregion
        #region form events

        /// <summary>
        /// The commands are refreshed first, then the selected item's editor text is shown. Root
        /// nodes have no Tag and blank the pane.
        /// </summary>
        private void tree_AfterSelect_1(object sender, TreeViewEventArgs e)
        {
            EnableMenuItems();
            TreeNode node = tree.SelectedNode;
            if (node.Tag != null)
            {
                richTextBox1.Text = ((ZWClass)node.Tag).GetEditorText();
            }
            else
            {
                richTextBox1.Text = "";
            }
        }

        /// <summary>
        /// Works out which commands fit the selected node from its kind and read-only state, and
        /// sets each toolbar button together with its menu item. Roots allow only Add, and
        /// everything is off when nothing is selected.
        /// </summary>
        private void EnableMenuItems()
        {
            TreeNode node = tree.SelectedNode;
            bool addItem, addVersion, editItem, removeItem;
            addItem = addVersion = editItem = removeItem = false;
            bool readOnlyItem, roChecked;
            readOnlyItem = roChecked = false;
            bool canMoveDownParam = false;
            bool canMoveUpParam = false;
            // The truncate flag is computed below for every selection, because that command works
            // on the whole document rather than on the selected node.
            bool tcmd = false;
            if (node != null)
            {
                if (node.Tag == null)
                {
                    addItem = true;
                }
                else
                {
                    bool ro;

                    // The read-only toggle stays available on read-only basic devices, generic
                    // devices and command classes, so the flag can be switched off again.
                    ro = ((ZWClass)node.Tag).IsReadOnly();
                    switch(((ZWClass)node.Tag).TypeOfClass)
                    {
                        // The add handler has no case for a basic device, so Add stays off here.
                        case ZWClass.ClassType.BasicDevice:
                            editItem = removeItem = !ro;
                            readOnlyItem = true;
                            roChecked = ro;
                            break;
                        case ZWClass.ClassType.GenericDevice:
                            addItem = editItem = removeItem = !ro;
                            readOnlyItem = true;
                            roChecked = ro;
                            break;
                        // A specific device also has no add case and gets no read-only toggle of
                        // its own.
                        case ZWClass.ClassType.SpecificDevice:
                            editItem = removeItem = !ro;
                            break;
                        case ZWClass.ClassType.CommandClass:
                            addItem = editItem = removeItem = !ro;
                            // A new version can be made even of a read-only class, because
                            // versioning only copies the class.
                            addVersion = true;
                            readOnlyItem = true;
                            roChecked = ro;
                            break;
                        case ZWClass.ClassType.Command:
                            addItem = editItem = removeItem = !ro;
                            break;
                        case ZWClass.ClassType.Param:
                            addItem = editItem = removeItem = !ro;
                            // Array-type parameters stay addable and removable but cannot be
                            // edited. Whether they can move is still computed, as long as the item
                            // is writable.
                            if (editItem)
                            {
                                Param p = (Param)node.Tag;
                                if (p.TypeOfParam == Param.ParamType.MULTI_ARRAY || p.TypeOfParam == Param.ParamType.ENUM_ARRAY)
                                {
                                    editItem = false;
                                }
                                // The parent is the ParameterGroup (a command or a variant group)
                                // that decides whether the item already sits at one end of its
                                // list.
                                canMoveDownParam = ((ParameterGroup)p.Parent).CanMoveDownParameter(p);
                                canMoveUpParam = ((ParameterGroup)p.Parent).CanMoveUpParameter(p);
                            }
                            break;
                        case ZWClass.ClassType.VariantGroup:
                            addItem = editItem = removeItem = !ro;
                            if (editItem)
                            {
                                canMoveDownParam = ((ParameterGroup)((ZWClass)node.Tag).Parent).CanMoveDownParameter((ZWClass)node.Tag);
                                canMoveUpParam = ((ParameterGroup)((ZWClass)node.Tag).Parent).CanMoveUpParameter((ZWClass)node.Tag);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            // Computed for every selection, so the entry follows the data rather than the selected
            // node.
            tcmd = HasParamsInSystemCommandsClass();
            this.toolStripButtonPDown.Enabled = this.toolStripMenuItemPDown.Enabled = canMoveDownParam;
            this.toolStripButtonPUp.Enabled = this.toolStripMenuItemPUp.Enabled = canMoveUpParam;
            this.toolStripButtonEdit.Enabled = editItemToolStripMenuItem.Enabled = editItem;
            this.toolStripButtonAdd.Enabled = addToolStripMenuItem.Enabled = addItem;
            this.toolStripButtonRemove.Enabled = removeToolStripMenuItem.Enabled = removeItem;
            versionToolStripMenuItem.Enabled = addVersion;
            readOnlyToolStripMenuItem.Enabled = readOnlyItem;
            readOnlyToolStripMenuItem.Checked = roChecked;
            truncateSystemCommandsToolStripMenuItem.Enabled = tcmd;
        }

        /// <summary>
        /// Returns true at the first command with parameters in any command class whose Key is
        /// below 32, and false when there is none, including for an empty list.
        /// </summary>
        private bool HasParamsInSystemCommandsClass()
        {
            foreach (KeyValuePair<string, CommandClass> kvpcc in commandClassList)
            {
                CommandClass cc = kvpcc.Value;
                if (cc.Key < 32)
                {
                    foreach (KeyValuePair<string, Command> kvpcmd in cc.CommandList)
                    {
                        if (kvpcmd.Value.ParamList.Count > 0)
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion
        #region menu events

        /// <summary>
        /// Runs only if CanClose agrees. It resets the name and caption, empties the three lists
        /// and the tree, clears the flags, rebuilds the three empty roots and restarts the log with
        /// a new-file line.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CanClose())
            {
                return;
            }
            newXml = true;
            this.Text = string.Format(Properties.Resources.WindowCaption, "", "");
            xmlFileName = "";
            commandClassList.Clear();
            basicDeviceList.Clear();
            genericDeviceList.Clear();
            // Cleared before FillTree, because that method adds the roots and indexes them from 0.
            tree.Nodes.Clear();
            basicDeviceChanged = genericDeviceChanged = commandClassChanged = false;
            FillTree();
            SystemLogSingleton.Instance.DoClearLog();
            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.FileNew, "---");
        }

        /// <summary>
        /// Runs only if CanClose agrees. XmlFileDocument.ReadXml reads the chosen file into the
        /// three lists, and its validation messages go to ValidationCallBack. The caption and name
        /// are set before reading and reset to an unnamed document if the read fails. The tree is
        /// rebuilt either way from whatever the lists then hold.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool result = true;
            if (!CanClose())
            {
                return;
            }
            // The dialog starts in the last folder stored in the options and accepts only existing
            // files.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = options.FileInitialDirectory;
            openFileDialog1.Filter = Properties.Resources.FileOpenFilter;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Title = Properties.Resources.FileOpenTitle;

            // Passing this makes the form the dialog's owner.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                newXml = false;
                xmlFileName = openFileDialog1.FileName;
                SystemLogSingleton.Instance.DoClearLog();
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.FileOpen, xmlFileName);
                // The caption shows the file name without its folder, plus a separator.
                this.Text = string.Format(Properties.Resources.WindowCaption, Path.GetFileName(xmlFileName), " - ");
                tree.Nodes.Clear();
                // Changes of the document that was closed are gone with it.
                basicDeviceChanged = genericDeviceChanged = commandClassChanged = false;
                string message = "";
                // result goes in as true. The lists are passed by ref, so the reader may fill or
                // replace them.
                result = XmlFileDocument.ReadXml(result, options.XMLSchemaFile, xmlFileName, ValidationCallBack,
                    ref basicDeviceList, ref genericDeviceList, ref commandClassList, ref message);
                if (!result)
                {
                    // On a failed read an error line is logged and the document becomes unnamed,
                    // so a later Save asks for a name.
                    SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, xmlFileName);
                    newXml = true;
                    xmlFileName = "";
                    this.Text = string.Format(Properties.Resources.WindowCaption, "", "");
                }
                FillTree();
                // The directory of the file, so C:\data\zw.xml gives C:\data.
                options.FileInitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Writes the whole document to xmlFileName. An unnamed document goes to Save As, which
        /// picks a name and calls back here with newXml now false, so the recursion is one level
        /// deep.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (newXml)
            {
                saveAsToolStripMenuItem_Click(null, null);
                return;
            }
            System.Xml.XmlWriter xmlWriter = null;
            try
            {
                // Produces two-space indented UTF-8 with a zw_classes root. It holds the basic
                // devices, then the generic devices, then the command classes, each in key order.
                XmlWriterSettings setting = new XmlWriterSettings();
                setting.Indent = true;
                setting.IndentChars = "  ";
                setting.Encoding = Encoding.UTF8;
                xmlWriter = XmlWriter.Create(xmlFileName, setting);
                xmlWriter.WriteStartElement("zw_classes");
                foreach (KeyValuePair<string, BasicDevice> kvp in basicDeviceList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                foreach (KeyValuePair<string, GenericDevice> kvp in genericDeviceList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                foreach (KeyValuePair<string, CommandClass> kvp in commandClassList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                // Flushed and closed before the flags are cleared, so an IOException leaves the
                // document counted as changed.
                xmlWriter.Flush();
                xmlWriter.Close();
                basicDeviceChanged = genericDeviceChanged = commandClassChanged = false;
                // Only icons are refreshed, because a save does not change the tree's structure.
                SetTreeImages();
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.FileSave, xmlFileName);
            }
            catch (System.IO.IOException ex)
            {
                // Only IOException is caught here. The message goes both to a dialog and to the
                // log.
                MessageBox.Show(ex.Message, Properties.Resources.SystemLog_Action_FileSave, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileSave, ex.Message);
                // The writer is null if XmlWriter.Create itself threw. A second IOException on
                // close is swallowed, so only the first error is shown and logged.
                if (xmlWriter != null)
                {
                    try { xmlWriter.Close(); }
                    catch (System.IO.IOException) { }
                }
                return;
            }
        }

        /// <summary>
        /// Asks for a file name, starting from the current name and the last used folder. Cancel
        /// leaves the name, caption and changes untouched. On OK the new name is adopted before
        /// saving, so it stays even if the save then fails.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = Properties.Resources.FileOpenFilter;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.Title = Properties.Resources.FileSaveTitle;
            saveFileDialog1.FileName = xmlFileName;
            saveFileDialog1.DefaultExt = "xml";
            saveFileDialog1.InitialDirectory = options.FileInitialDirectory;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                newXml = false;
                xmlFileName = saveFileDialog1.FileName;
                this.Text = string.Format(Properties.Resources.WindowCaption, Path.GetFileName(xmlFileName), " - ");
                saveToolStripMenuItem_Click(null, null);
                // The folder is remembered for the next open or save dialog.
                options.FileInitialDirectory = Path.GetDirectoryName(saveFileDialog1.FileName);
            }
        }

        private void exitToolStripMenu_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates a new child of the kind that fits the selected node, shows the matching dialog
        /// and, on OK, inserts the result into its owner and the tree. By index, roots give a basic
        /// device, generic device or command class. A generic device gets a specific device and a
        /// command class gets a command. A command, parameter or variant group gets a parameter or
        /// variant group.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            TreeNode newNode;
            ZWClass newClass = null;
            Command newCmd = null;
            Param newParam = null;
            VariantGroup newVariationGroup = null;
            if (node != null)
            {
                if (node.Tag != null)
                {
                    ZWClass.ClassType t = ((ZWClass)node.Tag).TypeOfClass;
                    switch (t)
                    {
                        case ZWClass.ClassType.GenericDevice:
                            // The new specific device gets the selected generic device as its
                            // parent; on OK it is added to that device's own list.
                            newClass = new SpecificDevice((ZWClass)node.Tag);
                            break;
                        case ZWClass.ClassType.CommandClass:
                            newClass = new Command((ZWClass)node.Tag);
                            break;
                        case ZWClass.ClassType.Command:
                            newCmd = (Command)node.Tag;

                            // If the command has no mask, or its first entry is already a masked
                            // parameter, the user chooses between a variant group and a plain
                            // parameter at Key 0. Otherwise the command's first parameter is
                            // created as a Properties1 byte structure that uses the bits the
                            // command mask leaves free.
                            if (newCmd.CmdMask == 0 ||
                                (newCmd.ParamList.Count > 0 && newCmd.ParamList[0] is Param && ((Param)newCmd.ParamList[0]).cmdMask > 0))
                            {
                                if (MessageBox.Show("create variant group?", "create parameter", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    newVariationGroup = new VariantGroup((ZWClass)node.Tag);
                                    newVariationGroup.Key = 0;
                                    newClass = newVariationGroup;
                                    break;
                                }
                                else
                                {
                                    newParam = new Param((ZWClass)node.Tag);
                                    newParam.Key = 0;
                                    newClass = newParam;
                                    break;
                                }
                            }
                            newParam = new Param((ZWClass)node.Tag);
                            newParam.name = "Properties1";
                            // XOR with 255 flips every bit, so a CmdMask of 0xF0 gives a parameter
                            // mask of 0x0F.
                            newParam.cmdMask = (byte)(255 ^ newCmd.CmdMask);
                            newParam.SetAsSTRUCT_BYTE(new List<Param.DefineField>());
                            newParam.Key = 0;
                            newClass = newParam;
                            break;
                        case ZWClass.ClassType.Param:
                            // A parameter added on a parameter joins the same group right after
                            // it. For example, a selected Key of 2 gives the new one Key 3.
                            newParam = new Param(((ZWClass)node.Tag).Parent);
                            newParam.Key = ((ZWClass)node.Tag).Key + 1;
                            newClass = newParam;
                            break;
                        case ZWClass.ClassType.VariantGroup:
                            newParam = new Param((ZWClass)node.Tag);
                            newParam.Key = 0;
                            newClass = newParam;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // A root's Index follows the order FillTree adds them: 0 basic devices, 1
                    // generic devices, 2 command classes.
                    switch (node.Index)
                    {
                        case 0:
                            newClass = new BasicDevice();
                            break;
                        case 1:
                            newClass = new GenericDevice();
                            break;
                        case 2:
                            newClass = new CommandClass();
                            break;
                        default:
                            break;
                    }
                }
            }
            if (newClass != null)
            {
                if (newClass.TypeOfClass == ZWClass.ClassType.Param)
                {
                    // The last argument is true for a masked parameter, such as the Properties1
                    // created above. newParam serves both as the dialog's source and as its ref
                    // result.
                    ParamDialog dlg = new ParamDialog(newParam, ref newParam, false, (newParam.cmdMask > 0));

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ParameterGroup destinationParamGroup;
                        TreeNode newParamAddedNode;
                        // A parameter added on a command or variant group goes into that group.
                        // One added on a parameter goes into the selected parameter's parent, and
                        // the parent node is the one rebuilt.
                        if (((ZWClass)node.Tag).TypeOfClass == ZWClass.ClassType.Command)
                        {
                            destinationParamGroup = (ParameterGroup)node.Tag;
                            newParamAddedNode = node;
                        }
                        else if (((ZWClass)node.Tag).TypeOfClass == ZWClass.ClassType.VariantGroup)
                        {
                            destinationParamGroup = (ParameterGroup)node.Tag;
                            newParamAddedNode = node;
                        }
                        else
                        {
                            destinationParamGroup = (ParameterGroup)((ZWClass)node.Tag).Parent;
                            newParamAddedNode = node.Parent;
                        }
                        destinationParamGroup.AddParam(newParam);
                        // The group's whole child list is cleared and rebuilt. AddParamsToTree is
                        // asked for a node to focus at the new Key; if it returns null, the group
                        // node itself is selected.
                        newParamAddedNode.Nodes.Clear();
                        TreeNode newF = destinationParamGroup.AddParamsToTree(newParamAddedNode, newParam.Key);
                        if (newF != null)
                        {
                            newParamAddedNode = newF;
                        }
                        newParamAddedNode.EnsureVisible();
                        newParamAddedNode.Parent.TreeView.SelectedNode = newParamAddedNode;
                        SetTreeImages();
                        string s = string.Format("{0} : {1} : {2}", 
                            newParam.Parent.Parent.Name, newParam.Parent.Name, newParam.Name);
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddParm, s);
                    }
                }
                else if (newClass.TypeOfClass == ZWClass.ClassType.Command)
                {
                    newCmd = (Command)newClass;
                    // The dialog gets the new command by ref, together with the full command-class
                    // list.
                    CommandDialog dlg = new CommandDialog(ref newCmd, this.commandClassList);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ((CommandClass)newClass.Parent).CommandList.Add(newCmd.GetTreeText(), newCmd);
                        // The command was just added to its class's CommandList under its tree
                        // text. IndexOfKey of that text gives its sorted position and so the child
                        // index of the new node. SortedList.Add throws ArgumentException if that
                        // text is already a key.
                        newNode = newCmd.AddToTree(node, ((CommandClass)newCmd.Parent).CommandList.IndexOfKey(newCmd.GetTreeText()));
                        newNode.EnsureVisible();
                        node.TreeView.SelectedNode = newNode;
                        SetTreeImages();
                        string s = string.Format("{0} : {1}", newCmd.Parent.Name, newCmd.Name);
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddCmd, s);
                    }
                }
                else if (newClass.TypeOfClass == ZWClass.ClassType.VariantGroup)
                {
                    // A variant group is added without a dialog. Its Key was set to 0 above and it
                    // joins the selected command's list directly.
                    Command cmdnode = (Command)node.Tag;
                    TreeNode newParamAddedNode = node;
                    cmdnode.AddParam(newVariationGroup);
                    newParamAddedNode.Nodes.Clear();
                    TreeNode newF = cmdnode.AddParamsToTree(newParamAddedNode, newVariationGroup.Key);
                    if (newF != null)
                    {
                        newParamAddedNode = newF;
                    }
                    newParamAddedNode.EnsureVisible();
                    newParamAddedNode.Parent.TreeView.SelectedNode = newParamAddedNode;
                    SetTreeImages();
                    string s = string.Format("{0} : {1} : {2}",
                        newVariationGroup.Parent.Parent.Name, newVariationGroup.Parent.Name, newVariationGroup.Name);
                    SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddVG, s);

                }
                else
                {
                    // newClass is passed by ref, so what is stored after OK is whatever object the
                    // dialog leaves in the variable.
                    ClassDialog dlg = new ClassDialog(ref newClass, basicDeviceList, genericDeviceList, commandClassList);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        switch (newClass.TypeOfClass)
                        {
                            case ZWClass.ClassType.BasicDevice:
                                // Both the key and the position come from GetTreeText after the
                                // dialog, so the name entered there decides where the node is
                                // inserted.
                                basicDeviceList.Add(newClass.GetTreeText(), (BasicDevice)newClass);
                                newNode = ((BasicDevice)newClass).AddToTree(node, basicDeviceList.IndexOfKey(newClass.GetTreeText()));
                                newNode.EnsureVisible();
                                node.TreeView.SelectedNode = newNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddBas, newClass.Name);
                                break;
                            case ZWClass.ClassType.GenericDevice:
                                genericDeviceList.Add(newClass.GetTreeText(), (GenericDevice)newClass);
                                newNode = ((GenericDevice)newClass).AddToTree(node, genericDeviceList.IndexOfKey(newClass.GetTreeText()));
                                newNode.EnsureVisible();
                                node.TreeView.SelectedNode = newNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddGen, newClass.Name);
                                break;
                            case ZWClass.ClassType.SpecificDevice:
                                ((GenericDevice)newClass.Parent).SpecificDeviceList.Add(newClass.GetTreeText(), (SpecificDevice)newClass);
                                // The specific device is indexed among its own generic device's
                                // entries rather than in a form list, so its position counts only
                                // that device's children.
                                newNode = ((SpecificDevice)newClass).AddToTree(node, ((GenericDevice)((SpecificDevice)newClass).Parent).SpecificDeviceList.IndexOfKey(newClass.GetTreeText()));
                                newNode.EnsureVisible();
                                node.TreeView.SelectedNode = newNode;
                                string s = string.Format("{0} : {1}", newClass.Parent.Name, newClass.Name);
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddSpec, s);
                                break;
                            case ZWClass.ClassType.CommandClass:
                                commandClassList.Add(newClass.GetTreeText(), (CommandClass)newClass);
                                newNode = ((CommandClass)newClass).AddToTree(node, commandClassList.IndexOfKey(newClass.GetTreeText()));
                                newNode.EnsureVisible();
                                node.TreeView.SelectedNode = newNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddCC, newClass.Name);
                                break;
                        }
                        // An add sets no form flag. The new item shows as changed only through its
                        // own HasChanged.
                        SetTreeImages();
                    }
                }
            }
            // Adding a parameter to a command class with a low Key can make truncation possible,
            // so this entry is refreshed.
            truncateSystemCommandsToolStripMenuItem.Enabled = HasParamsInSystemCommandsClass();
        }

        /// <summary>
        /// Edits a copy of the selected object and, on OK, swaps the copy in for the original in
        /// its owner's list and in the tree, so Cancel leaves the original as it was. InEdit is set
        /// on the original while its dialog is open.
        /// </summary>
        private void editItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            TreeNode newNode;
            TreeNode fNode = null;
            ZWClass oldnode = null;
            Param oldparam = null;
            Command oldcmd = null;
            VariantGroup oldgroup = null;
            string strname = "";
            if (node != null && node.Tag != null)
            {
                ZWClass.ClassType t = ((ZWClass)node.Tag).TypeOfClass;
                switch (t)
                {
                    case ZWClass.ClassType.BasicDevice:
                        // Copy constructors give the dialog an object it may change freely. The
                        // original stays in the list until OK.
                        oldnode = new BasicDevice((BasicDevice)node.Tag);
                        break;
                    case ZWClass.ClassType.GenericDevice:
                        oldnode = new GenericDevice((GenericDevice)node.Tag);
                        break;
                    case ZWClass.ClassType.SpecificDevice:
                        // Specific devices and commands are copied together with their current
                        // parent, so the copy is re-keyed in the same owner.
                        oldnode = new SpecificDevice(((SpecificDevice)node.Tag).Parent, (SpecificDevice)node.Tag);
                        break;
                    case ZWClass.ClassType.CommandClass:
                        oldnode = new CommandClass((CommandClass)node.Tag, ((CommandClass)node.Tag).Version);
                        break;
                    case ZWClass.ClassType.Command:
                        oldnode = new Command(((Command)node.Tag).Parent, (Command)node.Tag);
                        break;
                    case ZWClass.ClassType.Param:
                        // For parameters the original remains the dialog's source, and a fresh
                        // Param under the same parent receives the result.
                        oldnode = (ZWClass)node.Tag;
                        oldparam = new Param(((ZWClass)node.Tag).Parent);
                        // The first parameter of a masked command gets the complement of the
                        // command mask, as when it was added. For example, a CmdMask of 0xE0 gives
                        // 0x1F.
                        if (oldnode.Parent is Command && oldnode.key == 0 && ((Command)oldnode.Parent).CmdMask > 0)
                        {
                            oldparam.cmdMask = (byte)(255 ^ ((Command)oldnode.Parent).CmdMask);
                        }
                        break;
                    case ZWClass.ClassType.VariantGroup:
                        oldnode = (ZWClass)node.Tag;
                        // A variant group is copied with its parent, and the copy goes to
                        // VariantGroupDialog.
                        oldgroup = new VariantGroup(((ZWClass)node.Tag).Parent, (VariantGroup)node.Tag);
                        break;
                    default:
                        break;
                }
                // The old tree text is kept because it is the key to remove from the sorted list
                // if the dialog renames the item.
                strname = oldnode.GetTreeText();

                ((ZWClass)node.Tag).InEdit = true;
            }
            if (oldnode != null)
            {
                if (oldnode.TypeOfClass == ZWClass.ClassType.Param)
                {
                    ParamDialog dlg = new ParamDialog((Param)oldnode, ref oldparam, true, ((Param)oldnode).cmdMask > 0);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The parent's children are all rebuilt, so the edited parameter's node is
                        // replaced along with its siblings.
                        newNode = node.Parent;
                        newNode.Nodes.Clear();
                        if (oldparam.Parent is Command)
                        {
                            ((Command)oldparam.Parent).ParamList.Remove(oldnode);
                            ((Command)oldparam.Parent).ParamList.Insert(oldparam.Key, oldparam);
                            // The original is removed and the result is inserted at its Key, so
                            // the dialog can move the parameter; Key 0 puts it first.
                            fNode = ((Command)oldparam.Parent).AddParamsToTree(newNode, oldparam.Key);
                        }
                        else if (oldparam.Parent is VariantGroup)
                        {
                            ((VariantGroup)oldparam.Parent).ParamList.Remove(oldnode);
                            ((VariantGroup)oldparam.Parent).ParamList.Insert(oldparam.Key, oldparam);
                            fNode = ((VariantGroup)oldparam.Parent).AddParamsToTree(newNode, oldparam.Key);
                        }
                        if (fNode != null)
                        {
                            newNode = fNode;
                        }
                        newNode.EnsureVisible();
                        newNode.Parent.TreeView.SelectedNode = newNode;
                        SetTreeImages();
                        string s = string.Format("{0} : {1} : {2}",
                            oldparam.Parent.Parent.Name, oldparam.Parent.Name, oldparam.Name);
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditParm, s);
                    }
                }
                else if (oldnode.TypeOfClass == ZWClass.ClassType.Command)
                {
                    oldcmd = (Command)oldnode;
                    CommandDialog dlg = new CommandDialog(ref oldcmd, this.commandClassList);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ((CommandClass)oldcmd.Parent).CommandList.Remove(strname);
                        ((CommandClass)oldcmd.Parent).CommandList.Add(oldcmd.GetTreeText(), oldcmd);
                        // The command was re-keyed under its possibly new tree text. Its node is
                        // removed and re-added at the new sorted index so the tree keeps the list
                        // order.
                        newNode = node.Parent;
                        node.Remove();
                        fNode = oldcmd.AddToTree(newNode, ((CommandClass)oldcmd.Parent).CommandList.IndexOfKey(oldcmd.GetTreeText()));
                        fNode.EnsureVisible();
                        newNode.TreeView.SelectedNode = fNode;
                        SetTreeImages();
                        string s = string.Format("{0} : {1}", oldcmd.Parent.Name, oldcmd.Name);
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditCmd, s);
                    }
                    else
                    {
                        ((ZWClass)node.Tag).InEdit = false;
                    }
                }
                else if (oldnode.TypeOfClass == ZWClass.ClassType.VariantGroup)
                {
                    VariantGroupDialog dlg = new VariantGroupDialog(ref oldgroup);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        Command com = (Command)oldgroup.Parent;
                        // A variant group keeps its slot. It replaces the original at the same
                        // ParamList index, and its new node is added at the old node's index
                        // before the old node is removed.
                        com.ParamList[com.ParamList.IndexOf(oldnode)] = oldgroup;
                        // The command is marked changed because its list was altered in place,
                        // without any re-keying.
                        com.SetChanged();
                        newNode = node.Parent;
                        fNode = oldgroup.AddToTree(newNode, node.Index);
                        node.Remove();
                        fNode.EnsureVisible();
                        newNode.TreeView.SelectedNode = fNode;
                        SetTreeImages();
                        string s = string.Format("{0} : {1} : {2}", com.Parent.Name, com.Name, oldgroup.Name);
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditCmd, s);
                    }
                    else
                    {
                        ((ZWClass)node.Tag).InEdit = false;
                    }
                }
                else
                {
                    ClassDialog dlg = new ClassDialog(ref oldnode, basicDeviceList, genericDeviceList, commandClassList);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        switch (oldnode.TypeOfClass)
                        {
                            case ZWClass.ClassType.BasicDevice:
                                // Removed under the old text and added under the new one. If the
                                // new text is another item's key, Add throws ArgumentException.
                                basicDeviceList.Remove(strname);
                                basicDeviceList.Add(oldnode.GetTreeText(), (BasicDevice)oldnode);
                                newNode = node.Parent;
                                node.Remove();
                                fNode = ((BasicDevice)oldnode).AddToTree(newNode, basicDeviceList.IndexOfKey(oldnode.GetTreeText()));
                                fNode.EnsureVisible();
                                newNode.TreeView.SelectedNode = fNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditBas, oldnode.Name);
                                break;
                            case ZWClass.ClassType.GenericDevice:
                                genericDeviceList.Remove(strname);
                                genericDeviceList.Add(oldnode.GetTreeText(), (GenericDevice)oldnode);
                                newNode = node.Parent;
                                node.Remove();
                                fNode = ((GenericDevice)oldnode).AddToTree(newNode, genericDeviceList.IndexOfKey(oldnode.GetTreeText()));
                                fNode.EnsureVisible();
                                newNode.TreeView.SelectedNode = fNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditGen, oldnode.Name);
                                break;
                            case ZWClass.ClassType.SpecificDevice:
                                ((GenericDevice)oldnode.Parent).SpecificDeviceList.Remove(strname);
                                ((GenericDevice)oldnode.Parent).SpecificDeviceList.Add(oldnode.GetTreeText(), (SpecificDevice)oldnode);
                                newNode = node.Parent;
                                node.Remove();
                                fNode = ((SpecificDevice)oldnode).AddToTree(newNode, ((GenericDevice)((SpecificDevice)oldnode).Parent).SpecificDeviceList.IndexOfKey(oldnode.GetTreeText()));
                                fNode.EnsureVisible();
                                newNode.TreeView.SelectedNode = fNode;
                                string s = string.Format("{0} : {1}", oldnode.Parent.Name, oldnode.Name);
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditSpec, s);
                                break;
                            case ZWClass.ClassType.CommandClass:
                                commandClassList.Remove(strname);
                                commandClassList.Add(oldnode.GetTreeText(), (CommandClass)oldnode);
                                newNode = node.Parent;
                                node.Remove();
                                fNode = ((CommandClass)oldnode).AddToTree(newNode, commandClassList.IndexOfKey(oldnode.GetTreeText()));
                                fNode.EnsureVisible();
                                newNode.TreeView.SelectedNode = fNode;
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddCC, oldnode.Name);
                                break;
                        }
                        SetTreeImages();
                    }
                    else
                    {
                        ((ZWClass)node.Tag).InEdit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation with a message for the item's kind, then removes the item from its
        /// owner and the tree and selects a neighbour: the previous sibling, or the parent when the
        /// item was first in its list. Top-level removals set their list's form flag, because the
        /// removed item can no longer report HasChanged; nested removals call SetChanged on the
        /// owner instead.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            TreeNode newNode;
            TreeNode fNode;
            string strname = "";
            string strmsg = "";
            string strcap = "";
            bool askToDelete = true;
            if (node != null && node.Tag != null)
            {
                switch (((ZWClass)node.Tag).TypeOfClass)
                {
                    case ZWClass.ClassType.BasicDevice:
                        strmsg = string.Format(Properties.Resources.DeleteBasDev, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteBasDevCap;
                        break;
                    case ZWClass.ClassType.GenericDevice:
                        strmsg = string.Format(Properties.Resources.DeleteGenDev, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteGenDevCap;
                        break;
                    case ZWClass.ClassType.SpecificDevice:
                        strmsg = string.Format(Properties.Resources.DeleteSpecDev, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteSpecDevCap;
                        break;
                    case ZWClass.ClassType.CommandClass:
                        strmsg = string.Format(Properties.Resources.DeleteCC, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteCCCap;
                        break;
                    case ZWClass.ClassType.Command:
                        strmsg = string.Format(Properties.Resources.DeleteCmd, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteCmdCap;
                        break;
                    case ZWClass.ClassType.VariantGroup:
                        strmsg = string.Format(Properties.Resources.DeleteVariantGroup, ((ZWClass)node.Tag).GetTreeText());
                        strcap = Properties.Resources.DeleteVariantGroupCap;
                        break;
                    case ZWClass.ClassType.Param:
                        // If the group's HasSizeInfo is true for this parameter, it is not
                        // removed. The user only sees a warning, and drres is set to No.
                        if (((ParameterGroup)((ZWClass)node.Tag).Parent).HasSizeInfo((Param)node.Tag))
                        {
                            strmsg = Properties.Resources.DeleteParamCant1;
                            askToDelete = false;
                        }
                        else
                        {
                            strmsg = Properties.Resources.DeleteParam;
                        }
                        strcap = Properties.Resources.DeleteParamCap;
                        break;
                    default:
                        break;
                }

                DialogResult drres;
                if (askToDelete)
                {
                    drres = MessageBox.Show(strmsg, strcap,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                }
                else
                {
                    MessageBox.Show(strmsg, strcap,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    drres = DialogResult.No;
                }

                if (drres == DialogResult.Yes)
                {
                    switch (((ZWClass)node.Tag).TypeOfClass)
                    {
                        case ZWClass.ClassType.BasicDevice:
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveBas, ((ZWClass)node.Tag).Name);
                            // Index 0 in the sorted list means there is no previous sibling, so
                            // the root is selected instead.
                            if (basicDeviceList.IndexOfKey(((ZWClass)node.Tag).GetTreeText()) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            basicDeviceList.Remove(((ZWClass)node.Tag).GetTreeText());
                            node.Remove();
                            newNode.EnsureVisible();
                            // A root node has no Parent, so it is selected on the tree directly.
                            if (newNode.Parent == null)
                            {
                                tree.SelectedNode = newNode;
                            }
                            else
                            {
                                newNode.Parent.TreeView.SelectedNode = newNode;
                            }
                            basicDeviceChanged = true;
                            break;
                        case ZWClass.ClassType.GenericDevice:
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveGen, ((ZWClass)node.Tag).Name);
                            if (genericDeviceList.IndexOfKey(((ZWClass)node.Tag).GetTreeText()) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            genericDeviceList.Remove(((ZWClass)node.Tag).GetTreeText());
                            node.Remove();
                            newNode.EnsureVisible();
                            if (newNode.Parent == null)
                            {
                                tree.SelectedNode = newNode;
                            }
                            else
                            {
                                newNode.Parent.TreeView.SelectedNode = newNode;
                            }
                            genericDeviceChanged = true;
                            break;
                        case ZWClass.ClassType.SpecificDevice:
                            // A specific device is removed from its generic device's list, and
                            // that device is marked changed.
                            GenericDevice gd = (GenericDevice)((ZWClass)node.Tag).Parent;
                            strmsg = string.Format("{0} : {1}", gd.Name, ((ZWClass)node.Tag).Name);
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveSpec, strmsg );
                            if (gd.SpecificDeviceList.IndexOfKey(((ZWClass)node.Tag).GetTreeText()) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            gd.SpecificDeviceList.Remove(((ZWClass)node.Tag).GetTreeText());
                            gd.SetChanged();
                            node.Remove();
                            newNode.EnsureVisible();
                            newNode.Parent.TreeView.SelectedNode = newNode;
                            break;
                        case ZWClass.ClassType.CommandClass:
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveCC, ((ZWClass)node.Tag).Name);
                            if (commandClassList.IndexOfKey(((ZWClass)node.Tag).GetTreeText()) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            commandClassList.Remove(((ZWClass)node.Tag).GetTreeText());
                            node.Remove();
                            newNode.EnsureVisible();
                            if (newNode.Parent == null)
                            {
                                tree.SelectedNode = newNode;
                            }
                            else
                            {
                                newNode.Parent.TreeView.SelectedNode = newNode;
                            }
                            commandClassChanged = true;
                            break;
                        case ZWClass.ClassType.Command:
                            // A command is removed from its class's CommandList, and the class is
                            // marked changed.
                            CommandClass cc = (CommandClass)((ZWClass)node.Tag).Parent;
                            strmsg = string.Format("{0} : {1}", cc.Name, ((ZWClass)node.Tag).Name);
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveCmd, strmsg );
                            if (cc.CommandList.IndexOfKey(((ZWClass)node.Tag).GetTreeText()) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            cc.CommandList.Remove(((ZWClass)node.Tag).GetTreeText());
                            cc.SetChanged();
                            node.Remove();
                            newNode.EnsureVisible();
                            newNode.Parent.TreeView.SelectedNode = newNode;
                            break;
                        case ZWClass.ClassType.VariantGroup:
                            Command com = (Command)((ZWClass)node.Tag).Parent;
                            strmsg = string.Format("{0} : {1}", com.Name, ((ZWClass)node.Tag).Name);
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveCmd, strmsg);
                            // Variant groups sit in a plain list, so IndexOf gives the position
                            // that decides whether the parent is selected.
                            if (com.ParamList.IndexOf((ZWClass)node.Tag) == 0)
                            {
                                newNode = node.Parent;
                            }
                            else
                            {
                                newNode = node.PrevNode;
                            }
                            com.ParamList.Remove((ZWClass)node.Tag);
                            com.OrderParams();
                            com.SetChanged();
                            node.Remove();
                            newNode.EnsureVisible();
                            newNode.Parent.TreeView.SelectedNode = newNode;
                            break;
                        case ZWClass.ClassType.Param:
                            // Key is read before removal. The rebuilt list is focused at Key - 1,
                            // so removing Key 3 focuses the entry at 2.
                            int k = ((ZWClass)node.Tag).Key;
                            strmsg = string.Format("{0} : {1} : {2}", ((ZWClass)node.Tag).Parent.Parent.Name, ((ZWClass)node.Tag).Parent.Name, ((ZWClass)node.Tag).Name);
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.RemoveParm, strmsg);
                            newNode = node.Parent;
                            ParameterGroup group = ((ParameterGroup)((ZWClass)node.Tag).Parent);
                            group.ParamList.Remove((Param)node.Tag);
                            group.OrderParams();
                            group.SetChanged();
                            newNode.Nodes.Clear();
                            fNode = group.AddParamsToTree(newNode, k - 1);
                            if (fNode != null)
                            {
                                newNode = fNode;
                            }
                            newNode.EnsureVisible();
                            // The parameter's parent is selected first and then the focused node.
                            newNode.Parent.Parent.TreeView.SelectedNode = newNode.Parent;
                            newNode.Parent.TreeView.SelectedNode = newNode;
                            break;
                        default:
                            break;
                    }
                    SetTreeImages();
                }
            }
        }

        /// <summary>
        /// Copies the selected command class under the next free version number for its name and
        /// inserts the copy as a sibling. The number is one more than the highest version of at
        /// least 2 among classes with the same name, or 2 when there is none. For example, versions
        /// 1 and 3 give 4, and version 1 alone gives 2.
        /// </summary>
        private void versionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;

            if (node != null)
            {
                if (node.Tag != null)
                {
                    int v = 2;
                    foreach (KeyValuePair<string, CommandClass> kvp in commandClassList)
                    {
                        if (kvp.Value.Name == ((CommandClass)node.Tag).Name)
                        {
                            // Raising v as soon as a version reaches it gives the same result
                            // whatever the key order; versions 2 and 3 give 4 in either order.
                            if (kvp.Value.Version >= v)
                                v = kvp.Value.Version + 1;
                        }
                    }
                    CommandClass newcc = new CommandClass((CommandClass)node.Tag, v);
                    // The copy is marked with SetChangedAll before entering the list. Its tree
                    // text must differ from every existing key, or Add throws.
                    newcc.SetChangedAll();
                    commandClassList.Add(newcc.GetTreeText(), newcc);
                    TreeNode newNode = newcc.AddToTree(node.Parent, commandClassList.IndexOfKey(newcc.GetTreeText()));
                    newNode.EnsureVisible();
                    node.TreeView.SelectedNode = newNode;
                    SetTreeImages();
                    SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.AddNewVersion, newcc.Name);
                }
            }
        }

        /// <summary>
        /// Toggles ReadOnly on a basic device, generic device or command class after an OK/Cancel
        /// prompt whose text depends on the current state. The item is marked changed so the toggle
        /// counts as unsaved. Menus are recomputed because edit, add and remove depend on the
        /// read-only state.
        /// </summary>
        private void readOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            if (node != null)
            {
                if (node.Tag != null)
                {
                    if (((ZWClass)node.Tag).TypeOfClass == ZWClass.ClassType.BasicDevice
                        || ((ZWClass)node.Tag).TypeOfClass == ZWClass.ClassType.GenericDevice
                        || ((ZWClass)node.Tag).TypeOfClass == ZWClass.ClassType.CommandClass
                        )
                    {
                        // ro is the state before the toggle. It picks the prompt text and the log
                        // action.
                        bool ro = ((ZWClass)node.Tag).ReadOnly;
                        DialogResult dr = MessageBox.Show(string.Format((ro ? Properties.Resources.ReadOnlyOff : Properties.Resources.ReadOnlyOn), ((ZWClass)node.Tag).GetTreeText()), Properties.Resources.ReadOnlyCap, 
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (dr == DialogResult.OK)
                        {
                            ((ZWClass)node.Tag).ReadOnly = !ro;
                            ((ZWClass)node.Tag).SetChanged();
                            SetTreeImages();
                            EnableMenuItems();
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info,
                                ro ? SystemLogSingleton.Action.ROOff : SystemLogSingleton.Action.ROOn, ((ZWClass)node.Tag).Name);
                        }
                    }
                }
            }
        }

        #endregion
        #region system log

        // call back from system log
        void LogAddLineCallBack(string message)
        {
            // Appends the message as a new line. On an empty pane the message becomes the whole
            // text. Otherwise a newline is added, the caret is moved to the end and scrolled to,
            // and the message is appended, so A followed by B gives A\nB.
            if (richTextBoxInfo.Text.Length == 0)
            {
                richTextBoxInfo.Text = message;
            }
            else
            {
                richTextBoxInfo.Text = richTextBoxInfo.Text + "\n";
                richTextBoxInfo.SelectionStart = richTextBoxInfo.TextLength;
                richTextBoxInfo.ScrollToCaret();
                richTextBoxInfo.Text = richTextBoxInfo.Text + message;
            }
        }

        // call back from system log
        void ClearLocCallBack()
        {
            // Registered as the clear callback, so DoClearLog empties this pane.
            richTextBoxInfo.Text = "";
        }

        void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Schema errors are logged as Error and everything else as Warning. The text is the
            // MainForm_Line resource, a space, the exception's line number, a comma and the
            // message.
            SystemLogSingleton.Instance.DoAddLogLine(args.Severity == XmlSeverityType.Error ? SystemLogSingleton.Category.Error : SystemLogSingleton.Category.Warning,
                SystemLogSingleton.Action.ValidationError,
                string.Concat(Properties.Resources.MainForm_Line, " ", args.Exception.LineNumber.ToString(), ", ", args.Message));
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears through the singleton, which calls ClearLocCallBack back to empty the pane.
            SystemLogSingleton.Instance.DoClearLog();
        }

        #endregion
        #region tree expand/collapse/find

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The previous selection is brought into view after the whole tree expands.
            TreeNode node = tree.SelectedNode;
            tree.ExpandAll();
            if (node != null)
            {
                node.EnsureVisible();
            }
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            tree.CollapseAll();
            if (node != null)
            {
                // Collapsing hides nested nodes, so EnsureVisible expands the selected node's
                // ancestors again, and the node is then reselected.
                node.EnsureVisible();
                node.TreeView.SelectedNode = node;
            }
        }

        #endregion
        #region about

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 frm = new AboutBox1();
            frm.ShowDialog();
        }

        #endregion

        /// <summary>
        /// The toolbar buttons forward to the matching menu handlers, so both paths share one
        /// implementation.
        /// </summary>
        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            newToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            openToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            saveToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonExpand_Click(object sender, EventArgs e)
        {
            expandAllToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonCollapse_Click(object sender, EventArgs e)
        {
            collapseAllToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            // Any earlier find window is closed and disposed before a new modeless one for the
            // same tree is shown, so at most one is open from this button.
            if (findDlg != null)
            {
                findDlg.Close();
                findDlg.Dispose();
            }
            findDlg = new FindDialog(tree);
            findDlg.Show();
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            editItemToolStripMenuItem_Click(sender, e);
        }

        private void tree_DoubleClick(object sender, EventArgs e)
        {
            // A double-click edits only when the edit command is enabled, so read-only items and
            // array parameters are not opened.
            if (editItemToolStripMenuItem.Enabled)
            {
                editItemToolStripMenuItem_Click(null, null);
            }
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            removeToolStripMenuItem_Click(sender, e);
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            addToolStripMenuItem_Click(sender, e);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled unless CanClose allows it. The options are saved only when the
            // form really closes.
            e.Cancel = !CanClose();
            if (!e.Cancel)
            {
                options.SaveOptions();
            }
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog receives the form's options object; its settings are written out when the
            // form closes.
            OptionsDialog dlg = new OptionsDialog(options);
            dlg.ShowDialog();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Loaded here, after the constructor created the object and before any file dialog
            // reads its start folder.
            options.LoadOptions();
        }

        /// <summary>
        /// Serialises the same structure as Save into memory, without indentation, passes the XML
        /// text to ZWaveXMLCodeGen.GenerateCode and writes the result to the configured C# output
        /// file. Any exception is shown in a message box, and nothing is logged then.
        /// </summary>
        private void generateCToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Checked before writing, so the log line can say whether the file was overwritten
                // or created.
                bool fileExists = File.Exists(Path.Combine(options.CSOutputFileLocation, options.CSDefaultFileName));
                StringBuilder xmlText = new StringBuilder();
                XmlWriter xmlWriter = XmlWriter.Create(xmlText);
                // With false, the XML declaration is written with standalone="no".
                xmlWriter.WriteStartDocument(false);
                xmlWriter.WriteStartElement("zw_classes");
                foreach (KeyValuePair<string, BasicDevice> kvp in basicDeviceList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                foreach (KeyValuePair<string, GenericDevice> kvp in genericDeviceList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                foreach (KeyValuePair<string, CommandClass> kvp in commandClassList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }
                // The writer must be closed before xmlText is read, or buffered output could be
                // missing from the string.
                xmlWriter.Close();
                string sResult = ZWaveXMLCodeGen.GenerateCode(xmlText.ToString());
                // This StreamWriter constructor replaces any existing file at that path.
                using (StreamWriter wr = new StreamWriter(Path.Combine(options.CSOutputFileLocation, options.CSDefaultFileName)))
                {
                    wr.Write(sResult);
                }
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info,
                    SystemLogSingleton.Action.CSharpCodeGeneration, string.Format(Properties.Resources.MainForm_GenerateCSInfo, 
                    options.CSDefaultFileName, fileExists ? Properties.Resources.MainForm_Overwritten : Properties.Resources.MainForm_Created));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.MainForm_CSGenerationError_Title);
            }
        }

        private void genereateCHeaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Follows the same pattern for the C header. CHGenerator gets the options and the
                // three lists, and Generate gets the template path and the output path.
                bool fileExists = File.Exists(Path.Combine(options.CHOutputFileLocation, options.CHDefaultFileName));
                CHGenerator chGen = new CHGenerator(options, this.basicDeviceList, this.genericDeviceList, this.commandClassList);
                chGen.Generate(options.CHTemplateFile, Path.Combine(options.CHOutputFileLocation, options.CHDefaultFileName));
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, 
                    SystemLogSingleton.Action.CHeaderCodeGeneration, string.Format(Properties.Resources.MainForm_GenerateCHInfo, 
                    options.CHDefaultFileName, fileExists ? Properties.Resources.MainForm_Overwritten : Properties.Resources.MainForm_Created));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.MainForm_CHGenerationError_Title);
            }
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // appPath has no trailing separator, so the help file name brings its own backslash.
            Help.ShowHelp(this, this.appPath + @"\EvbeTra.chm");
        }

        /// <summary>
        /// After confirmation, clears the parameter lists of every command except NODE_INFO in each
        /// command class whose Key is between 1 and 31, then rebuilds the whole tree. Each such
        /// class is marked changed. The form flag is set once any list is cleared, and the rebuild
        /// drops the selection.
        /// </summary>
        private void truncateSystemCommandsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove the detailed information for Z-Wave Protocol commands?",
                    "Confirm operation", 
                    MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                foreach (KeyValuePair<string, CommandClass> kvpcc in commandClassList)
                {
                    CommandClass cc = kvpcc.Value;
                    // Key 0 is excluded here, so only Keys 1 through 31 are truncated.
                    if (cc.Key != 0 && cc.Key < 32)
                    {
                        cc.changed = true;
                        foreach (KeyValuePair<string, Command> kvpcmd in cc.CommandList)
                        {
                            if (kvpcmd.Value.Name != "NODE_INFO")
                            {
                                kvpcmd.Value.ParamList.Clear();
                                this.commandClassChanged = true;
                            }
                        }
                    }
                }
                // The tree is cleared before FillTree, which adds the roots anew and re-reads
                // every list.
                tree.Nodes.Clear();
                FillTree();
            }
        }

        private void toolStripMenuItemPDown_Click(object sender, EventArgs e)
        {
            MoveParameter(true);
        }

        private void toolStripMenuItemPUp_Click(object sender, EventArgs e)
        {
            MoveParameter(false);
        }

        /// <summary>
        /// Moves the selected parameter or variant group one place within its ParameterGroup and
        /// rebuilds that group's child nodes, focusing the entry at the item's Key after the move.
        /// Parameter fields and untagged nodes do nothing. The move is logged as a parameter edit.
        /// </summary>
        private void MoveParameter(bool moveDown)
        {
            TreeNode node = tree.SelectedNode;
            TreeNode newNode;
            ZWClass oldnode = null;
            if (node != null && node.Tag != null)
            {
                ZWClass.ClassType t = ((ZWClass)node.Tag).TypeOfClass;
                switch (t)
                {
                    case ZWClass.ClassType.Param:
                    case ZWClass.ClassType.VariantGroup:
                        oldnode = (ZWClass)node.Tag;
                        break;
                    case ZWClass.ClassType.ParamField:
                        return;
                }
            }
            if (oldnode != null)
            {
                string str = oldnode.GetTreeText();

                ((ZWClass)node.Tag).InEdit = true;

                // The parent node's children are cleared before the group reorders its list and
                // rebuilt afterwards in the new order.
                newNode = node.Parent;
                newNode.Nodes.Clear();
                ((ParameterGroup)oldnode.Parent).MoveParameter(oldnode, moveDown);
                TreeNode fNode = ((ParameterGroup)oldnode.Parent).AddParamsToTree(newNode, oldnode.Key);
                if (fNode != null)
                {
                    newNode = fNode;
                }
                newNode.EnsureVisible();
                newNode.Parent.TreeView.SelectedNode = newNode;
                SetTreeImages();
                string s = string.Format("{0} : {1} : {2}",
                    oldnode.Parent.Parent.Name, oldnode.Parent.Name, oldnode.Name);
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Info, SystemLogSingleton.Action.EditParm, s);
            }
        }

        private void tree_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the tree edits the selection under the same rule as a
            // double-click.
            if (e.KeyChar == '\r' && editItemToolStripMenuItem.Enabled)
            {
                editItemToolStripMenuItem_Click(null, null);
            }
        }

        private void generateNodeInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a modal window that receives the three lists.
            NodeInfoForm niForm = new NodeInfoForm(this.basicDeviceList, this.genericDeviceList, this.commandClassList);
            niForm.ShowDialog();
        }
    }
}
