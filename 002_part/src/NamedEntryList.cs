/*
 * Holds NamedEntry objects in an ArrayList and finds them by name.
 */
using System.Collections;

	internal class NamedEntryList: IEnumerable
	{
		private ArrayList items = new ArrayList();

		public NamedEntryList()
		{
		}

		public void Add(NamedEntry item)
		{
			// The list stores a clone, so later changes to the caller's entry don't reach it. The
			// collection constructor copies references and makes no clones.
			this.items.Add (item.Clone());
		}
		public NamedEntryList(ICollection collection)
		{
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public NamedEntry this[string key]
		{
			get
			{
				// Names must match exactly, case included; the first match wins, and null comes
				// back if none matches.
				foreach (NamedEntry field in items)
					if(field.Name == key)
						return field;
				return null;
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
