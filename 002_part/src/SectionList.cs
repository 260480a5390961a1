/*
 * Keeps Pattern objects in an ArrayList with positional reads, IndexOf and an Add that returns the
 * new item's index.
 */
using System;
using System.Collections;

	internal class SectionList : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Pattern this[int index]
		{
			get
			{
				// A direct cast is used, so an element that isn't a Pattern throws
				// InvalidCastException instead of reading as null.
				return (Pattern)items[index];
			}
		}
		public virtual int IndexOf(Pattern pattern)
		{
			return items.IndexOf(pattern);
		}
		public virtual int Add(Pattern value)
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

		public SectionList()
		{
		}
	}
