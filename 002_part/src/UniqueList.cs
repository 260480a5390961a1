/*
 * Appends Unit objects to an ArrayList and uses a Hashtable to map each distinct unit, by Equals
 * and GetHashCode, to the position of its first copy.
 */
using System;
using System.Collections;

	internal class UniqueList
	{
		private ArrayList items=new ArrayList();
		private Hashtable indexes=new Hashtable();
		public UniqueList()
		{
		}
		public void Add(Unit item)
		{
			// Add always appends, but only a unit's first occurrence is recorded in indexes; later
			// copies are stored without being indexed.
			int i = IndexOfItem(item);
			if(i == -1)
			{
				indexes.Add(item,items.Count);
				items.Add(item);
			}
			else
			{
				items.Add(item);
				return;
			}
		}
		public Unit this[int index]
		{
			get
			{
				return items[index] as Unit;
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		protected int IndexOfItem(Unit unit)
		{
			if(indexes.ContainsKey(unit))
			{
				return (int)indexes[unit];
			}
			return -1;
		}
		public int AddUnique(Unit unit)
		{
			// A new unit is appended and its position returned, while a known unit returns its
			// first position and appends nothing. For example, AddUnique(a) gives 0, Add(b) stores
			// at 1, Add(a) stores at 2, and AddUnique(a) still gives 0.
			int t=IndexOfItem(unit);
			if(t==-1)
			{
				indexes.Add(unit,items.Count);
				items.Add(unit);
				return items.Count-1;
			}
			return t;
		}
	}
