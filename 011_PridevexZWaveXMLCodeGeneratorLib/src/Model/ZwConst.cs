/*
 * Holds one const element as three string attributes that XmlSerializer fills through the public
 * properties and writes back under the same names. The class does no conversion, so any numeric
 * meaning of flagmask is applied by whatever code reads it.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Named constant of a CONST or MARKER parameter; the mask is the byte value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="const")]
    public class ZwConst : IKeyElement {
        private string keyField;
        
        private string flagnameField;
        
        /// <summary>
        /// The mask is not parsed or validated here, and an absent attribute leaves it null rather
        /// than zero.
        /// </summary>
        private string flagmaskField;
        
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
