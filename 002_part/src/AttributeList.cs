/*
 * Holds XML attributes in insertion order in an untyped ArrayList and lets callers fetch them by
 * position or by name.
 */
using System;
using System.Collections;
// The attribute read here is the XML one, which has a Name (System.Attribute has none).
using Attribute = System.Xml.XmlAttribute;

	
	internal class AttributeList
	{
		private ArrayList items;
		public AttributeList()
		{
			items = new System.Collections.ArrayList();
		}
		public AttributeList(int capacity)
		{
			items = new System.Collections.ArrayList(capacity);
		}
		public System.Collections.IEnumerator GetItemEnumerator()
		{
			return items.GetEnumerator();
		}
		public Attribute this[int index]
		{
			get
			{
				return items[index] as Attribute;
			}
			set
			{
				items[index] = value;
			}
		}
		/// <summary>
		/// Name lookup is a linear scan that compares upper-cased names, so "Width" matches
		/// "WIDTH". The first match in insertion order wins, and null comes back when nothing
		/// matches.
		/// </summary>
		public Attribute this[string Name]
		{
			get
			{
				for(int i=0;i<items.Count;i++)
				{
					if( this[i].Name.ToUpper() == Name.ToUpper() )
					{
						return this[i];
					}
				}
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
		public void Add(Attribute item)
		{
			items.Add(item);
		}
		/// <summary>
		/// ArrayList.ToArray(Type) builds a new typed array, so later changes to the list don't
		/// show up in it.
		/// </summary>
		public virtual Attribute[] ToArray()
		{
			return (items.ToArray(typeof(Attribute)) as Attribute[]);
		}
		public void Clear()
		{
			items.Clear();
		}
	}
