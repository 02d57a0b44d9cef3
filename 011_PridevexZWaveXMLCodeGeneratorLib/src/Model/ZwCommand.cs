/*
 * Maps one cmd element. Its param children form Params and its variant_group children form
 * VariantGroups, both KeyLists so entries are found by byte key. Alongside them are key, name,
 * help and comment strings and an optional cmdrecursive flag. A ZwCmdClass holds these in its
 * Commands list.
 */
using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="cmd")]
    public class ZwCommand : IKeyElement {
        
        private KeyList<ZwParam> parameters;
        
        private KeyList<ZwVariantGroup> variant_groups;
        
        private string keyField;
        
        private string nameField;
        
        private string helpField;

        private string commentField;
        
        private zwBoolean cmdrecursiveField;
        
        private bool cmdrecursiveFieldSpecified;
        
		/// <summary>
		/// The typeof ties the param element name to ZwParam, and the items sit directly under cmd
		/// with no wrapper. The getter never returns null, because it creates an empty list when
		/// none is set.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("param", typeof(ZwParam))]
        public KeyList<ZwParam> Params {
            get {
                if (this.parameters == null) {
                    this.parameters = new KeyList<ZwParam>();
                }
                return this.parameters;
            }
            set {
                this.parameters = value;
            }
        }
        
        /// <summary>
        /// Works the same way for variant_group elements, which are kept in a list separate from
        /// Params.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("variant_group", typeof(ZwVariantGroup))]
        public KeyList<ZwVariantGroup> VariantGroups {
            get {
                if (this.variant_groups == null) {
                    this.variant_groups = new KeyList<ZwVariantGroup>();
                }
                return this.variant_groups;
            }
            set {
                this.variant_groups = value;
            }
        }
        
        /// <summary>
        /// Converter.GetByte turns this key into the byte that Commands.FindByKey in ZwCmdClass
        /// compares.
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
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public zwBoolean cmdrecursive {
            get {
                return this.cmdrecursiveField;
            }
            set {
                this.cmdrecursiveField = value;
            }
        }
        
        /// <summary>
        /// Under XmlSerializer's Specified convention, cmdrecursive is written only when this is
        /// true, and reading sets this when the attribute is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cmdrecursiveSpecified {
            get {
                return this.cmdrecursiveFieldSpecified;
            }
            set {
                this.cmdrecursiveFieldSpecified = value;
            }
        }
    }
}
