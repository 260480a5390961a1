/*
 * Wraps an ArrayList of Pair objects that callers can enumerate, append to, clear and read by
 * position.
 */
using System.Collections;

	internal class PairList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public PairList()
		{
			items=new ArrayList();
		}
		public PairList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Pair
			// elements as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Pair item)
		{
			items.Add(item);
		}
		public Pair this[int index]
		{
			get
			{
				return items[index] as Pair;
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		public void Clear()
		{
			items.Clear();
		}
	}
