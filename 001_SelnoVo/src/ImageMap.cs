/*
 * Maps integer keys to Image2 objects in a Hashtable, so Keys comes back in no defined order.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class ImageMap
{
    private Hashtable images = new Hashtable();
    public virtual ICollection Keys
    {
        get
        {
            return this.images.Keys;
        }
    }

    public Image2 this[int key]
    {
        get
        {
            // The Hashtable returns null for an absent key, so a missing key reads as null rather
            // than throwing.
            return (Image2)this.images[key];
        }
    }

    public void Add(int key, Image2 value) 
    {
        // Hashtable.Add throws ArgumentException on a duplicate key; ContainsKey can be checked
        // first to avoid it.
        this.images.Add(key, value);
    }

    public bool ContainsKey(int key)
    {
        return this.images.ContainsKey(key);
    }
}
