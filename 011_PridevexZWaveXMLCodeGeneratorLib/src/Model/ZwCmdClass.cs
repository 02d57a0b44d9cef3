/*
 * Maps one cmd_class element. Its cmd children become a KeyList of ZwCommand, and key, name, help,
 * version and comment are kept as attribute strings. XmlCommandClasses holds these in CmdClasses,
 * so a class is found by the byte Converter.GetByte derives from key, and its commands are found
 * the same way through Commands.FindByKey.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="cmd_class")]
    public class ZwCmdClass : IKeyElement {
        
        private KeyList<ZwCommand> cmdField;
        
        private string keyField;
        
        private string nameField;
        
        private string helpField;
        
        private string versionField;
        
        private string commentField;
        
        private zwBoolean read_onlyField;
        
        private bool read_onlyFieldSpecified;
        
        /// <summary>
        /// The cmd items sit directly under cmd_class, with no wrapping element. The getter creates
        /// an empty list on first read, so it never returns null, even after null is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cmd")]
        public KeyList<ZwCommand> Commands {
            get {
                if (this.cmdField == null) {
                    this.cmdField = new KeyList<ZwCommand>();
                }
                return this.cmdField;
            }
            set {
                this.cmdField = value;
            }
        }
        
        /// <summary>
        /// The key must be text Converter.GetByte accepts for CmdClasses.FindByKey to reach this
        /// class.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string help {
            get {
                return this.helpField;
            }
            set {
                this.helpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zwBoolean read_only {
            get {
                return this.read_onlyField;
            }
            set {
                this.read_onlyField = value;
            }
        }
        
        /// <summary>
        /// read_only is written only when this is true, and reading the XML sets this when the
        /// attribute is present. XmlIgnore keeps the flag itself out of the document.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool read_onlySpecified {
            get {
                return this.read_onlyFieldSpecified;
            }
            set {
                this.read_onlyFieldSpecified = value;
            }
        }
    }
}
