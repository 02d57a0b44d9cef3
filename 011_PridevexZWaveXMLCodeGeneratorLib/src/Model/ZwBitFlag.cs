/*
 * Maps a bitflag element that names one flag value. ParameterValue matches flagmask against a
 * whole byte in its BYTE and MULTI_ARRAY cases, but tests it as a mask in STRUCT_BYTE.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="bitflag")]
    public class ZwBitFlag : IKeyElement {
        
        private string keyField;
        
        private string flagnameField;
        
        private string flagmaskField;
        
        /// <summary>
        /// In MULTI_ARRAY decoding, flags are chosen by FindAllByKey with a key one more than a
        /// length byte read from the payload.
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
        public string flagname {
            get {
                return this.flagnameField;
            }
            set {
                this.flagnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flagmask {
            get {
                return this.flagmaskField;
            }
            set {
                this.flagmaskField = value;
            }
        }
    }
}
