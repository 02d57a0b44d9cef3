/*
 * Maps an enum element onto two string attributes, key and name, that XmlSerializer reads and
 * writes through the public properties. Neither value is parsed, so the key is not checked as a
 * byte here, and an absent attribute leaves its property null.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Named value of an ENUM or ENUM_ARRAY parameter; the key is the byte value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="enum")]
    public class ZwEnum : IKeyElement {
        private string keyField;
        
        private string nameField;
        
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
    }
}
