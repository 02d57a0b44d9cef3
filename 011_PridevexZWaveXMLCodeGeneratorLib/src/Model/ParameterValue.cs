/*
 * Holds one decoded parameter value and renders it as display text. Callers fill in the raw bytes
 * in Value, the whole byte payload in Payload (read only by the MULTI_ARRAY case), the label in
 * Text, the kind in ParameterType and the ZwParam definition in ParameterDefinition. They then
 * read StringValue, HexValue or ToStringArray. The two string properties build their text on first
 * read and cache it. ToStringArray picks a layout by ParameterType and turns bytes into names
 * using the definition's flag, enum and const lists, falling back to HexValue when no name
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model
{
	public class ParameterValue
	{
		private IKeyElement mParameterDefinition;
		private byte[] mPayload;
		private bool mHasValidValue;
		private string mStringValue;
		private string mHexValue;
		private string mNumericValue;
		private long mNumberValue;
		private byte[] mValue;
		private string mText;
		private byte mByteLength;
		private ParamTypes mParameterType;
		private List<ParameterValue> mInnerParameterValues = new List<ParameterValue>();
		private byte mStartIndex;
		private byte mOrderNo;

		public IKeyElement ParameterDefinition
		{
			get { return mParameterDefinition; }
			set { mParameterDefinition = value; }
		}

		public byte[] Payload
		{
			get { return mPayload; }
			set { mPayload = value; }
		}

		public bool HasValidValue
		{
			get { return mHasValidValue; }
			set { mHasValidValue = value; }
		}

		/// <summary>
		/// Built once, on first read, by mapping each byte to the char with the same code, so
		/// {0x41, 0x42} gives "AB". Set Value and HasValidValue before the first read, because
		/// later changes leave the cached text as it was.
		/// </summary>
		public string StringValue
		{
			get
			{
				if (mStringValue == null)
				{
					if (HasValidValue)
					{
						StringBuilder sb = new StringBuilder();

						for (int i = 0; i < mValue.Length; i++)
						{
							sb.Append(System.Convert.ToChar(mValue[i]).ToString());
						}
						mStringValue = sb.ToString();
					}
					else
					{
						mStringValue = "N/A";
					}
				}
				return mStringValue;
			}
		}

		/// <summary>
		/// Cached in the same way as StringValue. Each byte becomes two upper-case hex digits,
		/// separated by single spaces, so {0x01, 0xAB} gives "01 AB". An invalid value gives "N/A".
		/// </summary>
		public string HexValue
		{
			get
			{
				if (mHexValue == null)
				{
					if (HasValidValue)
					{
						StringBuilder sb = new StringBuilder();

						for (int i = 0; i < mValue.Length; i++)
						{
							if (i != 0) sb.Append(" ");
							sb.Append(mValue[i].ToString("X2"));
						}
						mHexValue = sb.ToString();
					}
					else
					{
						mHexValue = "N/A";
					}
				}
				return mHexValue;
			}
		}

		public string NumericValue
		{
			get { return mNumericValue; }
			set { mNumericValue = value; }
		}

		public long NumberValue
		{
			get { return mNumberValue; }
			set { mNumberValue = value; }
		}

		public byte[] Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public string Text
		{
			get { return mText; }
			set { mText = value; }
		}

		public byte ByteLength
		{
			get { return mByteLength; }
			set { mByteLength = value; }
		}

		public ParamTypes ParameterType
		{
			get { return mParameterType; }
			set { mParameterType = value; }
		}

		public List<ParameterValue> InnerParameterValues
		{
			get { return mInnerParameterValues; }
			set { mInnerParameterValues = value; }
		}

		public byte StartIndex
		{
			get { return mStartIndex; }
			set { mStartIndex = value; }
		}

		public byte OrderNo
		{
			get { return mOrderNo; }
			set { mOrderNo = value; }
		}

		/// <summary>
		/// Most types produce one "Text: value" line, and some append more lines. An invalid value
		/// gives only "Text: N/A". A valid value whose ParameterType matches no case gives an empty
		/// list.
		/// </summary>
		public List<string> ToStringArray()
		{
			List<string> returnValue = new List<string>();

			if (HasValidValue)
			{
				ZwParam param;
				bool found;
				switch (ParameterType)
				{
					case ParamTypes.BYTE:
						// The BYTE, STRUCT_BYTE, ENUM, ENUM_ARRAY, MULTI_ARRAY and CONST cases
						// cast ParameterDefinition to ZwParam, so it must be a ZwParam for these
						// types.
						param = (ZwParam)ParameterDefinition;

						// Names are looked up only when the first value attribute has hasdefines
						// set, accepting either casing of the enum member. The first bit flag
						// whose whole mask byte equals Value[0] supplies the name.
						if (param.ValueAttribs[0].hasdefines == zwBoolean.True || param.ValueAttribs[0].hasdefines == zwBoolean.@true)
						{
							found = false;
							foreach (ZwBitFlag bitFlag in param.BitFlags)
							{
								if (Converter.GetByte(bitFlag.flagmask) == Value[0])
								{
									found = true;
									returnValue.Add(string.Format("{0}: {1}", Text, bitFlag.flagname));
									break;
								}
							}
							if (!found)
							{
								returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
							}
						}
						else
						{
							returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						}
						break;
					// These types are shown as the raw hex bytes in stored order, with no numeric
					// conversion.
					case ParamTypes.WORD:
					case ParamTypes.DWORD:
					case ParamTypes.BIT_24:
						returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						break;
					case ParamTypes.ARRAY:
						returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						break;
					case ParamTypes.BITMASK:
						returnValue.Add(string.Format("{0}: {1}", Text, HexValue));

						// Becomes true once a node is written, so each later node gets a separator.
						bool anyNodeWritten = false;
						StringBuilder nodeList = new StringBuilder();
						nodeList.Append("nodes: ");
						// Byte i, bit j (least significant first) stands for node i*8 + j + 1,
						// printed with three digits, and zero bytes are skipped. For Value {0x05,
						// 0x01} the line is "nodes: 001, 003, 009".
						for (int i = 0; i < Value.Length; i++)
						{
							byte currentByte = Value[i];

							if (currentByte != 0)
							{
								byte testByte = 0x01;
								int counter = 1;
								for (int j = 0; j < 8; j++)
								{
									if ((testByte & currentByte) != 0)
									{
										if (anyNodeWritten) nodeList.Append(", ");
										nodeList.Append(((byte)(i * 8 + j + counter)).ToString("000"));
										anyNodeWritten = true;
									}
									testByte <<= 1;
								}
							}
						}
						returnValue.Add(nodeList.ToString());
						break;
					case ParamTypes.STRUCT_BYTE:
						param = (ZwParam)ParameterDefinition;
						// A null or empty Text falls back to the title "Bit Structure".
						string title = Text;
						if (string.IsNullOrEmpty(title))
						{
							title = "Bit Structure";
						}
						returnValue.Add(string.Format("{0}: {1}", title, HexValue));

						// Each field is the first value byte masked and then shifted right,
						// printed as two hex digits. For example, a mask byte of 0x30 and a shift
						// of 4 turn 0x36 into "03".
						foreach (ZwBitField bitField in param.BitFields)
						{
							string value = ((Value[0] & Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers.Converter.GetByte(bitField.fieldmask)) >> Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers.Converter.GetByte(bitField.shifter)).ToString("X2");
							returnValue.Add(string.Format("{0}: {1}", bitField.fieldname, value));
						}
						// A flag reads True when any bit of its mask is set in Value[0]. The BYTE
						// case is stricter and needs the whole byte to equal the mask.
						foreach (ZwBitFlag bitFlag in param.BitFlags)
						{
							if ((Value[0] & Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers.Converter.GetByte(bitFlag.flagmask)) != 0)
							{
								returnValue.Add(string.Format("{0}: {1}", bitFlag.flagname, "True"));
							}
							else
							{
								returnValue.Add(string.Format("{0}: {1}", bitFlag.flagname, "False"));
							}
						}
						// The value is extracted as for bit fields. The line shows the FieldEnums
						// entry at that value, or the value in hex when that entry is null.
						foreach (ZwFieldEnum fieldEnum in param.FieldEnums)
						{
							byte value = (byte)((Value[0] & Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers.Converter.GetByte(fieldEnum.fieldmask)) >> Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers.Converter.GetByte(fieldEnum.shifter));
							if (fieldEnum.FieldEnums[value] != null)
							{
								returnValue.Add(string.Format("{0}: {1}", fieldEnum.fieldname, fieldEnum.FieldEnums[value].value));
							}
							else
							{
								returnValue.Add(string.Format("{0}: {1}", fieldEnum.fieldname, value.ToString("X2")));
							}
						}
						break;
					case ParamTypes.ENUM:
						param = (ZwParam)ParameterDefinition;
						found = false;

						// The first enum whose key byte equals Value[0] gives the name, and with
						// no match the hex value is shown.
						foreach (ZwEnum zwEnum in param.Enums)
						{
							if (Converter.GetByte(zwEnum.key) == Value[0])
							{
								found = true;
								returnValue.Add(string.Format("{0}: {1}", Text, zwEnum.name));
								break;
							}
						}
						if (!found)
						{
							returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						}
						break;
					case ParamTypes.ENUM_ARRAY:
						param = (ZwParam)ParameterDefinition;

						// A header line with all the bytes in hex comes first, then one line per
						// byte: the matching enum name, or the byte in two-digit hex.
						returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						foreach (byte value in Value)
						{
							found = false;
							foreach (ZwEnum zwEnum in param.Enums)
							{
								if (Converter.GetByte(zwEnum.key) == value)
								{
									found = true;
									returnValue.Add(string.Format("{0}", zwEnum.name));
									break;
								}
							}
							if (!found)
							{
								returnValue.Add(string.Format("{0}", value.ToString("X2")));
							}
						}
						break;
					case ParamTypes.MULTI_ARRAY:
						param = (ZwParam)ParameterDefinition;

						// The first multi array that holds a paramdescloc keyed 0 supplies
						// paramstart, which is a position in Payload. The byte at that position
						// chooses which bit flags apply.
						ZwParamDescLoc paramDescLoc = null;
						foreach (ZwMultiArray multiArray in param.MultiArrays)
						{
							paramDescLoc = multiArray.ParamDescLocs.FindByKey(0);
							if (paramDescLoc != null)
							{
								break;
							}
						}

						byte lengthOfBitFlagArray = Payload[Converter.GetByte(paramDescLoc.paramstart)];
						found = false;

						// Bit flags keyed one above that Payload byte come from the first multi
						// array that has any. For example, with Payload[paramstart] = 2, flags
						// keyed 3 are searched, and the first whose whole mask equals Value[0]
						// names the value.
						List<ZwBitFlag> candidateFlags = null;
						foreach (ZwMultiArray multiArray in param.MultiArrays)
						{
							candidateFlags = multiArray.BitFlags.FindAllByKey((byte)(lengthOfBitFlagArray + 1));
							if (candidateFlags.Count > 0)
							{
								break;
							}
						}
						if (candidateFlags != null)
						{
							foreach (ZwBitFlag bitFlag in candidateFlags)
							{
								if (Converter.GetByte(bitFlag.flagmask) == Value[0])
								{
									found = true;
									returnValue.Add(string.Format("{0}: {1}", Text, bitFlag.flagname));
									break;
								}
							}
						}

						if (!found)
						{
							returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						}
						break;
					case ParamTypes.CONST:
						param = (ZwParam)ParameterDefinition;

						found = false;
						// Constants match like BYTE flags: the whole flagmask byte must equal
						// Value[0].
						foreach (ZwConst constant in param.Consts)
						{
							if (Converter.GetByte(constant.flagmask) == Value[0])
							{
								found = true;
								returnValue.Add(string.Format("{0}: {1}", Text, constant.flagname));
								break;
							}
						}
						if (!found)
						{
							returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						}
						break;
					case ParamTypes.VARIANT:
						returnValue.Add(string.Format("{0}: {1}", Text, HexValue));
						break;
					case ParamTypes.MARKER:
						returnValue.Add(string.Format("Marker: {0}", HexValue));
						break;
				}
			}
			else
			{
				returnValue.Add(string.Format("{0}: {1}", Text, "N/A"));
			}
			return returnValue;
		}
	}
}
