/*
 * Keeps Handle objects in an ArrayList with positional reads, IndexOf and an Add that returns the
 * new item's index, and derives a hash code from the contents.
 */
using System;
using System.Collections;

	internal class HandleList: IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Handle this[int index]
		{
			get
			{
				return items[index] as Handle;
			}
		}
		public virtual int IndexOf(Handle handle)
		{
			return items.IndexOf(handle);
		}
		public virtual int Add(Handle value)
		{
			return items.Add(value);
		}
		private ArrayList items=new ArrayList();
		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public HandleList()
		{
		}
		public override int GetHashCode()
		{
			// XOR ignores order, so [a,b] and [b,a] hash alike, and two equal items cancel out:
			// [a,a] hashes to 0. An empty list falls back to the per-instance base hash.
			int t=items.Count;
			if(t==0)
			{
				return base.GetHashCode();
			}
			int hc=items[0].GetHashCode();
			for(int j=1;j<items.Count;j++)
			{
				hc^=items[j].GetHashCode();
			}
			return hc;
		}
	}
