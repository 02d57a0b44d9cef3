/*
 * Maps an arrayattrib element's attributes. len and key stay strings for later conversion,
 * is_ascii is an optional zwBoolean, and key lets a KeyList find the entry by byte through
 * Converter.GetByte.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="arrayattrib")]
    public class ZwArrayAttrib : IKeyElement {
        
        private string lenField;
        
        private string keyField;
        
        private zwBoolean is_asciiField;
        
        private bool is_asciiFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string len {
            get {
                return this.lenField;
            }
            set {
                this.lenField = value;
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
        public zwBoolean is_ascii {
            get {
                return this.is_asciiField;
            }
            set {
                this.is_asciiField = value;
            }
        }
        
        /// <summary>
        /// Follows XmlSerializer's Specified convention: reading sets this flag when is_ascii was
        /// present, and is_ascii is written only when the flag is true. XmlIgnore keeps the flag
        /// itself out of the document.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_asciiSpecified {
            get {
                return this.is_asciiFieldSpecified;
            }
            set {
                this.is_asciiFieldSpecified = value;
            }
        }
    }
}
