using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using EvbeTra.Properties;

namespace EvbeTra
{
	/// <summary>
	/// Ordered list of parameters and variant groups, the part that Command and VariantGroup share.
	/// The position in paramList is the key, so keys always run 0, 1, 2 ...
	/// </summary>
	public abstract class ParameterGroup : ZWClass
	{
		public List<ZWClass> paramList;

		public List<ZWClass> ParamList
		{
			get { return paramList; }
		}

		/// <summary>
		/// Sorts by key, keeping file order for equal keys, and numbers the entries from 0. Returns
		/// true when a key had to change.
		/// </summary>
		public bool OrderParams()
		{
			List<ZWClass> sorted = new List<ZWClass>();
			foreach (ZWClass item in paramList)
			{
				int i = sorted.Count;
				while (i > 0 && sorted[i - 1].Key > item.Key)
					i--;
				sorted.Insert(i, item);
			}
			paramList.Clear();
			paramList.AddRange(sorted);
			return Renumber();
		}

		private bool Renumber()
		{
			bool renumbered = false;
			for (int i = 0; i < paramList.Count; i++)
			{
				if (paramList[i].Key != i)
				{
					paramList[i].Key = i;
					renumbered = true;
				}
			}
			return renumbered;
		}

		/// <summary>
		/// Inserts the parameter at the position its key names (at the end when the key is past
		/// it); the following entries move one key up.
		/// </summary>
		public void AddParam(ZWClass param)
		{
			int index = Math.Max(0, Math.Min(param.Key, paramList.Count));
			param.Parent = this;
			paramList.Insert(index, param);
			Renumber();
			param.SetChanged();
			SetChanged();
		}

		public TreeNode AddToTree(TreeNode tnode, int index)
		{
			TreeNode node = index >= 0 ? tnode.Nodes.Insert(index, GetTreeText()) : tnode.Nodes.Add(GetTreeText());
			node.Tag = this;
			node.ImageIndex = node.SelectedImageIndex = GetImageIndex();
			AddParamsToTree(node, -1);
			return node;
		}

		/// <summary>
		/// Adds a node for every entry, a variant group with its own parameters below it, and
		/// returns the node of the entry whose key is selectKey (null when there is none).
		/// </summary>
		public TreeNode AddParamsToTree(TreeNode tnode, int selectKey)
		{
			TreeNode found = null;
			foreach (ZWClass item in paramList)
			{
				TreeNode node;
				if (item is VariantGroup)
				{
					node = ((VariantGroup)item).AddToTree(tnode, -1);
				}
				else
				{
					node = tnode.Nodes.Add(item.GetTreeText());
					node.Tag = item;
					node.ImageIndex = node.SelectedImageIndex = item.GetImageIndex();
				}
				if (item.Key == selectKey)
					found = node;
			}
			return found;
		}

		/// <summary>
		/// The parameter that takes the free bits of a fragmented command byte (cmdMask set) stays
		/// first.
		/// </summary>
		public bool CanMoveUpParameter(ZWClass param)
		{
			int i = paramList.IndexOf(param);
			return i > 0 && !IsCmdMaskParam(param) && !IsCmdMaskParam(paramList[i - 1]);
		}

		public bool CanMoveDownParameter(ZWClass param)
		{
			int i = paramList.IndexOf(param);
			return i >= 0 && i < paramList.Count - 1 && !IsCmdMaskParam(param);
		}

		private static bool IsCmdMaskParam(ZWClass item)
		{
			return item is Param && ((Param)item).cmdMask > 0;
		}

		public void MoveParameter(ZWClass param, bool moveDown)
		{
			if (moveDown ? !CanMoveDownParameter(param) : !CanMoveUpParameter(param))
				return;
			int i = paramList.IndexOf(param);
			paramList.RemoveAt(i);
			paramList.Insert(moveDown ? i + 1 : i - 1, param);
			Renumber();
			param.SetChanged();
			SetChanged();
		}

		/// <summary>
		/// True when another parameter of the group reads its size or its presence from this one.
		/// </summary>
		public bool HasSizeInfo(Param param)
		{
			foreach (ZWClass item in paramList)
			{
				Param other = item as Param;
				if (other == null || other == param)
					continue;
				int index, first, last;
				other.ByteIndexOfSize(out index, out first, out last);
				if (index == param.Key || other.optionalOffset == param.Key)
					return true;
			}
			return false;
		}

		public override bool HasChanged()
		{
			if (changed)
				return true;
			foreach (ZWClass item in paramList)
			{
				if (item.HasChanged())
					return true;
			}
			return false;
		}

		public override void ResetChanged()
		{
			changed = false;
			foreach (ZWClass item in paramList)
				item.ResetChanged();
		}

		public override void SetChangedAll()
		{
			changed = true;
			foreach (ZWClass item in paramList)
				item.SetChangedAll();
		}

		public override bool IsReadOnly()
		{
			return parent.IsReadOnly();
		}

		/// <summary>
		/// The owner's text, this group's line, then one line per entry with its byte and type.
		/// </summary>
		public override string GetEditorText()
		{
			string text = parent.GetEditorText() + "\r\n" + string.Format(Resources.EditorCmd, '\t', GetTreeText(), key);
			foreach (ZWClass item in paramList)
			{
				string type = item is Param ? ((Param)item).TypeOfParam.ToString() : "VARIANT_GROUP";
				text += "\r\n" + string.Format(Resources.EditorParam, '\t', item.Key, item.GetTreeText(), type);
			}
			return text;
		}

		public abstract void WriteXML(ref XmlWriter xmlWriter);
	}
}
