/*
 * Maps one bas_dev element. XmlCommandClasses gathers these in BasicDevices, where FindByKey
 * compares the byte that Converter.GetByte derives from key. Every attribute is kept as a plain
 * string except read_only, which is a zwBoolean.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="bas_dev")]
    public class ZwBasicDevice : IKeyElement {
        
        private zwBoolean read_onlyField;
        
        private bool read_onlyFieldSpecified;
        
        private string nameField;
        
        private string keyField;
        
        private string helpField;
        
        private string commentField;
        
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
        /// Under XmlSerializer, read_only is written only when this is true, and reading sets this
        /// when the attribute is present. Otherwise read_only keeps its enum default.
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// The key must be text that Converter.GetByte accepts, or BasicDevices lookups by byte
        /// cannot find this entry.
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
        public string help {
            get {
                return this.helpField;
            }
            set {
                this.helpField = value;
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
    }
}
