/*
 * Holds one basic device entry read from a bas_dev XML element, keeping a clone of the source node
 * so that an unedited entry is written back unchanged. The XML constructor parses key, name, help,
 * comment and read_only; if key or name is missing it only logs an error. WriteXML either
 * regenerates the element from the fields or replays the stored clone. AddToTree shows the entry
 * in a tree view, with an icon chosen from ZWDefines base and offset values.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace EvbeTra
{
    public class BasicDevice : ZWClass
    {
        public BasicDevice()
        {
            classType = ClassType.BasicDevice;
        }

        public BasicDevice(XmlNode xmlNode)
        {
            orgXmlText = xmlNode.Clone();
            hasOrgXmlText = true;

            classType = ClassType.BasicDevice;
            if (xmlNode.Attributes["key"] != null && xmlNode.Attributes["name"] != null)
            {
                // The key may be written in hex or decimal form; ConvertHexOrDec reads both.
                key = ConvertHexOrDec(xmlNode.Attributes["key"].Value);
                name = xmlNode.Attributes["name"].Value;

                // With no help attribute, the help text is derived from the name.
                help = xmlNode.Attributes["help"] == null ? HelpFromName(name) : xmlNode.Attributes["help"].Value;
                comment = xmlNode.Attributes["comment"] != null ? xmlNode.Attributes["comment"].Value : "";
                // A missing read_only attribute means the entry can be edited.
                readOnly = xmlNode.Attributes["read_only"] != null ? ConvertBoolean(xmlNode.Attributes["read_only"].Value) : false;
            }
            else
            {
                String strMessage = String.Format(Properties.Resources.OpenErrorBasDev, xmlNode.OuterXml);
                // Log the error
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, strMessage);
            }
        }

        /// <summary>
        /// The copy is always editable, and this constructor does not copy the stored original XML.
        /// </summary>
        public BasicDevice(BasicDevice bd)
        {
            classType = ClassType.BasicDevice;
            key = bd.key;
            name = bd.name;
            help = bd.help;
            comment = bd.comment;
            readOnly = false;
            changed = bd.changed;
        }

        override public String GetEditorText()
        {
            return String.Format(Properties.Resources.EditorBasDev, '\t', name, key);
        }

        public void WriteXML(ref XmlWriter xmlWriter)
        {
            // Rebuild the element when it was edited, never came from the file or was rebuilt before.
            if ((HasChanged() == true) || (hasOrgXmlText == false))
            {
                xmlWriter.WriteStartElement("bas_dev");
                // The key is written as hex with at least two digits, so a key of 10 becomes
                // "0x0A".
                xmlWriter.WriteAttributeString("key", String.Format("0x{0:X2}", key));
                xmlWriter.WriteAttributeString("name", name);
                xmlWriter.WriteAttributeString("help", help);
                xmlWriter.WriteAttributeString("read_only", readOnly.ToString());
                xmlWriter.WriteAttributeString("comment", comment);
                xmlWriter.WriteEndElement();
                changed = false;
                // Once regenerated, the stored clone no longer matches the fields, so every later
                // write also regenerates.
                hasOrgXmlText = false;
            }
            else
            {
                orgXmlText.WriteTo(xmlWriter);
            }
        }

        public TreeNode AddToTree(TreeNode tnode, int index)
        {
            TreeNode newTn;
            // A negative index appends the node at the end instead of inserting it.
            if (index >= 0)
            {
                newTn = tnode.Nodes.Insert(index, GetTreeText());
            }
            else
            {
                newTn = tnode.Nodes.Add(GetTreeText());
            }
            // The tag links the tree node back to this object.
            newTn.Tag = this;
            newTn.ImageIndex = newTn.SelectedImageIndex = GetImageIndex();
            return newTn;
        }

        override public int GetImageIndex()
        {
            // Offsets are added to the base, so a changed read-only basic device uses 6 + 1 + 2 =
            // 9, and an unchanged editable one uses 6.
            return ZWDefines.ImgBasDev + ((HasChanged() == true) ? ZWDefines.ImgChanged : 0) +
                ((IsReadOnly() == true) ? ZWDefines.ImgRO : 0);
        }

    }
}
