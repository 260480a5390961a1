/*
 * Wraps an ArrayList of Rule objects that callers can enumerate, append to and read by position.
 */
using System.Collections;

	internal class RuleList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public RuleList()
		{
			items=new ArrayList();
		}
		public RuleList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Rule
			// elements as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Rule item)
		{
			items.Add(item);
		}
		public Rule this[int index]
		{
			get
			{
				return items[index] as Rule;
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
	}
