/*
 * Maps a gen_dev element onto string attributes, an optional read-only flag and a collection of
 * nested spec_dev children, all filled by XmlSerializer through the public properties. The child
 * collection is created on first access, so the serializer and callers can add to it without a
 * null check. The read_only attribute follows the serializer's Specified convention:
 * read_onlySpecified decides whether the flag is written, and it records whether the flag was
 * present.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Generic device class read from a "gen_dev" element, with its specific devices as child "spec_dev" elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="gen_dev")]
    public class ZwDevClass : IKeyElement {
        private KeyList<ZwSpecDev> specdevsField;
        
        private string keyField;
        
        private string nameField;
        
        private string helpField;
        
        /// <summary>
        /// Defaults to zwBoolean.@false, the enum's first member, when the attribute is absent. Any
        /// of the four spellings in zwBoolean is accepted on read, and the member that was read is
        /// written back under the same spelling.
        /// </summary>
        private zwBoolean read_onlyField;
        
        private bool read_onlyFieldSpecified;
        
        private string commentField;
        
        [System.Xml.Serialization.XmlElementAttribute("spec_dev")]
        public KeyList<ZwSpecDev> SpecDevs {
            get {
                // The getter never returns null, even after null is assigned, because the next
                // read creates a new empty list. A gen_dev element with no spec_dev children
                // therefore reads as an empty collection.
                if (this.specdevsField == null) {
                    this.specdevsField = new KeyList<ZwSpecDev>();
                }
                return this.specdevsField;
            }
            set {
                this.specdevsField = value;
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
        public zwBoolean read_only {
            get {
                return this.read_onlyField;
            }
            set {
                this.read_onlyField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML. By the serializer's naming convention it pairs
        /// with read_only, which is left off on write while this is false.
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
