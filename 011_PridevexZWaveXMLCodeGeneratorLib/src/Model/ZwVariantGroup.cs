/*
 * Maps a variant_group element onto a list of nested param children plus eight string attributes,
 * all filled by XmlSerializer through the public properties under the property names. None of the
 * attributes is parsed, so the key, offsets, masks and type code reach callers as the text in the
 * file, and an absent attribute stays null. The serializer builds the param list by adding to the
 * collection the getter returns.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Group of parameters read from a "variant_group" element; the size fields are kept as written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="variant_group")]
    public class ZwVariantGroup : IKeyElement {
        private KeyList<ZwParam> paramsField;
        
        private string keyField;
        
        private string nameField;
        
        private string variantKeyField;
        
        /// <summary>
        /// The attribute name is the property name, paramOffs with a capital O, unlike paramoffs on
        /// the variant element. XML attribute names are case-sensitive, so a variant_group written
        /// with paramoffs leaves this property null.
        /// </summary>
        private string paramOffsField;
        
        private string sizemaskField;
        
        private string sizeoffsField;
        
        /// <summary>
        /// Holds the ParamTypes ordinal as text. No conversion to ParamTypes happens here, so a
        /// value outside that enum's range is read without error.
        /// </summary>
        private string typehashcodeField;
        
        private string commentField;
        
        [System.Xml.Serialization.XmlElementAttribute("param")]
        public KeyList<ZwParam> Params {
            get {
                // The getter is created on first read and never returns null, even after null is
                // assigned. A group with no param children reads as an empty collection.
                if (this.paramsField == null) {
                    this.paramsField = new KeyList<ZwParam>();
                }
                return this.paramsField;
            }
            set {
                this.paramsField = value;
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
        public string variantKey {
            get {
                return this.variantKeyField;
            }
            set {
                this.variantKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paramOffs {
            get {
                return this.paramOffsField;
            }
            set {
                this.paramOffsField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string typehashcode {
            get {
                return this.typehashcodeField;
            }
            set {
                this.typehashcodeField = value;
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
