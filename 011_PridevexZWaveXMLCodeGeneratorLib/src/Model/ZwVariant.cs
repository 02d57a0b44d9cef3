/*
 * Maps a variant element onto four string attributes and two optional zwBoolean flags, which
 * XmlSerializer reads and writes through the public properties. The strings are not parsed, so the
 * offset, mask and size offset are handed on as text. showhex and signed each pair with a
 * Specified property by the serializer's convention: a flag is written only while its Specified
 * property is true, and reading sets that property when the attribute is present.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Size descriptor of a VARIANT parameter; paramoffs 255 means the size is not given by another byte.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="variant")]
    public class ZwVariant : IKeyElement {
        private string keyField;
        
        /// <summary>
        /// Nothing here turns the value into a number, so an absent attribute leaves null rather
        /// than 255.
        /// </summary>
        private string paramoffsField;
        
        private zwBoolean showhexField;
        
        private bool showhexFieldSpecified;
        
        private zwBoolean signedField;
        
        private bool signedFieldSpecified;
        
        /// <summary>
        /// sizemask and sizeoffs are kept as text and are never applied to a byte in this class.
        /// </summary>
        private string sizemaskField;
        
        private string sizeoffsField;
        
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
        public string paramoffs {
            get {
                return this.paramoffsField;
            }
            set {
                this.paramoffsField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zwBoolean signed {
            get {
                return this.signedField;
            }
            set {
                this.signedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool signedSpecified {
            get {
                return this.signedFieldSpecified;
            }
            set {
                this.signedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sizemask {
            get {
                return this.sizemaskField;
            }
            set {
                this.sizemaskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sizeoffs {
            get {
                return this.sizeoffsField;
            }
            set {
                this.sizeoffsField = value;
            }
        }
    }
}
