/*
 * Keeps DefinedName objects in an ArrayList with positional reads, IndexOf and an Add that returns
 * the new item's index.
 */
using System;
using System.Collections.Generic;
using System.Collections;

	internal class TokenList : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public DefinedName this[int index]
		{
			get
			{
				// A direct cast is used, so an element that isn't a DefinedName throws
				// InvalidCastException instead of reading as null.
				return (DefinedName)items[index];
			}
		}
		public virtual int IndexOf(DefinedName name)
		{
			return items.IndexOf(name);
		}
		public virtual int Add(DefinedName value)
		{
			return items.Add(value);
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		private ArrayList items=new ArrayList();

		public TokenList()
		{
		}
	}
