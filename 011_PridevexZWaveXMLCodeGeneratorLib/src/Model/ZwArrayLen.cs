/*
 * Maps an arraylen element's attributes. paramoffs and lenoffs are parsed as signed bytes, so XML
 * values outside -128 to 127 cannot be read into them, while lenmask and key stay as strings.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="arraylen")]
    public class ZwArrayLen : IKeyElement {
        
        private sbyte paramoffsField;
        
        private sbyte lenoffsField;
        
        private string lenmaskField;
        
        private string keyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public sbyte paramoffs {
            get {
                return this.paramoffsField;
            }
            set {
                this.paramoffsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public sbyte lenoffs {
            get {
                return this.lenoffsField;
            }
            set {
                this.lenoffsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lenmask {
            get {
                return this.lenmaskField;
            }
            set {
                this.lenmaskField = value;
            }
        }
        
        /// <summary>
        /// KeyList compares Converter.GetByte of this key, which is how a parameter's ArrayLens
        /// entry is found by byte.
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
    }
}
