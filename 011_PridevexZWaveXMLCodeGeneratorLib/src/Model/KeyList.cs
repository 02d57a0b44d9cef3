/*
 * Adds byte-key lookups to a list. FindByKey and FindAllByKey put the key in a static field, then
 * the shared predicate matches IKeyElement items whose key string Converter.GetByte turns into
 * that byte.
 */
using System;
using System.Collections.Generic;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model
{
	public class KeyList<T>
		: List<T>
	{
		private static byte mKey;

		public T FindByKey(byte key)
		{
			mKey = key;
			return base.Find(new Predicate<T>(KeyList<T>.FindPredicate));
		}

		public List<T> FindAllByKey(byte key)
		{
			mKey = key;
			return base.FindAll(new Predicate<T>(KeyList<T>.FindPredicate));
		}

		private static bool FindPredicate(T item)
		{
			return (item is IKeyElement)
				&& (Converter.GetByte(((IKeyElement)item).key) == mKey);
		} 
	}
}
