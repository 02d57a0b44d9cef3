/*
 * Maps one fieldenum element onto five string attributes and a list of nested fieldenum children
 * of the same class, so a single type serves both the outer field and its named values.
 * XmlSerializer fills everything through the public properties. No attribute is parsed or checked,
 * and nothing here ties a child's value to its parent's mask or shifter.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Bit field of a STRUCT_BYTE whose values are named by the nested "fieldenum" elements, one value attribute each, in value order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="fieldenum")]
    public class ZwFieldEnum : IKeyElement {
        /// <summary>
        /// The list refers back to its own class: an outer fieldenum holds its named values as
        /// inner fieldenum elements, and this class sets no limit on how deep they nest.
        /// </summary>
        private System.Collections.Generic.List<ZwFieldEnum> fieldenumsField;
        
        private string keyField;
        
        private string fieldnameField;
        
        /// <summary>
        /// fieldmask and shifter are stored as text and are never combined or applied in this
        /// class. An absent one stays null.
        /// </summary>
        private string fieldmaskField;
        
        private string shifterField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute("fieldenum")]
        public System.Collections.Generic.List<ZwFieldEnum> FieldEnums {
            get {
                // The getter never returns null, because it creates the list on first read. A
                // field with no nested values reads as an empty list, and assigning null lasts
                // only until the next read.
                if (this.fieldenumsField == null) {
                    this.fieldenumsField = new System.Collections.Generic.List<ZwFieldEnum>();
                }
                return this.fieldenumsField;
            }
            set {
                this.fieldenumsField = value;
            }
        }
        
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
        public string fieldname {
            get {
                return this.fieldnameField;
            }
            set {
                this.fieldnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldmask {
            get {
                return this.fieldmaskField;
            }
            set {
                this.fieldmaskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shifter {
            get {
                return this.shifterField;
            }
            set {
                this.shifterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
