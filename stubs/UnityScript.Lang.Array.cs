// Small replacement for UnityScript.Lang.Array, the growable list of objects of the UnityScript runtime.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] items) { this.items = new List<object>(items); }

		/// <summary>Setting past the end grows the list.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
	}
}
