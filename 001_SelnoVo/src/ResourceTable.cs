/// <summary>
/// Maps string keys to byte arrays in a Hashtable; the indexer gives null for an unknown key, and
/// Add throws ArgumentException on a duplicate key.
/// </summary>
internal class ResourceTable
{
    private System.Collections.Hashtable table = new System.Collections.Hashtable();

    public byte[] this[string key]
    {
        get
        {
            return (byte[])table[key];
        }
    }

    public void Add(string key, byte[] value)
    {
        table.Add(key, value);
    }

    public bool ContainsKey(string key)
    {
        return table.ContainsKey(key);
    }
}
