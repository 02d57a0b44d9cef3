namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model {
    /// <summary>
    /// Boolean attribute value; the files hold both the schema spelling (true, false) and the one
    /// .NET writes (True, False).
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum zwBoolean {
        @false,
        @true,
        False,
        True,
    }
}
