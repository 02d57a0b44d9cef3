/*
 * Maps a spec_dev element onto four string attributes, key, name, help and comment, which
 * XmlSerializer reads and writes through the public properties under the same names. Unlike the
 * generic device class, it carries no read-only flag and no child elements.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Specific device class of a generic device, read from a "spec_dev" element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="spec_dev")]
    public class ZwSpecDev : IKeyElement {
        private string keyField;
        
        private string nameField;
        
        /// <summary>
        /// help and comment are free text. An attribute left out of the element leaves its property
        /// null rather than empty, so code that prints these values sees null.
        /// </summary>
        private string helpField;
        
        private string commentField;
        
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
