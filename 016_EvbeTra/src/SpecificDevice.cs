/*
 * Models one specific device held by a parent ZWClass (GenericDevice builds them from its spec_dev
 * children), which can be loaded from XML, copied under a new parent and written back as a
 * spec_dev element. It has no children and stores no read-only flag of its own, so read-only state
 * and the first part of its editor text both come from the parent.
 */
#region Using directives

using System;
using System.Xml;
using System.Windows.Forms;

using EvbeTra.Properties;

#endregion

namespace EvbeTra
{
    public class SpecificDevice : ZWClass
    {
        public SpecificDevice(ZWClass parent)
        {
            this.parent = parent;

            classType = ClassType.SpecificDevice;
        }

        /// <summary>
        /// Key and name are both required; if either is missing the error is logged and key, name,
        /// help and comment are left unset.
        /// </summary>
        public SpecificDevice(ZWClass parent, XmlNode xmlNode)
        {
            this.parent = parent;

            classType = ClassType.SpecificDevice;

            if (xmlNode.Attributes["key"] != null &&
                xmlNode.Attributes["name"] != null)
            {
                key = ConvertHexOrDec(xmlNode.Attributes["key"].Value);
                name = xmlNode.Attributes["name"].Value;

                // help and comment are optional
                if (xmlNode.Attributes["help"] != null)
                    help = xmlNode.Attributes["help"].Value;
                else
                    help = HelpFromName(name);

                // A missing comment becomes an empty string, while a missing help is derived from
                // the name by HelpFromName.
                if (xmlNode.Attributes["comment"] != null)
                    comment = xmlNode.Attributes["comment"].Value;
                else
                    comment = "";
            }
            else
            {
                string str = String.Format(Resources.OpenErrorSpecDev, xmlNode.OuterXml);
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, str);
            }
        }

        /// <summary>
        /// Copies the data but attaches the clone to the given parent, so its read-only state
        /// follows the new parent.
        /// </summary>
        public SpecificDevice(ZWClass parent, SpecificDevice sd)
        {
            this.parent = parent;
            classType = ClassType.SpecificDevice;

            key = sd.key;
            name = sd.name;
            help = sd.help;
            comment = sd.comment;

            changed = sd.changed;
        }

        public override string GetEditorText()
        {
            // Result is the parent's editor text, a CRLF, then this device's own formatted line.
            string editorText = parent.GetEditorText();

            editorText += ("\r\n" + String.Format(Resources.EditorSpecDev, '\t', name, key));

            return editorText;
        }

        /// <summary>
        /// Always writes from the fields, with no read_only attribute; clearing changed lets the
        /// parent's HasChanged report false afterwards if nothing else changed.
        /// </summary>
        public void WriteXML(ref XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("spec_dev");

            xmlWriter.WriteAttributeString("key", String.Format("0x{0:X2}", key));
            xmlWriter.WriteAttributeString("name", name);
            xmlWriter.WriteAttributeString("help", help);
            xmlWriter.WriteAttributeString("comment", comment);

            xmlWriter.WriteEndElement();

            // Reset changed
            changed = false;
        }

        public TreeNode AddToTree(TreeNode tnode, int index)
        {
            TreeNode rtnode = null;

            // Add myself to tree
            if (index >= 0)
                rtnode = tnode.Nodes.Insert(index, GetTreeText());
            else
                rtnode = tnode.Nodes.Add(GetTreeText());

            rtnode.Tag = this;

            // Set proper image index
            rtnode.SelectedImageIndex = rtnode.ImageIndex = GetImageIndex();

            return rtnode;
        }

        public override int GetImageIndex()
        {
            // Same additive image scheme as GenericDevice, but with the read-only offset taken
            // from the parent.
            return ZWDefines.ImgSpecDev
                + (HasChanged() ? ZWDefines.ImgChanged : 0)
                + (parent.IsReadOnly() ? ZWDefines.ImgRO : 0);
        }

        public override bool IsReadOnly()
        {
            // Overloaded since no children exists
            return parent.IsReadOnly();
        }
    }
}
