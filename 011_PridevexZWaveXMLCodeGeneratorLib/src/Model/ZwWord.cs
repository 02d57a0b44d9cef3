using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Value attributes of a WORD parameter.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="word")]
    public class ZwWord : IKeyElement {
        private string keyField;
        
        private zwBoolean hasdefinesField;
        
        private bool hasdefinesFieldSpecified;
        
        private zwBoolean showhexField;
        
        private bool showhexFieldSpecified;
        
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
        public zwBoolean hasdefines {
            get {
                return this.hasdefinesField;
            }
            set {
                this.hasdefinesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasdefinesSpecified {
            get {
                return this.hasdefinesFieldSpecified;
            }
            set {
                this.hasdefinesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zwBoolean showhex {
            get {
                return this.showhexField;
            }
            set {
                this.showhexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showhexSpecified {
            get {
                return this.showhexFieldSpecified;
            }
            set {
                this.showhexFieldSpecified = value;
            }
        }
    }
}
