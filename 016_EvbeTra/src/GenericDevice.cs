/*
 * Models a generic device entry that owns a sorted set of SpecificDevice children, and can be
 * loaded from a gen_dev XML element, cloned, tracked for edits and written back. Loading keeps a
 * clone of the source node, so a device with no edits is written out again as it was read. Any
 * change in the device or in one of its children makes WriteXML rebuild the element from the
 * fields instead. Change state flows through the hierarchy: HasChanged checks the device's own
 * flag and then each child, while ResetChanged and SetChangedAll push the flag down. AddToTree
 * mirrors the same hierarchy into a WinForms tree, tagging each node with its object.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using EvbeTra.Properties;

#endregion

namespace EvbeTra
{
    public class GenericDevice : ZWClass
    {
        #region Internal variables

        /// <summary>
        /// Children are keyed by their tree text, so they stay sorted by that text for tree
        /// building and XML output, and two children with equal text cannot both be held.
        /// </summary>
        private SortedList<string, SpecificDevice> specificDeviceList;

        #endregion

        public GenericDevice()
        {
            classType = ClassType.GenericDevice;

            specificDeviceList = new SortedList<string, SpecificDevice>();
        }

        public GenericDevice(XmlNode xmlNode)
        {
            classType = ClassType.GenericDevice;

            specificDeviceList = new SortedList<string, SpecificDevice>();

            // Save original XML text
            orgXmlText = xmlNode.Clone();
            // Lets WriteXML replay the saved node unchanged instead of rebuilding it.
            hasOrgXmlText = true;

            // Assume attributes are not there
            bool foundKey = false;
            bool foundName = false;

            // Read attributes
            foreach (XmlAttribute attr in xmlNode.Attributes)
            {
                // Attribute names are lowercased before matching, so "Key" or "KEY" is read too;
                // unknown attributes are skipped silently.
                switch(attr.Name.ToLower())
                {
                    case "key":
                        key = ConvertHexOrDec(attr.Value);
                        foundKey = true;
                        break;
                    case "name":
                        name = attr.Value;
                        foundName = true;
                        break;
                    case "help":
                        help = attr.Value;
                        break;
                    case "comment":
                        comment = attr.Value;
                        break;
                    case "read_only":
                        readOnly = ConvertBoolean(attr.Value);
                        break;
                }
            }

            // Check if parent info is there
            if (foundKey && foundName)
            {
                // Go through all specific devices
                foreach (XmlNode xmlSpecificDevice in xmlNode.ChildNodes)
                {
                    // Any other child node falls to the else branch and is logged as an error
                    // rather than loaded, including non-element nodes such as an XML comment,
                    // whose name is "#comment".
                    if (xmlSpecificDevice.Name.ToLower() == "spec_dev")
                    {
                        // Create new SpecificDevice
                        SpecificDevice specificDevice = new SpecificDevice(this, xmlSpecificDevice);

                        // Check if specific device name already exists
                        if (specificDeviceList.ContainsKey(specificDevice.GetTreeText()))
                        {
                            // Write change history info
                            string str = String.Format(Resources.OpenErrorSpecDevExists, specificDevice.GetTreeText(), GetTreeText());
                            // On a duplicate tree text the first child read is kept and the later
                            // one is dropped after logging.
                            SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, str);
                        }
                        else
                        {
                            // Add new specific device item to the list
                            specificDeviceList.Add(specificDevice.GetTreeText(), specificDevice);
                        }
                    }
                    else
                    {
                        // Write change history info
                        string str = String.Format(Resources.OpenErrorSpecDevWrongXML, xmlSpecificDevice.Name, GetTreeText());
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, str);
                    }
                }
            }
            else
            {
                // Write change history info
                string str = String.Format(Resources.OpenErrorGenDev, xmlNode.OuterXml);
                // Without both key and name no children are read at all, and the object keeps
                // whatever fields the attribute loop did set.
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, str);
            }
        }

        /// <summary>
        /// Deep copy: each child is cloned with this object as its new parent, and the saved
        /// original XML is not carried over.
        /// </summary>
        public GenericDevice(GenericDevice gd)
        {
            classType = ClassType.GenericDevice;

            specificDeviceList = new SortedList<string, SpecificDevice>();

            key = gd.key;
            name = gd.name;
            help = gd.help;
            comment = gd.comment;

            // A copy is never read only
            readOnly = false;

            // The copy inherits the source's own changed flag, and each child clone carries its
            // own flag too.
            changed = gd.changed;

            foreach (KeyValuePair<string, SpecificDevice> kvp in gd.specificDeviceList)
            {
                SpecificDevice cSpecificDevice = new SpecificDevice(this, kvp.Value);

                specificDeviceList.Add(cSpecificDevice.GetTreeText(), cSpecificDevice);
            }
        }

        /// <summary>
        /// Returns true if the own flag is set or any child reports a change; with no children only
        /// the own flag counts.
        /// </summary>
        public override bool HasChanged()
        {
            // Early out of already set
            if (changed)
                return changed;

            // Go through all children
            foreach (KeyValuePair<string, SpecificDevice> kvp in specificDeviceList)
            {
                // Check if child has changed
                if (kvp.Value.HasChanged())
                    return true;
            }

            return false;
        }

        public override void ResetChanged()
        {
            changed = false;

            // Reset all children
            foreach (KeyValuePair<string, SpecificDevice> kvp in specificDeviceList)
            {
                kvp.Value.ResetChanged();
            }
        }

        public override void SetChangedAll()
        {
            // Set changed for all data
            changed = true;

            // Set changed for all children
            foreach (KeyValuePair<string, SpecificDevice> kvp in specificDeviceList)
            {
                kvp.Value.SetChangedAll();
            }
        }

        public override string GetEditorText()
        {
            // Passes a tab, then name and key, to the editor format; SpecificDevice appends its
            // own line below this text.
            return String.Format(Resources.EditorGenDev, '\t', name, key);
        }

        /// <summary>
        /// Because HasChanged also counts child edits, editing one specific device rebuilds the
        /// whole gen_dev element together with all of its children.
        /// </summary>
        public void WriteXML(ref XmlWriter xmlWriter)
        {
            // Only rebuild the XML when changed or when no original XML exists
            if (HasChanged() || !hasOrgXmlText)
            {
                xmlWriter.WriteStartElement("gen_dev");

                // Key is written in hex with at least two digits, e.g. 10 becomes "0x0A".
                xmlWriter.WriteAttributeString("key", String.Format("0x{0:X2}", key));
                xmlWriter.WriteAttributeString("name", name);
                xmlWriter.WriteAttributeString("help", help);
                // bool.ToString yields "True" or "False".
                xmlWriter.WriteAttributeString("read_only", readOnly.ToString());
                xmlWriter.WriteAttributeString("comment", comment);

                foreach (KeyValuePair<string, SpecificDevice> kvp in specificDeviceList)
                {
                    kvp.Value.WriteXML(ref xmlWriter);
                }

                xmlWriter.WriteEndElement();

                // Reset changed
                changed = false;
                // After a rebuild the stored original no longer matches the data, so it is
                // disabled and every later write rebuilds as well.
                hasOrgXmlText = false;
            }
            else
            {
                // Write everything back as is since there is no changes
                orgXmlText.WriteTo(xmlWriter);
            }
        }

        /// <summary>
        /// A non-negative index inserts at that position under tnode and any negative index
        /// appends; children are always appended in list order.
        /// </summary>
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
            rtnode.ImageIndex = rtnode.SelectedImageIndex = GetImageIndex();

            // Add all children
            foreach (KeyValuePair<string, SpecificDevice> kvp in specificDeviceList)
            {
                kvp.Value.AddToTree(rtnode, -1);
            }

            return rtnode;
        }

        public override int GetImageIndex()
        {
            // The image index is the base offset plus the changed and read-only offsets, so the
            // image list holds one image per combination at those sums.
            return ZWDefines.ImgGenDev
                + (HasChanged() ? ZWDefines.ImgChanged : 0)
                + (IsReadOnly() ? ZWDefines.ImgRO : 0);
        }

        #region Property implementations

        public SortedList<string, SpecificDevice> SpecificDeviceList
        {
            get { return specificDeviceList; }
        }

        #endregion
    }
}
