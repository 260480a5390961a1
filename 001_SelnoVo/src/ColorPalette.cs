/// <summary>
/// Holds a fixed color array and finds a color's position through a Hashtable built once in the
/// constructor, keyed by each color's hash code.
/// </summary>
internal class ColorPalette
{
    private System.Drawing.Color[] colors;
    private System.Collections.Hashtable indexByHash;

    public ColorPalette(System.Drawing.Color[] palette)
    {
        colors = palette;
        indexByHash = new System.Collections.Hashtable(colors.Length);
        // When a hash code repeats, the first index is kept, so IndexOf returns the earliest
        // matching position, or -1 if no entry shares the hash code.
        for (int i = 0; i < colors.Length; i++)
            if (!indexByHash.ContainsKey(colors[i].GetHashCode()))
                indexByHash.Add(colors[i].GetHashCode(), i);
    }

    public System.Drawing.Color this[int i]
    {
        get
        {
            return colors[i];
        }
    }

    public int IndexOf(System.Drawing.Color color)
    {
        int hash = color.GetHashCode();
        if (indexByHash.ContainsKey(hash))
            return (int)indexByHash[hash];
        else
            return -1;
    }

    public int Count
    {
        get
        {
            return colors.Length;
        }
    }

    public System.Drawing.Color[] Colors
    {
        get
        {
            return colors;
        }
    }
}
