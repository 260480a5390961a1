/*
 * Stores NamedItem objects in a SortedList keyed by Name and ordered by NaturalComparer. KeyAt and
 * ValueAt therefore walk items by the number in each name, not alphabetically.
 */
using System.Collections;

	internal class KeyedSet
	{
		public NamedItem this[string key]
		{
			get
			{
				return (NamedItem)sorted[key];
			}
		}
		public void Add(NamedItem value)
		{
			// A key that the comparer calls equal to a stored key counts as a duplicate, and
			// SortedList.Add throws ArgumentException.
			sorted.Add((value as NamedItem).Name,value);
		}
		private SortedList sorted=new SortedList(new NaturalComparer());
		public int Count
		{
			get
			{
				return sorted.Count;
			}
		}
		public bool ContainsKey(string key)
		{
			return sorted.ContainsKey(key);
		}
		public NamedItem ValueAt(int index)
		{
			return sorted.GetByIndex(index) as NamedItem;
		}
		public string KeyAt(int index)
		{
			return sorted.GetKey(index) as string;
		}
		public virtual ICollection Keys
		{
			get
			{
				return sorted.Keys;
			}
		}

		public KeyedSet()
		{
		}

		// a comparison class, used to specify how comparisons are done in the sorted list
		internal class NaturalComparer: IComparer		
		{
			/// <summary>
			/// Skips leading non-digits and parses the rest as an int, using 0 when there are no
			/// digits. "Sheet3" sorts before "Sheet12" because 3 &lt; 12. Everything from the first
			/// digit on must parse as an int, or int.Parse throws.
			/// </summary>
			int IComparer.Compare(object xx, object yy)
			{
				string x=(string)xx;
				string y=(string)yy;
				int posX=0;
				while(posX<x.Length && !char.IsDigit(x[posX]))
				{
					posX++;
				}
				int posY=0;
				while(posY<y.Length && !char.IsDigit(y[posY]))
				{
					posY++;
				}

				int tx=posX<x.Length?int.Parse(x.Substring(posX)):0;
				int ty=posY<y.Length ? int.Parse(y.Substring(posY)) : 0;
				if ( tx < ty)
				{
					return -1;
				}
				if ( tx > ty)
				{
					return 1;
				}

				// Only when the numbers tie are the prefixes compared, and then by their
				// TextHash.Compute values rather than alphabetically; equal values make the keys
				// equal.
				ushort hx = TextHash.Compute(x.Substring(0,posX)), hy = TextHash.Compute(y.Substring(0,posY));
				if(hx<hy)
				{
					return -1;
				}
				if(hx>hy)
				{
					return 1;
				}
					return 0;
			}
		}
	}
