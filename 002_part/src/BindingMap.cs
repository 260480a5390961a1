/*
 * Maps integer keys to Binding objects in a Hashtable. A missing key reads as null from the
 * indexer, and Add throws ArgumentException when the key is already present.
 */
using System.Collections;

	internal class BindingMap
	{
		public Binding this[int key]
		{
			get
			{
				return table[key] as Binding;
			}
		}
		public void Add(int key,Binding value)
		{
			table.Add(key,value);
		}
		private Hashtable table=new Hashtable();
		public bool ContainsKey(int key)
		{
			return table.ContainsKey(key);
		}
		public virtual ICollection Keys
		{
			get
			{
				return table.Keys;
			}
		}

		public BindingMap()
		{
		}
	}
