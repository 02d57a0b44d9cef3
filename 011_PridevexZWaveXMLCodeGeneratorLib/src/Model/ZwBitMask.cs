/*
 * Maps a bitmask element. All four attributes are held as strings, so any conversion to numbers
 * happens where they are used; unlike ZwArrayLen, paramoffs and lenoffs are not parsed as signed
 * bytes here.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="bitmask")]
    public class ZwBitMask : IKeyElement {
        
        private string keyField;
        
        private string paramoffsField;
        
        private string lenmaskField;
        
        private string lenoffsField;
        
        /// <summary>
        /// Converter.GetByte turns this key into the byte that BitMasks.FindByKey compares.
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
        public string lenmask {
            get {
                return this.lenmaskField;
            }
            set {
                this.lenmaskField = value;
            }
        }
        
        /// <summary>
        /// Typed as the XML Schema nonNegativeInteger while being held as a string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string lenoffs {
            get {
                return this.lenoffsField;
            }
            set {
                this.lenoffsField = value;
            }
        }
    }
}
