/*
 * Keeps string key/value pairs in a Hashtable and records the order keys were added in a parallel
 * ArrayList. The int indexer returns the key at that position, not a value.
 */
using System.Collections;

	internal class StringTable
	{
		public string this[string key]
		{
			get
			{
				return values[key] as string;
			}
		}
		public string this[int index]
		{
			get
			{
				return keyOrder[index] as string;
			}
		}
		public void Add(string key,string value)
		{
			// The Hashtable is updated first, so a duplicate key throws before keyOrder changes
			// and the two stay in step.
			values.Add(key,value);
			keyOrder.Add(key);
		}
		public int Count
		{
			get
			{
				return keyOrder.Count;
			}
		}
		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}
		public bool ContainsValue(string value)
		{
			return values.ContainsValue(value);
		}
		public string KeyOf(string value)
		{
			string myKey = null;
			// The scan follows Hashtable order, not insertion order, so when several keys share a
			// value there is no fixed rule for which one comes back. Null means no key holds the
			// value.
			foreach (string key in values.Keys)
			{
				if (values[key] as string == value)
				{
					myKey = key;
					break;
				}
			}
			return myKey;
		}
		public System.Collections.Generic.List<string> KeysOf(string value)
		{
			System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
			foreach (string key in values.Keys)
			{
				if (values[key] as string == value)
				{
					found.Add(key);
				}
			}

			// Returns null rather than an empty list when no key holds the value.
			if (found.Count > 0)
				return found;

			return null;
		}

		private Hashtable values=new Hashtable();
		private ArrayList keyOrder=new ArrayList();
		public virtual ICollection Keys
		{
			get
			{
				// Keys come in Hashtable order; use the int indexer for insertion order.
				return values.Keys;
			}
		}

		public StringTable()
		{
		}
	}
