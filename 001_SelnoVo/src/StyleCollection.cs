/*
 * Holds Style2 objects in the order they are added; items is protected so derived classes can
 * reach the list directly.
 */
using System.Collections;

internal class StyleCollection
{
	protected ArrayList items = new ArrayList();

	public void Add(Style2 item)
	{
		this.items.Add(item);
	}

	public void Clear()
	{
		this.items.Clear();
	}

	public Style2 this[int index]
	{
		get
		{
			// The direct cast throws InvalidCastException for an element that is not a Style2.
			return (Style2)this.items[index];
		}
	}

	public int Count
	{
		get
		{
			return this.items.Count;
		}
	}
}
