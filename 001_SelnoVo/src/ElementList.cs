/// <summary>
/// Typed list of des items over an ArrayList with indexed get and set, Count and append;
/// out-of-range indexes throw as ArrayList does.
/// </summary>
internal class ElementList
{
    private System.Collections.ArrayList elements = new System.Collections.ArrayList();

    public des this[int index]
    {
        get
        {
            return (des)elements[index];
        }

        set
        {
            elements[index] = (object)value;
        }
    }

    public int Count
    {
        get
        {
            return elements.Count;
        }
    }

    public void Add(des item)
    {
        elements.Add((object)item);
    }
}
