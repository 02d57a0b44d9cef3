/*
 * Root object that XmlSerializer maps to a zw_classes document. Its bas_dev, cmd_class and gen_dev
 * children fill three KeyLists, so basic devices, command classes and device classes can each be
 * found by byte key.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=true, ElementName="zw_classes")]
    public class XmlCommandClasses {
        
        private KeyList<ZwBasicDevice> bas_devs;
        
        private KeyList<ZwCmdClass> cmd_classes;
        
        private KeyList<ZwDevClass> gen_devs;
        
        /// <summary>
        /// Each list getter creates an empty list when none is set, so it never returns null, even
        /// after null is assigned. The XmlElement attributes place the items directly under the
        /// root, with no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("bas_dev", typeof(ZwBasicDevice))]
        public KeyList<ZwBasicDevice> BasicDevices {
            get {
                if (this.bas_devs == null) {
                    this.bas_devs = new KeyList<ZwBasicDevice>();
                }
                return this.bas_devs;
            }
            set {
                this.bas_devs = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cmd_class", typeof(ZwCmdClass))]
        public KeyList<ZwCmdClass> CmdClasses {
            get {
                if (this.cmd_classes == null) {
                    this.cmd_classes = new KeyList<ZwCmdClass>();
                }
                return this.cmd_classes;
            }
            set {
                this.cmd_classes = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("gen_dev", typeof(ZwDevClass))]
        public KeyList<ZwDevClass> DevClasses {
            get {
                if (this.gen_devs == null) {
                    this.gen_devs = new KeyList<ZwDevClass>();
                }
                return this.gen_devs;
            }
            set {
                this.gen_devs = value;
            }
        }
    }
}
