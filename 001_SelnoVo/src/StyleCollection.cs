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
			switch (index) {
			case 0:
				return(Style2)this.items[0];
			case 1:
				return(Style2)this.items[1];
			case 2:
				return(Style2)this.items[2];
			case 3:
				return(Style2)this.items[3];
			default:
				return (Style2)this.items[index];
			}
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
