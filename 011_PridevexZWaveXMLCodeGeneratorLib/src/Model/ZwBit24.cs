/*
 * Maps a bit_24 element found under a param. It carries a string key for KeyList lookups plus two
 * optional zwBoolean flags, hasdefines and showhex.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="bit_24")]
    public class ZwBit24 : IKeyElement {
        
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
        
        /// <summary>
        /// Companion to hasdefines under XmlSerializer's Specified convention. It is true after
        /// reading when the attribute was present, and while it is false hasdefines is not written.
        /// </summary>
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
        
        /// <summary>
        /// The same convention applies to showhex, and XmlIgnore keeps both flags out of the XML.
        /// </summary>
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
