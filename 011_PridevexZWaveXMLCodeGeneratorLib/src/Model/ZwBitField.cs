/*
 * Maps a bitfield element that describes one sub-field of a byte. ParameterValue's STRUCT_BYTE
 * case computes (byte & fieldmask) >> shifter, converting both with Converter.GetByte, and prints
 * the result beside fieldname.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="bitfield")]
    public class ZwBitField : IKeyElement {
        
        private string keyField;
        
        private string fieldnameField;
        
        private string fieldmaskField;
        
        private string shifterField;
        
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
        
        /// <summary>
        /// Typed as the XML Schema nonNegativeInteger but held as a string. For example, with
        /// shifter 4 and fieldmask 0x30, a byte 0x36 is shown as 03.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string shifter {
            get {
                return this.shifterField;
            }
            set {
                this.shifterField = value;
            }
        }
    }
}
