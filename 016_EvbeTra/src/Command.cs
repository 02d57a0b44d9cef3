using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using EvbeTra.Properties;

namespace EvbeTra {
    /// <summary>
    ///     Command is an ZWClass specialized to a Command, being seen as a Command by leaf and a CommandClass by
    ///     Parent
    /// </summary>
    public class Command : ParameterGroup {
        //Members
        private byte mCmdMask;  //Bit mask used with type="bitmask"

        /// <summary>
        ///     Constructor for a generic Command
        /// </summary>
        /// <param name="parent">Parent is the CommandSpecification</param>
        public Command(ZWClass parent) {
            this.parent = parent;
            classType = ClassType.Command;
            paramList = new List<ZWClass>();
        }

        /// <summary>
        ///     Constructor for initializing when reading XML file
        /// </summary>
        /// <param name="parent">Parent is the CommandSpecification</param>
        /// <param name="xmlNode">XmlNode is the node to construct Command from</param>
        public Command(ZWClass parent, XmlNode xmlNode) {
            bool keyFound, nameFound;

            this.parent = parent;
            classType = ClassType.Command;
            paramList = new List<ZWClass>();

            //Initialize Command from Node
            keyFound = false;
            nameFound = false;
            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes) {
                switch (xmlAttribute.Name.ToLower()) {
                    case "key":
                        key = ConvertHexOrDec(xmlAttribute.Value);
                        keyFound = true;
                        break;
                    case "name":
                        name = xmlAttribute.Value;
                        nameFound = true;
                        break;
                    case "help":
                        help = xmlAttribute.Value;
                        break;
                    case "comment":
                        comment = xmlAttribute.Value;
                        break;
                    case "cmd_mask":
                        // Reads the attribute as hex or decimal, then keeps it as a byte.
                        CmdMask = (byte)ConvertHexOrDec(xmlAttribute.Value);
                        break;
                }
            }
            // Without both key and name, no child is read: the whole node is logged and the
            // command keeps an empty parameter list.
            if (keyFound && nameFound) {
                //Add Params
                foreach (XmlNode childNode in xmlNode.ChildNodes) {
                    if (childNode.Name.ToLower() == "param") {
                        var param = new Param(this, childNode);
                        paramList.Add(param);
                    } else
                    if (childNode.Name.ToLower() == "variant_group") {
                        var variantGroup = new VariantGroup(this, childNode);
                        paramList.Add(variantGroup);
                    } else {
                        // Any child other than param or variant_group is logged and dropped, so it
                        // is not written back on save.
                        var s = string.Format(Resources.OpenErrorParamWrongXML, childNode.Name, GetTreeText(),
                            Parent.GetTreeText());
                        SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                            SystemLogSingleton.Action.FileOpen, s);
                    }
                }
                // Runs only after every child has been added; a true result is logged as a
                // renumber warning for this command.
                if (OrderParams()) {
                    var s = string.Format(Resources.OpenWarningRenumber, GetTreeText(), Parent.GetTreeText());
                    SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Warning,
                        SystemLogSingleton.Action.FileOpen, s);
                }
            } else {
                var s = string.Format(Resources.OpenErrorCmd, xmlNode.OuterXml);
                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                    SystemLogSingleton.Action.FileOpen, s);
            }
        }

        /// <summary>
        ///     Copy constructor for new Command
        /// </summary>
        /// <param name="parent">Parent is the CommandSpecification this Command belongs to</param>
        /// <param name="cmd">Command is the Command to copy</param>
        public Command(ZWClass parent, Command cmd) {
            classType = ClassType.Command;
            paramList = new List<ZWClass>();

            this.parent = parent;
            key = cmd.key;
            name = cmd.name;
            help = cmd.help;
            comment = cmd.comment;
            // Copies the changed flag, so the copy shows the same modified state as the source.
            changed = cmd.changed;
            CmdMask = cmd.CmdMask;
            // Only Param and VariantGroup entries are copied, each re-parented to this new
            // command.
            foreach (ZWClass param in cmd.paramList) {
                if (param is Param) {
                    var newParam = new Param(this, (Param)param);
                    paramList.Add(newParam);
                } else
                if (param is VariantGroup) {
                    var newParam = new VariantGroup(this, (VariantGroup)param);
                    paramList.Add(newParam);
                }
            }
        }

        /// <summary>
        ///     Cmdmask property
        /// </summary>
        public byte CmdMask {
            get { return mCmdMask; }
            set { mCmdMask = value; }
        }

        /// <summary>
        ///     Gets the bit numbers used by a Cmdmask
        /// </summary>
        /// <param name="first">First is the first bit</param>
        /// <param name="last">Last is the last bit</param>
        /// <returns>String with the bit sequence, like 3 or 2-4</returns>
        public string GetMaskBits(out int first, out int last) {
            // Scans bits from the low end; first and last are 1-based, so the text shows first-1
            // and last-1 as 0-based bit numbers.
            var bitMask = 1;
            string s = "";

            // A zero mask leaves first and last at 0 and returns an empty string.
            first = 0;
            last = 0;
            if (mCmdMask > 0) {
                for (first = 1; first <= 8; first++) {
                    if ((mCmdMask & bitMask) != 0)
                        break;
                    bitMask *= 2;
                }
                // Second scan comes from the high end to find the highest set bit.
                bitMask = 128;
                for (last = 8; last >= 1; last--) {
                    if ((mCmdMask & bitMask) != 0)
                        break;
                    bitMask /= 2;
                }
                if (first > last) {
                    s = "??";
                    var s1 = string.Format(Resources.OpenErrorBitError, Parent.Key + 1, Parent.GetTreeText(),
                        Parent.Parent.GetTreeText());
                    SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                        SystemLogSingleton.Action.FileOpen, s1);
                } else    //first==last
                    if (first == last) {
                        s = (first - 1).ToString();
                    } else    //first<last
                    {
                        // Example: mask 0x1C (00011100) gives first=3 and last=5, so the text is
                        // "2-4"; mask 0x08 gives "3".
                        s = string.Format("{0}-{1}", first - 1, last - 1);
                    }
            }
            return s;
        }

        /// <summary>
        ///     Writes the Command to an XML file
        /// </summary>
        /// <param name="xmlWriter">XmlWriter is the writer to write the file with</param>
        public override void WriteXML(ref XmlWriter xmlWriter) {
            xmlWriter.WriteStartElement("cmd");
            // Key is written as at least two hex digits, e.g. 5 becomes "0x05".
            xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
            xmlWriter.WriteAttributeString("name", name);
            xmlWriter.WriteAttributeString("help", help);
            xmlWriter.WriteAttributeString("comment", comment);
            // A zero mask is left out, so on reading it back it is the same as having no cmd_mask
            // attribute.
            if (CmdMask > 0)
                xmlWriter.WriteAttributeString("cmd_mask", string.Format("0x{0:X2}", CmdMask));
            //write params
            foreach (ZWClass param in paramList) {
                // Params are written in list order, the same order they are read back in.
                if (param is Param)
                    ((Param)param).WriteXML(ref xmlWriter);
                else if (param is VariantGroup)
                    ((VariantGroup)param).WriteXML(ref xmlWriter);
            }
            xmlWriter.WriteEndElement();
            // Cleared only after the end element is written, so the command counts as saved.
            changed = false;
        }

        /// <summary>
        ///     Gets the image index for a Command
        /// </summary>
        public override int GetImageIndex() {
            // Image index is the command base plus an offset when changed, plus one more when the
            // parent is read-only.
            return ZWDefines.ImgCmd + (HasChanged() ? ZWDefines.ImgChanged : 0) + (parent.IsReadOnly() ? ZWDefines.ImgRO : 0);
        }
    }   //class Command
}   //namespace
