/*
 * ParamField holds one parameter-field description taken from an XML element, and the element's
 * lowercased name (fieldName) decides which of its many attributes matter. A field is built in one
 * of three ways: with defaults, parsed from an XmlNode, or copied from another ParamField with
 * fresh lists. WriteXML writes back only the attribute subset that belongs to the field's kind and
 * clears the inherited changed flag. GetDefineValue, GetDefineName, HasPosibleDefine and GetBits
 * turn the stored mask, key, name and enum list into values for display or define output.
 * CompareKeys orders any ZWClass objects by ascending Key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace EvbeTra
{
//********************************************************************************************
	public class ParamField : ZWClass
	{
		//-----------------------------------------------------------------------------
		public string fieldName	;
		/// <summary>
		/// Defaults to 0xFF and is read from lenmask, flagmask, fieldmask or sizemask; WriteXML
		/// writes it back under whichever of those names suits the field kind, and GetBits derives
		/// the bit range from its low eight bits.
		/// </summary>
		public int mask	;
		public int shifter	;
		/// <summary>
		/// Read from either lenoffs or sizeoffs; arraylen and bitmask write it as lenoffs, while
		/// variant and variant_group write it as sizeoffs.
		/// </summary>
		public int offs	;
		public int len	;
		/// <summary>
		/// The constructors start showhex and signed at true and the other flags here at false.
		/// </summary>
		public bool is_ascii	;
		public bool hasdefines	;
		public bool showhex	;
		public bool signed	;

		//--Multi_Array----------------------------------------------------------------
		public struct MultiArrayElement
		{
			/// <summary>
			/// Holds the child element's lowercased name; when writing, "bitflag" selects the
			/// flagname/flagmask attributes and any other name selects param/paramdesc/paramstart.
			/// </summary>
			public string fieldName;
			public int key;
			public string name;
			public int mask;
			public int param;
			public int paramstart;
			public int paramdesc;
		}
		//-----------------------------------------------------------------------------
		public int param;				// command_info

		//--Variant - VariantGroup-----------------------------------------------------
		public int paramoffs;
		
		//--ParamDesc------------------------------------------------------------------
		public int paramstart;
		public int paramdesc;

		//--CmdRecursive---------------------------------------------------------------
		public bool cmdrecursive;
		public string encaptype;
		public int variantkey;

		//--Fieldenum------------------------------------------------------------------
		public ArrayList fieldenumList;

		/// <summary>
		/// Holds boxed MultiArrayElement values and is filled only when fieldName is "multi_array".
		/// </summary>
		public ArrayList multiArrayList;
		//-----------------------------------------------------------------------------

		public ParamField(ZWClass parent)
		{
			this.parent = parent;
			classType = ClassType.ParamField;
  			fieldenumList = new ArrayList();
  			multiArrayList = new ArrayList();
			shifter = offs = len = paramoffs = paramstart = paramdesc = variantkey = 0;
			mask = param = 0xFF;
			is_ascii = hasdefines = cmdrecursive = false;
			showhex = signed = true;
			encaptype = "";
		}
		//****************************************************************


		public ParamField(ZWClass parent, XmlNode xmlNode)
		{
			this.parent = parent;
			classType = ClassType.ParamField;
  			fieldenumList = new ArrayList();
  			multiArrayList = new ArrayList();
			// Lowercasing lets the case-sensitive string switches in WriteXML and the define
			// methods match element names written in any case.
			fieldName = xmlNode.Name.ToLower();
			shifter = offs = len = paramoffs = paramstart = paramdesc = variantkey = 0;
			mask = param = 0xFF;
			is_ascii = hasdefines = cmdrecursive = false;
			showhex = signed = true;
			encaptype = "";

			// Attribute names are compared in lowercase and unknown ones are ignored. Several
			// aliases feed one field, so if an element has both flagmask="0x01" and
			// fieldmask="0x02", the one that comes later in the attribute list wins.
			foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
			{
				switch (xmlAttribute.Name.ToLower())
				{
					case "key":
						key = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "name":
					case "flagname":
					case "fieldname":
						name = xmlAttribute.Value;
						break;
					case "lenmask":
					case "flagmask":
					case "fieldmask":
					case "sizemask":
						mask = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "shifter":
						shifter = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "lenoffs":
					case "sizeoffs":
						offs = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "len":
						len = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "is_ascii":
						is_ascii = ConvertBoolean(xmlAttribute.Value);
						break;
					case "hasdefines":
						hasdefines = ConvertBoolean(xmlAttribute.Value);
						break;
					case "showhex":
						showhex = ConvertBoolean(xmlAttribute.Value);
						break;
					case "signed":
						signed = ConvertBoolean(xmlAttribute.Value);
						break;
					case "param":
						param = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "paramoffs":
						paramoffs = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "paramstart":
						paramstart = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "paramdesc":
						paramdesc = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "cmdrecursive":
						cmdrecursive = ConvertBoolean(xmlAttribute.Value);
						break;
					case "encaptype":
						encaptype = xmlAttribute.Value;
						break;
					case "variantkey":
						variantkey = ConvertHexOrDec(xmlAttribute.Value);
						break;
					case "comment":
						comment = xmlAttribute.Value;
						break;
				}
			}

			// For a fieldenum field, each child named fieldenum adds its first "value" attribute
			// to the list. A child with no value adds nothing, so the later entries move down one
			// index.
			if (fieldName == "fieldenum")
			{
				foreach (XmlNode xmlNodeNr3 in xmlNode.ChildNodes)
				{
					if (xmlNodeNr3.Name.ToLower() == "fieldenum")
					{
						foreach (XmlAttribute xmlAttribute in xmlNodeNr3.Attributes)
						{
							if (xmlAttribute.Name.ToLower() == "value")
							{
								fieldenumList.Add(xmlAttribute.Value);
								break;
							}
						}
					}
				}
			}
			else if (fieldName == "multi_array")
			{
				foreach (XmlNode xmlNodeNr3 in xmlNode.ChildNodes)
				{
					// Every child element becomes an element; comment or whitespace nodes are skipped;
					// attributes not listed below leave the struct fields at 0 or null.
					if (xmlNodeNr3.NodeType != XmlNodeType.Element)
						continue;
					// Struct fields not set by a listed attribute keep their defaults: 0 for the
					// ints and null for the strings.
					MultiArrayElement multiArrayElement = new MultiArrayElement();;
					multiArrayElement.fieldName = xmlNodeNr3.Name.ToLower();
					foreach (XmlAttribute xmlAttribute in xmlNodeNr3.Attributes)
					{
						switch (xmlAttribute.Name.ToLower())
						{
							case "key":
								multiArrayElement.key = ConvertHexOrDec(xmlAttribute.Value);
								// The field's own key is overwritten by each child that has a key,
								// so after the loop it holds the key of the last such child.
								key = multiArrayElement.key;
								break;
							case "flagname":
								multiArrayElement.name = xmlAttribute.Value;
								break;
							case "flagmask":
								multiArrayElement.mask = ConvertHexOrDec(xmlAttribute.Value);
								break;
							case "param":
								multiArrayElement.param = ConvertHexOrDec(xmlAttribute.Value);
								break;
							case "paramstart":
								multiArrayElement.paramstart = ConvertHexOrDec(xmlAttribute.Value);
								break;
							case "paramdesc":
								multiArrayElement.paramdesc = ConvertHexOrDec(xmlAttribute.Value);
								break;
						}
					}
					// Adding boxes a copy of the struct, so the list entry is independent of the
					// local variable.
					multiArrayList.Add(multiArrayElement);
				}
			}
		}

		//****************************************************************
		
		public ParamField(ZWClass parent, ParamField pf)
		{
			// Copies every value from pf but builds new ArrayLists, so adding to or removing from
			// one object's lists does not affect the other.
			classType = ClassType.ParamField;
  			fieldenumList = new ArrayList();
  			multiArrayList = new ArrayList();

			this.parent = parent;
			key = pf.key;
			name = pf.name;
			comment = pf.comment;
			fieldName = pf.fieldName	;
			mask = pf.mask	;
			shifter = pf.shifter	;
			offs = pf.offs	;
			len = pf.len	;
			is_ascii = pf.is_ascii	;
			hasdefines = pf.hasdefines	;
			showhex = pf.showhex	;
			signed = pf.signed	;
			param = pf.param;				// command_info
			paramoffs = pf.paramoffs;
			paramstart = pf.paramstart;
			paramdesc = pf.paramdesc;
			cmdrecursive = pf.cmdrecursive;
			encaptype = pf.encaptype;
			variantkey = pf.variantkey;
						
			foreach (string str in pf.fieldenumList)
				fieldenumList.Add(str);
			foreach (MultiArrayElement mae in pf.multiArrayList)
			{
				MultiArrayElement multiArrayElement= new MultiArrayElement();
				multiArrayElement.fieldName = mae.fieldName;
				multiArrayElement.key = mae.key;
				multiArrayElement.name = mae.name;
				multiArrayElement.mask = mae.mask;
				multiArrayElement.param = mae.param;
				multiArrayElement.paramstart = mae.paramstart;
				multiArrayElement.paramdesc = mae.paramdesc;
				multiArrayList.Add(multiArrayElement);
			}
			// The copy keeps the source's changed state instead of starting out unchanged.
			changed = pf.changed;
		}

		//****************************************************************




		//****************************************************************
		public override string GetEditorText()
		{
			//ParamField
			//readonly
			return "";
		}


		//****************************************************************
		public void WriteXML(ref XmlWriter xmlWriter)
		{
			//ParamField
			xmlWriter.WriteStartElement(fieldName);
			// Only the attributes listed for each kind are written, and any other fieldName gives
			// an empty element. Keys and masks are written as 0x plus at least two uppercase hex
			// digits: key 10 becomes "0x0A" and 300 becomes "0x12C". Booleans are written with
			// ToString as "True" or "False".
			switch (fieldName)
			{
				case "arrayattrib":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("is_ascii", is_ascii.ToString());
					xmlWriter.WriteAttributeString("len", len.ToString());
					break;
				
				case "arraylen":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("lenmask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("lenoffs", offs.ToString());
					xmlWriter.WriteAttributeString("paramoffs", paramoffs.ToString());
					break;
				
				case "bitfield":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("fieldname", name);
					xmlWriter.WriteAttributeString("fieldmask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("shifter", shifter.ToString());
					break;
				
				case "bitflag":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("flagname", name);
					xmlWriter.WriteAttributeString("flagmask", string.Format("0x{0:X2}", mask));
					break;
				
				case "bitmask":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("paramoffs", paramoffs.ToString());
					xmlWriter.WriteAttributeString("lenmask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("lenoffs", offs.ToString());
					break;
				
				case "bit_24":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("hasdefines", hasdefines.ToString());
					xmlWriter.WriteAttributeString("showhex", showhex.ToString());
					break;
				
				case "const":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("flagname", name);
					xmlWriter.WriteAttributeString("flagmask", string.Format("0x{0:X2}", mask));
					break;
				
				case "dword":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("hasdefines", hasdefines.ToString());
					xmlWriter.WriteAttributeString("showhex", showhex.ToString());
					break;
				
				case "enum":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("name", name);
					break;

				case "fieldenum":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("fieldname", name);
					xmlWriter.WriteAttributeString("fieldmask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("shifter", shifter.ToString());
					// The enum values go out as nested fieldenum children, the same shape the XML
					// constructor reads back into fieldenumList.
					if (fieldenumList != null)
					{
						foreach (string str in fieldenumList)
						{
							xmlWriter.WriteStartElement("fieldenum");
							xmlWriter.WriteAttributeString("value", str);
							xmlWriter.WriteEndElement();
						}
					}
					break;
				
				// A multi_array element gets no attributes of its own, only one child element per
				// list entry.
				case "multi_array":
					if (multiArrayList != null)
					{
						foreach  (MultiArrayElement multiArrayItem in multiArrayList)
						{
							xmlWriter.WriteStartElement(multiArrayItem.fieldName);
							xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", multiArrayItem.key));
							if (multiArrayItem.fieldName == "bitflag")
							{
								xmlWriter.WriteAttributeString("flagname", multiArrayItem.name);
								xmlWriter.WriteAttributeString("flagmask", string.Format("0x{0:X2}", multiArrayItem.mask));
							}
							else
							{
								xmlWriter.WriteAttributeString("param", multiArrayItem.param.ToString());
								xmlWriter.WriteAttributeString("paramdesc", multiArrayItem.paramdesc.ToString());
								xmlWriter.WriteAttributeString("paramstart", multiArrayItem.paramstart.ToString());
							}
							xmlWriter.WriteEndElement();
						}
					}
					break;

				case "valueattrib":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("hasdefines", hasdefines.ToString());
					xmlWriter.WriteAttributeString("showhex", showhex.ToString());
					break;
				
				case "variant":
					xmlWriter.WriteAttributeString("paramoffs", paramoffs.ToString());
					xmlWriter.WriteAttributeString("showhex", showhex.ToString());
					xmlWriter.WriteAttributeString("signed", signed.ToString());
					xmlWriter.WriteAttributeString("sizemask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("sizeoffs", offs.ToString());
					break;
				
				case "variant_group":
					xmlWriter.WriteAttributeString("variantkey", variantkey.ToString());
					xmlWriter.WriteAttributeString("paramoffs", paramoffs.ToString());
					xmlWriter.WriteAttributeString("sizemask", string.Format("0x{0:X2}", mask));
					xmlWriter.WriteAttributeString("sizeoffs", offs.ToString());
					break;

				case "word":
					xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
					xmlWriter.WriteAttributeString("hasdefines", hasdefines.ToString());
					xmlWriter.WriteAttributeString("showhex", showhex.ToString());
					break;
			}
			xmlWriter.WriteEndElement();
			// Each successful write marks the field as unchanged.
			changed = false;
		}
		/// <summary>
		/// Returns mask for bitflag and const, key for enum, and index for every other kind. For
		/// example, a fieldenum asked for index 2 returns 2.
		/// </summary>
		public int GetDefineValue(int index)	// only for bitflag, fieldenum, enum & const
		{
			switch (fieldName)
			{
				case "bitflag":
				case "const":
					return this.mask;	// skriv maskinvaerdi
				case "enum":
					return this.key;
				default:
					return index;		// alt andet - skriv indeks
			}
		}

		/// <summary>
		/// For fieldenum this returns the list entry at index, and ArrayList throws if index is
		/// outside 0..Count-1. Every other kind returns the single name.
		/// </summary>
		public string GetDefineName(int index)
		{
			if (fieldName == "fieldenum")
				return fieldenumList[index].ToString();
			return name;
		}

		/// <summary>
		/// Searches upward from bit value 1 for the lowest set bit and downward from 128 for the
		/// highest, counting positions 1 to 8, then returns them 0-based. With mask 0x38, first
		/// stops at 4 and last at 6, so the result is "3-5". With mask 0x10 the result is "4".
		/// </summary>
		public string GetBits(out int first, out int last)
		{
			int bit = 1;
			first = 1;
			while (first <= 8)
			{
				if ((mask & bit) != 0) break;
				bit *= 2;
				first++;
			}
			bit = 128;
			last = 8;
			while (last>=1)
			{
				if ((mask & bit) != 0) break;
				bit /= 2;
				last--;
			}
			string fl;
			// If mask has no bits in its low byte, such as 0 or 0x100, first ends at 9 and last at
			// 0. The method then returns "??", leaves those values in the out parameters and logs
			// an error.
			if (first > last)
			{
				fl = "??";
				// Building the message reads Parent, Parent.Parent and Parent.Parent.Parent, so
				// the field must sit three levels deep in the tree when the mask has no low bits.
				string errormsg =  String.Format(Properties.Resources.OpenErrorBitError, (Parent.Key+1), Parent.Parent.GetTreeText(), Parent.Parent.Parent.GetTreeText());
				SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, errormsg);
			}
			else if (first == last)
				fl = (first-1).ToString();
			else
				fl = String.Format("{0}-{1}", first-1, last-1);
			return fl;
		}

		//****************************************************************
		public bool HasPosibleDefine()
		{
			// Lists the same four kinds that GetDefineValue gives special handling to, plus
			// fieldenum, whose define values are the list indexes.
			switch (fieldName)
			{
				case "bitflag":
				case "fieldenum":
				case "enum":
				case "const":
					return true;
				default:
					return false;
			}
		}


		//****************************************************************
		// Egenskaber
		//****************************************************************
		public string FieldName
		{
			// These properties read and write the fields directly with no checks. Changing
			// FieldName changes which attributes WriteXML emits.
			get { return fieldName; }
			set { fieldName = value; }
		}
		public int Mask
		{
			get { return mask; }
			set { mask = value; }
		}
		public int Shifter
		{
			get { return shifter; }
			set { shifter = value; }
		}
		public int Offs
		{
			get { return offs; }
			set { offs = value; }
		}
		public int Len
		{
			get { return len; }
			set { len = value; }
		}
		public bool IsAscii
		{
			get { return is_ascii; }
			set { is_ascii = value; }
		}
		public bool Hasdefines
		{
			get { return hasdefines; }
			set { hasdefines = value; }
		}
		public bool Showhex
		{
			get { return showhex; }
			set { showhex = value; }
		}
		public bool Signed
		{
			get { return signed; }
			set { signed = value; }
		}
		public int Param
		{
			get { return param; }
			set { param = value; }
		}

		public int Paramoffs
		{
			get { return paramoffs; }
			set { paramoffs = value; }
		}

		public int Paramstart
		{
			get { return paramstart; }
			set { paramstart = value; }
		}
		public int Paramdesc
		{
			get { return paramdesc; }
			set { paramdesc = value; }
		}

		//****************************************************************
		public ArrayList FieldenumList
		{
			// Returns the live list, so changes made by callers change this field's enum values.
			get { return fieldenumList; }
		}	
		//****************************************************************
		public int FieldenumListLen
		{
			get { return fieldenumList.Count; }
		}	
		public int MultiArrayListLen
		{
			get { return multiArrayList.Count; }
		}	
		public ArrayList MultiArrayList
		{
			get { return multiArrayList; }
		}	

		//****************************************************************
	}
//********************************************************************************************


//-----------------------------------------------------------------------------
	public class CompareKeys : IComparer<ZWClass>
	{
		/// <summary>
		/// Sorts in ascending Key order and treats equal keys as equal, for use with
		/// List&lt;ZWClass&gt;.Sort or sorted collections. A null argument throws when its Key is
		/// read.
		/// </summary>
		public int Compare(ZWClass x, ZWClass y) 
		{
			if (x.Key < y.Key)
			{
				return -1;
			}
			else if (x.Key > y.Key)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}			
	}

}
