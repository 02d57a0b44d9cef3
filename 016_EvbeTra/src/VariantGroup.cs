/*
 * Models a variant group, a keyed container of Param objects, loaded from an XML element and
 * written back as a "variant_group" element. Loading accepts only "param" children, then relies on
 * the inherited OrderParams, logging a warning when it reports renumbering. The copy constructor
 * clones only Param entries, and GetNumberOfBytes adds up the sizes the parameters report.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace EvbeTra
{
	public class VariantGroup : ParameterGroup
	{
		/// <summary>
		/// VARIANT_GROUP has the same value, 13, as Param.ParamType.VARIANT_GROUP, so both types
		/// write the same typehashcode.
		/// </summary>
		public enum VariantGroupType
		{
			UNHANDLED,
			VARIANT_GROUP = 13
		}

		public int optionalMask;
		/// <summary>
		/// -1 means not optional; WriteXML then leaves out optionaloffs and optionalmask.
		/// </summary>
		public int optionalOffset = -1;
		
		public VariantGroup(ZWClass parent)
		{
			this.parent = parent;
			classType = ClassType.VariantGroup;
	
			paramList = new List<ZWClass>();
		}
		
		/// <summary>
		/// Copies the group's own attributes and its parameters, each re-parented to the copy.
		/// </summary>
		public VariantGroup(ZWClass parent, VariantGroup variantGroup)
		{
			classType = ClassType.VariantGroup;

			this.parent = parent;
			key = variantGroup.key;
			name = variantGroup.name;
			comment = variantGroup.comment;
			changed = variantGroup.changed;
			optionalMask = variantGroup.optionalMask;
			optionalOffset = variantGroup.optionalOffset;

			paramList = new List<ZWClass>();
			foreach (ZWClass param in variantGroup.paramList)
			{
				if (param is Param)
					paramList.Add(new Param(this, (Param)param));
			}
		}

		/// <summary>
		/// Reads the group's own attributes, turns each "param" child into a Param, then orders the
		/// list.
		/// </summary>
		public VariantGroup(ZWClass parent, XmlNode xmlNode)
		{
			this.optionalOffset = -1;
			this.parent = parent;
			classType = ClassType.VariantGroup;

			paramList = new List<ZWClass>();
	
			foreach(XmlAttribute xa in xmlNode.Attributes)
			{
				switch(xa.Name.ToLower())
				{
					case "key":
						key = ConvertHexOrDec(xa.Value);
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
				}
			}
			
			foreach(XmlNode xn in xmlNode.ChildNodes)
			{
				if(xn.Name.ToLower() == "param")
				{
					Param inputParam = new Param(this, xn);
					this.paramList.Add(inputParam);
				}
				else
				{
					string errMsg = string.Format(Properties.Resources.OpenErrorParamWrongXML, xn.Name, GetTreeText(), Parent.GetTreeText());
					SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.FileOpen, errMsg);
				}
			}
			
			// A true result means keys had to be renumbered, which is reported as a warning rather
			// than an error.
			bool renumbered = OrderParams();
			
			if(renumbered == true)
			{
				string errMsg = string.Format(Properties.Resources.OpenWarningRenumber, GetTreeText(), Parent.GetTreeText());
				SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Warning, SystemLogSingleton.Action.FileOpen, errMsg);
			}
		}
		
		public override void WriteXML(ref XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("variant_group");
			xmlWriter.WriteAttributeString("key", string.Format("0x{0:X2}", key));
			xmlWriter.WriteAttributeString("name", name);
			// These size attributes are always written as fixed values and are not read back by
			// the XML constructor.
			xmlWriter.WriteAttributeString("variantKey", "0x00");
			xmlWriter.WriteAttributeString("paramOffs", "0x00");
			xmlWriter.WriteAttributeString("sizemask", "0xFF");
			xmlWriter.WriteAttributeString("sizeoffs", "0x00");
			xmlWriter.WriteAttributeString("typehashcode", string.Format("0x{0:X2}", Convert.ToInt32(VariantGroupType.VARIANT_GROUP)));
			xmlWriter.WriteAttributeString("comment", comment);
			
			if(optionalOffset >= 0)
			{
				xmlWriter.WriteAttributeString("optionaloffs", string.Format("0x{0:X2}", optionalOffset));
				xmlWriter.WriteAttributeString("optionalmask", string.Format("0x{0:X2}", optionalMask));
			}

			// Entries that are neither Param nor VariantGroup are skipped silently.
			foreach(ZWClass param in paramList)
			{
				if(param is Param)
				{
					((Param)(param)).WriteXML(ref xmlWriter);
				}
				else if(param is VariantGroup)
				{
					((VariantGroup)(param)).WriteXML(ref xmlWriter);
				}
			}

			xmlWriter.WriteEndElement();

			changed = false;
		}
		
		public override int GetImageIndex()
		{
			return ZWDefines.ImgCmdGroupData + (HasChanged() ? ZWDefines.ImgChanged : 0) + (parent.parent.IsReadOnly() ? ZWDefines.ImgRO : 0);
		}

		public override string GetTreeText()
		{
			return Properties.Resources.EditorTreeVariantGroup;
		}
		
		/// <summary>
		/// Sums the byte sizes of all parameters, returning -1 if any size is unknown. A later
		/// known size does not change that, so [1, unknown, 2] gives -1.
		/// </summary>
		internal int GetNumberOfBytes()
		{
			int numberOfBytes = 0;
			
			foreach(Param param in this.paramList)
			{
				int num = param.GetNumberOfBytes();
				// A size of 0 also counts as unknown, so a parameter that reports 0, such as an
				// ENUM_ARRAY with no enum fields, makes the whole group return -1.
				if(num > 0)
				{
					numberOfBytes += num;
				}
				else
				{
					return -1;
				}
			}
			
			return numberOfBytes;
		}
	}
}
