using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using EvbeTra.Properties;

namespace EvbeTra
{
    public class CommandClass : ZWClass
    {
        #region Variables

        public int version;   ///< Command class version
        public SortedList<string, Command> commandList;    ///< Commands supported by the command class

        #endregion

        #region Constructor
        /**
        \brief Constructor
        */
        public CommandClass()
        {
            this.classType = ZWClass.ClassType.CommandClass;
            this.version = 1;
            this.commandList = new SortedList<string, Command>();
        }
        /**
          \brief Constructor

          \param xmlNode The node in the Xml which contains the command class element and attributes
        */
        public CommandClass(XmlNode xmlNode)
        {
            this.classType = ZWClass.ClassType.CommandClass;
            // A clone of the source node is kept so an unchanged class can be written back exactly
            // as read, preserving its formatting.
            this.orgXmlText = xmlNode.Clone();
            this.hasOrgXmlText = true;
            this.commandList = new SortedList<string, Command>();
            this.version = 1;

            bool keyFound = false;
            bool nameFound = false;

            // Attribute names are matched case-insensitively and unknown attributes are ignored; a
            // missing version leaves the default of 1.
            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                switch (xmlAttribute.Name.ToLower())
                {
                    case "key":
                        this.key = ZWClass.ConvertHexOrDec(xmlAttribute.Value);
                        keyFound = true;
                        break;
                    case "name":
                        this.name = xmlAttribute.Value;
                        nameFound = true;
                        break;
                    case "help":
                        this.help = xmlAttribute.Value;
                        break;
                    case "comment":
                        this.comment = xmlAttribute.Value;
                        break;
                    case "version":
                        this.version = ZWClass.ConvertHexOrDec(xmlAttribute.Value);
                        break;
                    case "read_only":
                        this.readOnly = ZWClass.ConvertBoolean(xmlAttribute.Value);
                        break;
                    default:
                        break;
                }
            }

            // The EvbeTra assumes that all nodes have a key (identifier) and name, thus they must be present 
            if(keyFound && nameFound == true)
            {
                foreach (XmlNode xn in xmlNode.ChildNodes)
                {
                    if (xn.Name.ToLower() == "cmd")
                    {
                        Command command = new Command(this, xn);
                        // Commands are keyed by their tree text, so two cmd children with the same
                        // tree text collide; the later one is logged as an error and dropped, the
                        // first is kept.
                        if (this.commandList.ContainsKey(command.GetTreeText()))
                        {
                            string error = string.Format(Resources.OpenErrorCmdExists, command.GetTreeText(), this.GetTreeText());

                            EvbeTra.SystemLogSingleton.Instance.DoAddLogLine(EvbeTra.SystemLogSingleton.Category.Error, EvbeTra.SystemLogSingleton.Action.FileOpen, error);
                        }
                        else
                        {
                            this.commandList.Add(command.GetTreeText(), command);
                        }
                    }
                    else
                    {
                        // Any child element other than cmd is logged and skipped, and the rest of
                        // the children are still read.
                        string error = string.Format(Resources.OpenErrorCmdWrongXML, xn.Name, this.GetTreeText());

                        EvbeTra.SystemLogSingleton.Instance.DoAddLogLine(EvbeTra.SystemLogSingleton.Category.Error, EvbeTra.SystemLogSingleton.Action.FileOpen, error);
                    }
                }
            }
            else
            {
                string error = string.Format(Resources.OpenErrorCC, xmlNode.OuterXml );

                EvbeTra.SystemLogSingleton.Instance.DoAddLogLine(EvbeTra.SystemLogSingleton.Category.Error, EvbeTra.SystemLogSingleton.Action.FileOpen, error);
            }
        }
        /**
         \brief Constructor

         \param cc A reference to the CommmandClass that will be copied
        */
        public CommandClass(CommandClass cc, int newVersion)
        {
            this.classType = ZWClass.ClassType.CommandClass;
            this.commandList = new SortedList<string, Command>();

            this.key = cc.key;
            this.name = cc.name;
            this.help = cc.help;
            this.comment = cc.comment;
            this.version = newVersion;
            this.readOnly = false;
            this.changed = cc.changed;

            foreach (KeyValuePair<string, Command> command2 in cc.commandList)
            {
                // Each command is rebuilt with this class as its parent rather than sharing the
                // source's command objects.
                Command command = new Command(this, command2.Value);
                this.commandList.Add(command.GetTreeText(), command);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// A class counts as changed if its own flag is set or any of its commands has changed.
        /// </summary>
        public override bool HasChanged()
        {
            if (this.changed)
            {
                return true;
            }
            else
            {
                foreach (KeyValuePair<string, Command> command in this.commandList)
                {
                    if (command.Value.HasChanged() == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void ResetChanged()
        {
            this.changed = false;

            foreach (KeyValuePair<string, Command> command in this.commandList)
            {
                command.Value.ResetChanged();
            }
        }

        public override void SetChangedAll()
        {
            this.changed = true;

            foreach (KeyValuePair<string, Command> command in this.commandList)
            {
                command.Value.SetChangedAll();
            }
        }

        public override string GetEditorText()
        {
            string text = string.Format(Resources.EditorClass, '\t', this.name, this.key);

            text += "\r\n";
            text += string.Format(Resources.EditorVersion, '\t', this.version);

            return text;
        }
        /**
          \brief Write the class XML

          \param xmlWriter A reference to XmlWriter that the class must write in.

          If the class (or any of the sub commands) hasn't changed and a original XML exists the original XML is used instead of 
           generated new. This is to keep the formatting.
        */
        public void WriteXML(ref XmlWriter xmlWriter)
        {
            // Generated XML is written when anything below changed or there is no original text;
            // otherwise the saved clone is written as is.
            if (this.HasChanged() == true || this.hasOrgXmlText == false)
            {
                xmlWriter.WriteStartElement("cmd_class");
                // The key is written as hex with at least two digits, e.g. 37 becomes "0x25".
                xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", this.key));
                xmlWriter.WriteAttributeString("version", this.version.ToString());
                xmlWriter.WriteAttributeString("name", this.name);
                xmlWriter.WriteAttributeString("help", this.help);
                xmlWriter.WriteAttributeString("read_only", this.readOnly.ToString());
                xmlWriter.WriteAttributeString("comment", this.comment);

                foreach (KeyValuePair<string, Command> command in this.commandList)
                {
                    command.Value.WriteXML(ref xmlWriter);
                }

                xmlWriter.WriteEndElement();

                // reset changed
                this.changed = false;
                this.hasOrgXmlText = false;
            }
            else
            {
                // write the org. xml text
                this.orgXmlText.WriteTo(xmlWriter);
            }
        }
        /**
          \brief Add the commondclass node to treeview.

          \param tnode Where to insert in existing tree.
          \param index Where to insert in existing tree.
        */
        public TreeNode AddToTree(TreeNode tnode, int index)
        {
            // A negative index appends the node at the end instead of inserting it.
            TreeNode treeNode = index >= 0 ? tnode.Nodes.Insert(index, this.GetTreeText()) : tnode.Nodes.Add(this.GetTreeText());

            treeNode.Tag = this;
            treeNode.SelectedImageIndex = treeNode.ImageIndex = this.GetImageIndex();

            foreach (KeyValuePair<string, Command> command in this.commandList)
            {
                command.Value.AddToTree(treeNode, -1);
            }

            return treeNode;
        }
        /**
          \brief Gets the image index for this node.

          \return The index of the command class if unchanged, else ZWDefines.ImgChanged is added to index.
          \return If read only then to index is also ZWDefines.ImgRO added
        */
        public override int GetImageIndex()
        {
            int image = ZWDefines.ImgCmdClass;

            // The changed and read-only offsets are added on top of the base image, so both can
            // apply together.
            image = this.HasChanged() == false ? image : image + ZWDefines.ImgChanged;
            image = image + (this.IsReadOnly() == false ? 0 : ZWDefines.ImgRO);

            return image;
                
        }
        /**
          \brief Gets the text that is used in the tree node. Overloaded from ZWClass.
          
          \return The tree node text.
        */
        public override string GetTreeText()
        {
            // This text is also the key under which a parent list sorts the class, so it changes
            // when help or version change.
            return string.Format(Resources.TreeTextClass, this.help, this.version);
        }
        #endregion
        #region Properties

        public int Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public SortedList<string, Command> CommandList
        {
            get { return this.commandList; }
        }

        #endregion
    }
}
