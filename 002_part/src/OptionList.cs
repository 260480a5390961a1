/*
 * Keeps CharacterPart objects in an ArrayList with positional reads, IndexOf and an Add that
 * returns the new item's index.
 */
using System;
using System.Collections;

	internal class OptionList : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public CharacterPart this[int index]
		{
			get
			{
				// A direct cast is used, so an element that isn't a CharacterPart throws
				// InvalidCastException instead of reading as null.
				return (CharacterPart)items[index];
			}
		}
		public virtual int IndexOf(CharacterPart part)
		{
			return items.IndexOf(part);
		}
		public virtual int Add(CharacterPart value)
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

		public OptionList()
		{
		}
	}
