namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model
{
	/// <summary>
	/// Parameter types by their typehashcode: the same members and order as the editor's
	/// Param.ParamType, which writes the ordinal.
	/// </summary>
	public enum ParamTypes
	{
		UNHANDLED,
		BYTE,
		WORD,
		DWORD,
		BIT_24,
		ARRAY,
		BITMASK,
		STRUCT_BYTE,
		ENUM,
		ENUM_ARRAY,
		MULTI_ARRAY,
		CONST,
		VARIANT,
		VARIANT_GROUP,
		MARKER
	}
}
