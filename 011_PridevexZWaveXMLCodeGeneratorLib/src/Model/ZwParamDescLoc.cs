/*
 * Maps a paramdescloc element onto four string attributes, key, param, paramdesc and paramstart.
 * XmlSerializer reads and writes them through the public properties under the same names.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Location of the descriptor byte of a multi-array parameter.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="paramdescloc")]
    public class ZwParamDescLoc : IKeyElement {
        private string keyField;
        
        /// <summary>
        /// param, paramdesc and paramstart are held as raw text. No numeric conversion or range
        /// check against the parameter list happens here, and an absent attribute leaves its
        /// property null.
        /// </summary>
        private string paramField;
        
        private string paramdescField;
        
        private string paramstartField;
        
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
        public string param {
            get {
                return this.paramField;
            }
            set {
                this.paramField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paramdesc {
            get {
                return this.paramdescField;
            }
            set {
                this.paramdescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paramstart {
            get {
                return this.paramstartField;
            }
            set {
                this.paramstartField = value;
            }
        }
    }
}
