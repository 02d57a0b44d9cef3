/*
 * Maps one param element, the definition that ParameterValue decodes against. Each kind of child
 * element fills its own list, and each list getter creates an empty list on first read, so none
 * returns null. Most lists are KeyLists that can be searched by byte key, while FieldEnums and
 * MultiArrays are plain lists that callers iterate. The attributes are kept as strings.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="param")]
    public class ZwParam : IKeyElement {
        
        private KeyList<ZwArrayAttrib> arrayattribs;
        
        private KeyList<ZwArrayLen> arraylens;
        
        private KeyList<ZwBit24> bit_24s;
        
        private KeyList<ZwBitField> bitfields;
        
        private KeyList<ZwBitFlag> bitflags;
        
        private KeyList<ZwBitMask> bitmasks;
        
        private KeyList<ZwConst> consts;
        
        private KeyList<ZwDWord> dwords;
        
        private KeyList<ZwEnum> enums;
        
        private System.Collections.Generic.List<ZwFieldEnum> fieldenums;
        
        private System.Collections.Generic.List<ZwMultiArray> multi_arrays;
        
        private KeyList<ZwParamDescLoc> paramdesclocs;
        
        private KeyList<ZwValueAttrib> valueattribs;
        
        private KeyList<ZwVariant> variants;
        
        private KeyList<ZwWord> words;
        
        private string keyField;
        
        private string nameField;
        
        private string typeField;
        
        private string typehashcodeField;
        
        private string commentField;
        
        private string encaptypeField;
        
        /// <summary>
        /// Child elements sit directly under param with no wrapping element, and each typeof names
        /// the class that the element name maps to.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("arrayattrib", typeof(ZwArrayAttrib))]
        public KeyList<ZwArrayAttrib> ArrayAttribs {
            get {
                if (this.arrayattribs == null) {
                    this.arrayattribs = new KeyList<ZwArrayAttrib>();
                }
                return this.arrayattribs;
            }
            // A list assigned here is stored as the same reference, so later changes made through
            // either reference show in both.
            set {
                this.arrayattribs = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("arraylen", typeof(ZwArrayLen))]
        public KeyList<ZwArrayLen> ArrayLens {
            get {
                if (this.arraylens == null) {
                    this.arraylens = new KeyList<ZwArrayLen>();
                }
                return this.arraylens;
            }
            set {
                this.arraylens = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bit_24", typeof(ZwBit24))]
        public KeyList<ZwBit24> Bit_24s {
            get {
                if (this.bit_24s == null) {
                    this.bit_24s = new KeyList<ZwBit24>();
                }
                return this.bit_24s;
            }
            set {
                this.bit_24s = value;
            }
        }
        
        /// <summary>
        /// Feeds ParameterValue's STRUCT_BYTE output: one line per field, each computed from the
        /// first value byte.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("bitfield", typeof(ZwBitField))]
        public KeyList<ZwBitField> BitFields {
            get {
                if (this.bitfields == null) {
                    this.bitfields = new KeyList<ZwBitField>();
                }
                return this.bitfields;
            }
            set {
                this.bitfields = value;
            }
        }
        
        /// <summary>
        /// Read by the BYTE case, which needs a flag mask equal to the whole byte, and by
        /// STRUCT_BYTE, which prints True or False for each flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("bitflag", typeof(ZwBitFlag))]
        public KeyList<ZwBitFlag> BitFlags {
            get {
                if (this.bitflags == null) {
                    this.bitflags = new KeyList<ZwBitFlag>();
                }
                return this.bitflags;
            }
            set {
                this.bitflags = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bitmask", typeof(ZwBitMask))]
        public KeyList<ZwBitMask> BitMasks {
            get {
                if (this.bitmasks == null) {
                    this.bitmasks = new KeyList<ZwBitMask>();
                }
                return this.bitmasks;
            }
            set {
                this.bitmasks = value;
            }
        }
        
        /// <summary>
        /// ParameterValue's CONST case names a byte with the first entry here whose flagmask equals
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("const", typeof(ZwConst))]
        public KeyList<ZwConst> Consts {
            get {
                if (this.consts == null) {
                    this.consts = new KeyList<ZwConst>();
                }
                return this.consts;
            }
            set {
                this.consts = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dword", typeof(ZwDWord))]
        public KeyList<ZwDWord> DWords {
            get {
                if (this.dwords == null) {
                    this.dwords = new KeyList<ZwDWord>();
                }
                return this.dwords;
            }
            set {
                this.dwords = value;
            }
        }
        
        /// <summary>
        /// Supplies names for ENUM, which looks up only the first value byte, and for ENUM_ARRAY,
        /// which looks up every byte.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("enum", typeof(ZwEnum))]
        public KeyList<ZwEnum> Enums {
            get {
                if (this.enums == null) {
                    this.enums = new KeyList<ZwEnum>();
                }
                return this.enums;
            }
            set {
                this.enums = value;
            }
        }
        
        /// <summary>
        /// A plain List, so FindByKey is not available here. STRUCT_BYTE iterates it to print one
        /// line per field enum.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("fieldenum", typeof(ZwFieldEnum))]
        public System.Collections.Generic.List<ZwFieldEnum> FieldEnums {
            get {
                if (this.fieldenums == null) {
                    this.fieldenums = new System.Collections.Generic.List<ZwFieldEnum>();
                }
                return this.fieldenums;
            }
            set {
                this.fieldenums = value;
            }
        }
        
        /// <summary>
        /// Also a plain List. MULTI_ARRAY decoding scans it in order, taking paramstart from the
        /// first entry with a paramdescloc keyed 0, and taking bit flags from the first entry that
        /// has any with the wanted key.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("multi_array", typeof(ZwMultiArray))]
        public System.Collections.Generic.List<ZwMultiArray> MultiArrays {
            get {
                if (this.multi_arrays == null) {
                    this.multi_arrays = new System.Collections.Generic.List<ZwMultiArray>();
                }
                return this.multi_arrays;
            }
            set {
                this.multi_arrays = value;
            }
        }
        
        /// <summary>
        /// Kept apart from the paramdescloc lists inside each multi array, and the MULTI_ARRAY case
        /// reads only those inner lists.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("paramdescloc", typeof(ZwParamDescLoc))]
        public KeyList<ZwParamDescLoc> ParamDescLocs {
            get {
                if (this.paramdesclocs == null) {
                    this.paramdesclocs = new KeyList<ZwParamDescLoc>();
                }
                return this.paramdesclocs;
            }
            set {
                this.paramdesclocs = value;
            }
        }
        
        /// <summary>
        /// ParameterValue's BYTE case reads only the entry at index 0 here. Its hasdefines decides
        /// whether bit flag names are looked up, so a BYTE parameter rendered that way needs at
        /// least one valueattrib.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("valueattrib", typeof(ZwValueAttrib))]
        public KeyList<ZwValueAttrib> ValueAttribs {
            get {
                if (this.valueattribs == null) {
                    this.valueattribs = new KeyList<ZwValueAttrib>();
                }
                return this.valueattribs;
            }
            set {
                this.valueattribs = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("variant", typeof(ZwVariant))]
        public KeyList<ZwVariant> Variants {
            get {
                if (this.variants == null) {
                    this.variants = new KeyList<ZwVariant>();
                }
                return this.variants;
            }
            set {
                this.variants = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("word", typeof(ZwWord))]
        public KeyList<ZwWord> Words {
            get {
                if (this.words == null) {
                    this.words = new KeyList<ZwWord>();
                }
                return this.words;
            }
            set {
                this.words = value;
            }
        }
        
        /// <summary>
        /// Converter.GetByte turns this key into the byte that Params.FindByKey compares when it
        /// searches a command's parameters.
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Kept as raw text. ParameterValue takes its kind from its own ParameterType property, not
        /// from this string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string encaptype {
            get {
                return this.encaptypeField;
            }
            set {
                this.encaptypeField = value;
            }
        }
    }
}
