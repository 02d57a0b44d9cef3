/*
 * Models one command parameter: it loads its type, attributes and child fields from a "param" XML
 * element, or builds them through the SetAs* methods, and writes them back out with WriteXML. All
 * type-specific data lives in fieldList as ParamField objects, whose FieldName decides which
 * helper reads or changes them. The size, bit-range, hex-display and ASCII helpers each search
 * that list for the first field with a matching name. Change state is shared with the fields:
 * HasChanged, ResetChanged and SetChangedAll all recurse into them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

namespace EvbeTra
{
	public class Param : ZWClass
	{
		/// <summary>
		/// The numeric value of each member is written as "typehashcode" and read back by a cast,
		/// so reordering or inserting members changes how saved files load; VARIANT_GROUP is 13,
		/// the same value VariantGroup writes.
		/// </summary>
		public enum ParamType {UNHANDLED,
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
		                       MARKER}
		
		public ParamType paramType;
		
		/// <summary>
		/// Holds only ParamField objects; the comparers below cast every element to ParamField.
		/// </summary>
		public ArrayList fieldList;
		
		public int optionalMask;
		/// <summary>
		/// -1 marks a parameter that is not optional; WriteXML writes neither optionaloffs nor
		/// optionalmask while it stays negative.
		/// </summary>
		public int optionalOffset = -1;

		public bool encapsulated;
		/// <summary>
		/// Written only when nonzero, so a zero mask and a missing attribute load the same way.
		/// </summary>
		public byte cmdMask;

		/// <summary>
		/// Input record for the SetAs* builders; firstBit and lastBit are 1-based bit numbers, so
		/// bit 1 is the lowest bit.
		/// </summary>
		public struct DefineField
		{
			public string name;
			public int value;
			public int firstBit;
			public int lastBit;
			public bool useFieldEnums;
			public int possibleFieldEnums;
			public ArrayList fieldEnums;
		}

		/// <summary>
		/// Orders fields by ascending key; ArrayList.Sort is not stable, so the order of fields
		/// with equal keys is not guaranteed.
		/// </summary>
		public class CompareKeyFields : IComparer 
		{
			int IComparer.Compare( Object x, Object y )
			{
				if (((ParamField)x).key < ((ParamField)y).key)
					return -1;
				if (((ParamField)x).key > ((ParamField)y).key)
					return 1;
				return 0;
			}
		}

		/// <summary>
		/// Orders fields by ascending mask, which for STRUCT_BYTE places the lower bit ranges
		/// first.
		/// </summary>
		public class CompareMaskFields : IComparer 
		{
			int IComparer.Compare( Object x, Object y )
			{
				if (((ParamField)x).mask < ((ParamField)y).mask)
					return -1;
				if (((ParamField)x).mask > ((ParamField)y).mask)
					return 1;
				return 0;
			}
		}

		/// <summary>
		/// Starts as an empty BYTE parameter so that one SetAs* call can fill it in.
		/// </summary>
		public Param(ZWClass parent)
		{
			this.parent = parent;
			classType = ClassType.Param;
	
			fieldList = new ArrayList();
			paramType = ParamType.BYTE;
		}
		
		/// <summary>
		/// Reads the attributes first, because the type they set decides which child elements are
		/// accepted as fields.
		/// </summary>
		public Param(ZWClass parent, XmlNode xmlNode)
		{
			this.parent = parent;
			classType = ClassType.Param;
	
			fieldList = new ArrayList();
			paramType = ParamType.BYTE;
			
			bool keyExists = false;
			bool typeExists = false;
			
			foreach(XmlAttribute xa in xmlNode.Attributes)
			{
				switch(xa.Name.ToLower())
				{
					case "key":
						key = ConvertHexOrDec(xa.Value);
						keyExists = true;
						break;
					case "type":
						// Whichever of "type" and "typehashcode" comes first in attribute order
						// wins, and the later one is ignored.
						if(!typeExists)
						{
							switch(xa.Value)
							{
								case "BYTE":
									paramType = ParamType.BYTE;
									break;
								case "WORD":
									paramType = ParamType.WORD;
									break;
								case "DWORD":
									paramType = ParamType.DWORD;
									break;
								case "BIT_24":
									paramType = ParamType.BIT_24;
									break;
								case "ARRAY":
									paramType = ParamType.ARRAY;
									break;
								case "BITMASK":
									paramType = ParamType.BITMASK;
									break;
								case "STRUCT_BYTE":
									paramType = ParamType.STRUCT_BYTE;
									break;
								case "ENUM":
									paramType = ParamType.ENUM;
									break;
								case "ENUM_ARRAY":
									paramType = ParamType.ENUM_ARRAY;
									break;
								case "MULTI_ARRAY":
									paramType = ParamType.MULTI_ARRAY;
									break;
								case "CONST":
									paramType = ParamType.CONST;
									break;
								case "MARKER":
									paramType = ParamType.MARKER;
									break;
								case "VARIANT":
									paramType = ParamType.VARIANT;
									break;
								case "VARIANT_GROUP":
									paramType = ParamType.VARIANT_GROUP;
									break;
								// An unknown name still counts as a type, so the load goes ahead,
								// but no case below matches UNHANDLED and every child is logged as
								// a wrong field.
								default:
									paramType = ParamType.UNHANDLED;
									break;
							}
							typeExists = true;
						}
						break;
					case "typehashcode":
						if(!typeExists)
						{
							// The number is cast without a range check, so a value with no enum
							// member is kept as is and also accepts no children.
							paramType = (ParamType)ConvertHexOrDec(xa.Value);
							typeExists = true;
						}
						break;
					case "name":
						name = xa.Value;
						break;
					case "comment":
						comment = xa.Value;
						break;
					case "optionaloffs":
						optionalOffset = ConvertHexOrDec(xa.Value);
						break;
					case "optionalmask":
						optionalMask = ConvertHexOrDec(xa.Value);
						break;
					case "encapsulated":
						encapsulated = ConvertBoolean(xa.Value);
						break;
					case "cmd_mask":
						cmdMask = (byte) ConvertHexOrDec(xa.Value);
						break;
				}
			}
			
			// Without both a key and a type no child fields are read at all; only one error line
			// with the raw XML is logged.
			if(keyExists && typeExists)
			{
				foreach(XmlNode xn in xmlNode.ChildNodes)
				{
					bool valid = false;
					
					switch (paramType)
					{
						case ParamType.BYTE:
							if(xn.Name.ToLower() == "bitflag" || xn.Name.ToLower() == "valueattrib")
							{
								valid = true;
							}
							break;
						case ParamType.WORD:
							if(xn.Name.ToLower() == "word")
							{
								valid = true;
							}
							break;
						case ParamType.DWORD:
							if(xn.Name.ToLower() == "dword")
							{
								valid = true;
							}
							break;
						case ParamType.BIT_24:
							if(xn.Name.ToLower() == "bit_24")
							{
								valid = true;
							}
							break;
						case ParamType.ARRAY:
							if(xn.Name.ToLower() == "arrayattrib" || xn.Name.ToLower() == "arraylen")
							{
								valid = true;
							}
							break;
						case ParamType.BITMASK:
							if(xn.Name.ToLower() == "bitmask")
							{
								valid = true;
							}
							break;
						case ParamType.STRUCT_BYTE:
							if(xn.Name.ToLower() == "bitflag" || xn.Name.ToLower() == "bitfield" || xn.Name.ToLower() == "fieldenum" || xn.Name.ToLower() == "multiarrayfield")
							{
								valid = true;
							}
							break;
						case ParamType.ENUM:
							if(xn.Name.ToLower() == "enum" || xn.Name.ToLower() == "valueattrib")
							{
								valid = true;
							}
							break;
						case ParamType.ENUM_ARRAY:
							if(xn.Name.ToLower() == "enum")
							{
								valid = true;
							}
							break;
						case ParamType.MULTI_ARRAY:
							if(xn.Name.ToLower() == "multi_array")
							{
								valid = true;
							}
							break;
						case ParamType.CONST:
							if(xn.Name.ToLower() == "const")
							{
								valid = true;
							}
							break;
						// MARKER accepts "const" children, the same as CONST.
						case ParamType.MARKER:
							if(xn.Name.ToLower() == "const")
							{
								valid = true;
							}
							break;
						case ParamType.VARIANT:
							if(xn.Name.ToLower() == "variant")
							{
								valid = true;
							}
							break;
						// Every child element is accepted, whatever its name.
						case ParamType.VARIANT_GROUP:
							valid = true;
							break;
					}
					
					if(valid)
					{
						ParamField inputField = new ParamField(this, xn);
						this.fieldList.Add(inputField);
					}
					else
					{
						// A rejected child is logged and skipped, not thrown, so loading goes on
						// with the rest.
						string errMsg = string.Format(Properties.Resources.OpenErrorWrongField, Key + 1, Parent.GetTreeText(), Parent.Parent.GetTreeText());
						SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, errMsg);
					}
				}
				
				// Key-based types are sorted by key and STRUCT_BYTE by mask; the other types keep
				// the document order of their fields.
				if(paramType == ParamType.ENUM || paramType == ParamType.ENUM_ARRAY  || paramType == ParamType.BYTE || paramType == ParamType.CONST || paramType == ParamType.MARKER || paramType == ParamType.MULTI_ARRAY)
				{
					CompareKeyFields rn = new CompareKeyFields();
					fieldList.Sort(rn);
				}
				else if(paramType == ParamType.STRUCT_BYTE)
				{
					CompareMaskFields rn = new CompareMaskFields();
					fieldList.Sort(rn);
				}
			}
			else
			{
				string errMsg = string.Format(Properties.Resources.OpenErrorParam, xmlNode.OuterXml);
				SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, errMsg);
			}
		}
		
		/// <summary>
		/// Copies every attribute and makes a new ParamField from each source field with this copy
		/// as its parent, so editing the copy's fields leaves the source list alone.
		/// </summary>
		public Param(ZWClass parent, Param parm)
		{
			classType = ClassType.Param;
	
			fieldList = new ArrayList();

			this.parent = parent;
			key = parm.key;
			name = parm.name;
			comment = parm.comment;
			paramType = parm.paramType;
			changed = parm.changed;
			optionalMask = parm.optionalMask;
			optionalOffset = parm.optionalOffset;
			encapsulated = parm.encapsulated;

			cmdMask = parm.cmdMask;

			foreach(ParamField pf in parm.FieldList)
			{
				ParamField inputField = new ParamField(this, pf);
				fieldList.Add(inputField);
			}
		}
		
		/// <summary>
		/// True when this parameter's own flag is set or any field reports a change.
		/// </summary>
		public override bool HasChanged()
		{
			bool temp = false;
			
			if(changed)
			{
				temp = true;
			}
			
			foreach(ParamField pf in fieldList)
			{
				if(pf.HasChanged())
				{
					temp = true;
					break;
				}
			}
			
			return temp;
		}
		
		/// <summary>
		/// Clears the flag here and in every field.
		/// </summary>
		public override void ResetChanged()
		{
			changed = false;
			
			foreach(ParamField pf in fieldList)
			{
				pf.ResetChanged();
			}
		}
		
		/// <summary>
		/// Sets the flag here and in every field.
		/// </summary>
		public override void SetChangedAll()
		{
			changed = true;
			
			foreach(ParamField pf in fieldList)
			{
				pf.SetChangedAll();
			}
		}
		
		public override bool IsReadOnly()
		{
			return parent.IsReadOnly();
		}
		
		public override string GetEditorText()
		{
			return parent.GetEditorText();
		}
		
		/// <summary>
		/// Writes both "type" and "typehashcode"; because "type" comes first, a reload takes the
		/// type from its name.
		/// </summary>
		public void WriteXML(ref XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("param");
			xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
			xmlWriter.WriteAttributeString("name", name);
			xmlWriter.WriteAttributeString("type", paramType.ToString());
			xmlWriter.WriteAttributeString("typehashcode", string.Format("0x{0:X2}", Convert.ToInt32(paramType)));
			xmlWriter.WriteAttributeString("comment", comment);
			
			if(optionalOffset >= 0)
			{
				xmlWriter.WriteAttributeString("optionaloffs", string.Format("0x{0:X2}", optionalOffset));
				xmlWriter.WriteAttributeString("optionalmask", string.Format("0x{0:X2}", optionalMask));
			}
			
			if (encapsulated)
				xmlWriter.WriteAttributeString("encapsulated", encapsulated.ToString());

			if (cmdMask > 0)
				xmlWriter.WriteAttributeString("cmd_mask", string.Format("0x{0:X2}", cmdMask));

			foreach(ParamField field in fieldList)
			{
				field.WriteXML(ref xmlWriter);
			}
			
			xmlWriter.WriteEndElement();
			
			// Only this object's own flag is cleared here; the fields handle their own state in
			// their WriteXML.
			changed = false;
		}

		public override int GetImageIndex()
		{
			// Read-only state is taken from the grandparent here, while IsReadOnly asks the direct
			// parent.
			return ZWDefines.ImgCmdData + (HasChanged() ? ZWDefines.ImgChanged : 0) + (parent.parent.IsReadOnly() ? ZWDefines.ImgRO : 0);
		}

		/// <summary>
		/// Each SetAs* method sets the type and appends fields to fieldList without clearing it, so
		/// it expects an empty list.
		/// </summary>
		public void SetAsBYTE(bool showhex)
		{
			this.paramType = ParamType.BYTE;
			ParamField pf = new ParamField(this);
			pf.FieldName = "valueattrib";
			pf.Key = 0;
			pf.Showhex = showhex;
			pf.Hasdefines = false;
			fieldList.Add(pf);
		}

		/// <summary>
		/// The first field, valueattrib, gets key 0 and each define becomes a bitflag with keys 1,
		/// 2, ... in list order; its Mask holds the define's value.
		/// </summary>
		public void SetAsBYTEWithDefines(bool showhex, ArrayList defines)
		{
			int key = 0;
			this.paramType = ParamType.BYTE;
			ParamField pf;
			pf = new ParamField(this);
			pf.FieldName = "valueattrib";
			pf.Key = key++;
			pf.Showhex = showhex;
			pf.Hasdefines = true;
			fieldList.Add(pf);

			foreach(DefineField def in defines)
			{
				pf = new ParamField(this);
				pf.FieldName = "bitflag";
				pf.Key = key++;
				pf.Name = def.name;
				pf.Mask = def.value;
				fieldList.Add(pf);
			}
		}

		public void SetAsWORD(bool showhex)
		{
			this.paramType = ParamType.WORD;
			ParamField pf = new ParamField(this);
			pf.FieldName = "word";
			pf.Key = 0;
			pf.Showhex = showhex;
			pf.Hasdefines = false;
			fieldList.Add(pf);
		}

		public void SetAsBIT_24(bool showhex)
		{
			this.paramType = ParamType.BIT_24;
			ParamField pf = new ParamField(this);
			pf.FieldName = "bit_24";
			pf.Key = 0;
			pf.Showhex = showhex;
			pf.Hasdefines = false;
			fieldList.Add(pf);
		}

		public void SetAsDWORD(bool showhex)
		{
			this.paramType = ParamType.DWORD;
			ParamField pf = new ParamField(this);
			pf.FieldName = "dword";
			pf.Key = 0;
			pf.Showhex = showhex;
			pf.Hasdefines = false;
			fieldList.Add(pf);
		}

		/// <summary>
		/// Each constant becomes a "const" field with keys from 0 and its value stored as Mask.
		/// </summary>
		public void SetAsCONST(ArrayList consts)
		{
			int key = 0;
			this.paramType = ParamType.CONST;
			ParamField pf = new ParamField(this);

			foreach(DefineField def in consts)
			{
				pf = new ParamField(this);
				pf.FieldName = "const";
				pf.Key = key++;
				pf.Name = def.name;
				pf.Mask = def.value;
				fieldList.Add(pf);
			}
		}

		/// <summary>
		/// Builds the same fields as SetAsCONST, differing only in the type it records.
		/// </summary>
		public void SetAsMARKER(ArrayList consts)
		{
			int key = 0;
			this.paramType = ParamType.MARKER;
			ParamField pf = new ParamField(this);

			foreach(DefineField def in consts)
			{
				pf = new ParamField(this);
				pf.FieldName = "const";
				pf.Key = key++;
				pf.Name = def.name;
				pf.Mask = def.value;
				fieldList.Add(pf);
			}
		}

		/// <summary>
		/// A single-bit field becomes a bitflag; a wider range becomes a fieldenum when it has enum
		/// names, otherwise a bitfield with a mask and a shift.
		/// </summary>
		public void SetAsSTRUCT_BYTE(List<DefineField> bitFields)
		{
			int key = 0;
			this.paramType = ParamType.STRUCT_BYTE;
			ParamField pf;

			foreach(DefineField def in bitFields)
			{
				pf = new ParamField(this);

				if(def.firstBit == def.lastBit)
				{
					pf.FieldName = "bitflag";
					pf.Key = key++;
					pf.Name = def.name;
					// Converts the 1-based bit number to a mask: firstBit 3 gives 2^2 = 4.
					pf.Mask = (int)Math.Pow((double)2, (double)(def.firstBit - 1));
				}
				else
				{
					// When useFieldEnums is set but the list is empty, the range falls back to a
					// plain bitfield.
					if(def.useFieldEnums && def.fieldEnums.Count > 0)
					{
						pf.FieldName = "fieldenum";

						foreach(string name in def.fieldEnums)
						{
							pf.FieldenumList.Add(name);
						}
					}
					else
					{
						pf.FieldName = "bitfield";
					}

					pf.Key = key++;
					pf.Name = def.name;
					pf.Mask = 0;
					// Sets one mask bit for each 1-based bit in the range: firstBit 3 to lastBit 5
					// gives 4 + 8 + 16 = 28.
					for(int i = def.firstBit; i <= def.lastBit; i++) pf.Mask += (int)Math.Pow((double)2, (double)(i - 1));
					pf.Shifter = 0;
					// The loop leaves Shifter at firstBit - 1, the shift that moves the range down
					// to bit 0: 2 for firstBit 3.
					for(int i = def.firstBit - 1; i > 0; i--) pf.Shifter++;
				}

				fieldList.Add(pf);
			}
		}

		/// <summary>
		/// The single arrayattrib field stores the length and whether the content is shown as
		/// ASCII.
		/// </summary>
		public void SetAsARRAY(int len, bool is_ascii)
		{
			this.paramType = ParamType.ARRAY;
			ParamField pf = new ParamField(this);
			pf.FieldName = "arrayattrib";
			pf.Len = len;
			pf.IsAscii = is_ascii;
			fieldList.Add(pf);
		}

		/// <summary>
		/// Describes where a variant's length comes from, as a byte offset inside the parameter
		/// data plus a 1-based bit range within that byte.
		/// </summary>
		public void SetAsVARIANT(bool lenUndeterm, int paramoffs, int sizeBit1, int sizeBit2)
		{
			this.paramType = ParamType.VARIANT;
			ParamField pf = new ParamField(this);
			pf.FieldName = "variant";

			if(lenUndeterm)
			{
				// 255 marks a length that is not known; ByteIndexOfSize skips fields with this
				// offset.
				pf.Paramoffs = 255;
				pf.Mask = 0;
				pf.Offs = 0;
			}
			else
			{
				pf.Paramoffs = paramoffs;
				pf.Mask = 0;
				// sizeBit1 1 to sizeBit2 4 gives mask 15 and Offs 0; sizeBit1 5 to sizeBit2 8
				// gives mask 240 and Offs 4.
				for(int i = sizeBit1; i <= sizeBit2; i++) pf.Mask += (int)Math.Pow((double)2, (double)(i - 1));
				pf.Offs = 0;
				for(int i = sizeBit1 - 1; i > 0; i--) pf.Offs++;
			}

			fieldList.Add(pf);
		}

		/// <summary>
		/// Builds the same offset, mask and shift as SetAsVARIANT, stored as a "bitmask" field.
		/// </summary>
		public void SetAsBITMASK(bool lenUndeterm, int paramoffs, int sizeBit1, int sizeBit2)
		{
			this.paramType = ParamType.BITMASK;
			ParamField pf = new ParamField(this);
			pf.FieldName = "bitmask";

			if(lenUndeterm)
			{
				pf.Paramoffs = 255;
				pf.Mask = 0;
				pf.Offs = 0;
			}
			else
			{
				pf.Paramoffs = paramoffs;
				pf.Mask = 0;
				for(int i = sizeBit1; i <= sizeBit2; i++) pf.Mask += (int)Math.Pow((double)2, (double)(i - 1));
				pf.Offs = 0;
				for(int i = sizeBit1 - 1; i > 0; i--) pf.Offs++;
			}

			fieldList.Add(pf);
		}

		/// <summary>
		/// Only STRUCT_BYTE parameters that have at least one field count as using bits.
		/// </summary>
		public bool UsesBits()
		{
			if(this.paramType == ParamType.STRUCT_BYTE && fieldList.Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// BYTE counts only when a bitflag exists, STRUCT_BYTE only when a fieldenum has names, and
		/// the enum and constant types whenever any field exists.
		/// </summary>
		public bool UsesDefines()
		{
			bool defines = false;

			switch(this.paramType)
			{
				case ParamType.BYTE:
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "bitflag")
							defines = true;
					}
					break;

				case ParamType.STRUCT_BYTE:
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "fieldenum" && field.FieldenumListLen > 0)
							defines = true;
					}
					break;

				case ParamType.ENUM:
				case ParamType.ENUM_ARRAY:
				case ParamType.CONST:
				case ParamType.MARKER:
					if (fieldList.Count > 0)
						defines = true;
					break;

				case ParamType.MULTI_ARRAY:
				case ParamType.VARIANT:
				case ParamType.VARIANT_GROUP:
					break;
			}

			return defines;
		}

		/// <summary>
		/// Returns the fixed size in bytes, or -1 when the size is not known from the type and
		/// fields alone.
		/// </summary>
		public int GetNumberOfBytes()
		{
			int numberOfBytes = -1;
			switch (this.paramType)
			{
				case ParamType.BYTE:
				case ParamType.STRUCT_BYTE:
				case ParamType.ENUM:
				case ParamType.CONST:
				case ParamType.MARKER:
					numberOfBytes = 1;
					break;
				case ParamType.WORD:
					numberOfBytes = 2;
					break;
				case ParamType.DWORD:
					numberOfBytes = 4;
					break;
				case ParamType.BIT_24:
					numberOfBytes = 3;
					break;
				// Takes the length of the last arrayattrib field whose Len is below 255; a length
				// of 255 leaves the result at -1.
				case ParamType.ARRAY:
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "arrayattrib" && field.Len < 255)
							numberOfBytes = field.Len;
					}
					break;
				// One byte for each "enum" field, so an ENUM_ARRAY with three enum fields gives 3.
				case ParamType.ENUM_ARRAY:
					numberOfBytes = 0;
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "enum")
							++numberOfBytes;
					}
					break;
				case ParamType.MULTI_ARRAY:
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "multi_array")
							++numberOfBytes;
					}
					break;
			}

			return numberOfBytes;
		}

		/// <summary>
		/// Scans only the low 8 bits of optionalMask and returns the lowest and highest set bit as
		/// 0-based text, while first and last come out 1-based; mask 0x0C gives first 3, last 4 and
		/// the text "2-3".
		/// </summary>
		public string GetOptionalMaskBits(out int first, out int last)
		{
			int i = 1;
			string optionalMaskBits = "";
			first = 0;
			last = 0;

			// A zero or negative mask leaves both outputs at 0 and returns an empty string.
			if(this.optionalMask > 0)
			{
				first = 1;
				while(first <= 8)
				{
					if((this.optionalMask & i) != 0)
					{
						break;
					}
					i *= 2;
					++first;
				}

				i = 128;
				last = 8;
				while(last >= 1)
				{
					if((this.optionalMask & i) != 0)
					{
						break;
					}
					i /= 2;
					--last;
				}

				// Happens when no bit in the low byte is set, for example mask 0x100: first ends
				// at 9 and last at 0, so "??" is returned and an error is logged.
				if(first > last)
				{
					optionalMaskBits = "??";
					string errMsg = string.Format(Properties.Resources.OpenErrorBitError, this.Parent.Key + 1, this.Parent.GetTreeText(), this.Parent.Parent.GetTreeText());
					SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, errMsg);
				}
				else if(first == last)
				{
					optionalMaskBits = (first - 1).ToString();
				}
				else
				{
					optionalMaskBits = string.Format("{0}-{1}", first-1, last-1);
				}
			}

			return optionalMaskBits;
		}

		/// <summary>
		/// Finds the first field of the matching kind whose Paramoffs is not 255 and returns its
		/// byte index and bit range; with no such field the index stays -1, the bits stay 1 to 8,
		/// and "??" is returned.
		/// </summary>
		public string ByteIndexOfSize(out int index, out int first, out int last)
		{
			index = -1;
			first = 1;
			last = 8;

			switch(paramType)
			{
				case ParamType.VARIANT:
					foreach(ParamField field in fieldList)
					{
						if(field.FieldName.ToLower() == "variant" && field.Paramoffs != 255)
						{
							index = field.Paramoffs;
							return field.GetBits(out first, out last);
						}
					}
					break;
				case ParamType.ARRAY:
					foreach(ParamField field in fieldList)
					{
						if(field.FieldName.ToLower() == "arraylen" && field.Paramoffs != 255)
						{
							index = field.Paramoffs;
							return field.GetBits(out first, out last);
						}
					}
					break;
				case ParamType.BITMASK:
					foreach(ParamField field in fieldList)
					{
						if(field.FieldName.ToLower() == "bitmask" && field.Paramoffs != 255)
						{
							index = field.Paramoffs;
							return field.GetBits(out first, out last);
						}
					}
					break;
			}

			return "??";
		}
		
		/// <summary>
		/// Stores the index in the first field of the matching kind, even when that field had the
		/// 255 marker; other types are left unchanged.
		/// </summary>
		public void SetByteIndexOfSize(int index)
		{
			switch(paramType)
			{
				case ParamType.VARIANT:
					foreach(ParamField field in fieldList)
					{
						if(field.FieldName.ToLower() == "variant")
						{
							field.Paramoffs = index;
							break;
						}
					}
					break;
				case ParamType.ARRAY:
					foreach (ParamField field in fieldList)
					{
						if (field.FieldName.ToLower() == "arraylen")
						{
							field.Paramoffs = index;
							break;
						}
					}
					break;
			case ParamType.BITMASK:
				foreach (ParamField field in fieldList)
				{
					if (field.FieldName.ToLower() == "bitmask")
					{
						field.Paramoffs = index;
						break;
					}
				}
				break;
			}
		}

		/// <summary>
		/// Looks at the field's FieldName and returns true when nothing matches.
		/// </summary>
		public bool IsShowHex()
		{
			// The first field that holds a plain value decides; any later matching fields are not
			// looked at.
			foreach(ParamField field in fieldList)
			{
				if(field.FieldName == "valueattrib" || field.FieldName == "word" || field.FieldName == "dword" || field.FieldName == "bit_24")
				{
					return field.Showhex;
				}
			}
			return true;
		}

		/// <summary>
		/// Changes only the first field that holds a plain value; if there is none, nothing
		/// happens.
		/// </summary>
		public void SetShowHex(bool value)
		{
			foreach(ParamField field in fieldList)
			{
				if(field.FieldName == "valueattrib" || field.FieldName == "word" || field.FieldName == "dword" || field.FieldName == "bit_24")
				{
					field.Showhex = value;
					break;
				}
			}
		}

		/// <summary>
		/// Also matches on FieldName and returns true when no arrayattrib field is found.
		/// </summary>
		public bool IsAscii()
		{
			foreach(ParamField field in fieldList)
			{
				if(field.FieldName == "arrayattrib")
				{
					return field.IsAscii;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Changes only the first arrayattrib field; with none the call has no effect.
		/// </summary>
		public void SetIsAscii(bool value)
		{
			foreach(ParamField field in fieldList)
			{
				if(field.FieldName == "arrayattrib")
				{
					field.IsAscii = value;
					break;
				}
			}
		}

		/// <summary>
		/// Returns the live list itself, so callers that change it change this parameter.
		/// </summary>
		public ArrayList FieldList
		{
			get { return fieldList; }
		}
		
		public ParamType TypeOfParam
		{
			get{return paramType;}
		}
	}
}
