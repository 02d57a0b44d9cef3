/*
 * Groups two kinds of child elements, paramdescloc and bitflag, which XmlSerializer fills by
 * adding items to the collections the getters return. The class has no attributes or key of its
 * own, so it identifies nothing by itself and only carries the two collections.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Multi-array element: where its descriptor byte is found and the flag sets keyed by that byte.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="multi_array")]
    public class ZwMultiArray {
        private KeyList<ZwParamDescLoc> paramdesclocsField;
        
        private KeyList<ZwBitFlag> bitflagsField;
        
        [System.Xml.Serialization.XmlElementAttribute("paramdescloc")]
        public KeyList<ZwParamDescLoc> ParamDescLocs {
            get {
                // Both getters create their collection on first read, so neither returns null. A
                // multi_array with no children of one kind reads as an empty collection and does
                // not fail.
                if (this.paramdesclocsField == null) {
                    this.paramdesclocsField = new KeyList<ZwParamDescLoc>();
                }
                return this.paramdesclocsField;
            }
            set {
                this.paramdesclocsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bitflag")]
        public KeyList<ZwBitFlag> BitFlags {
            get {
                if (this.bitflagsField == null) {
                    this.bitflagsField = new KeyList<ZwBitFlag>();
                }
                return this.bitflagsField;
            }
            set {
                this.bitflagsField = value;
            }
        }
    }
}
