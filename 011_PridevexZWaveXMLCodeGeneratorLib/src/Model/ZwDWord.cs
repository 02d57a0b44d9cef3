using System.Xml.Serialization;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Value attributes of a DWORD parameter: the same key, hasdefines and showhex attributes as a 24-bit parameter.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false, ElementName="dword")]
    public class ZwDWord : ZwBit24 {
    }
}
