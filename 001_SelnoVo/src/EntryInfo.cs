// What is known of one image of a document: its name, file format, size in samples, place on its page (points from the
// top-left corner), drawn size, colour, resolution, compression, object number and data length.
internal class EntryInfo
{
    public string Name { get; set; }

    public string format;
    public int width;
    public int height;
    public int pageIndex;
    public float left;
    public float top;
    public float scaleX;
    public float scaleY;
    public float right;
    public float bottom;
    public float rotation;
    public int bitsPerComponent;
    public string colorSpace;
    public float horizontalResolution;
    public float verticalResolution;
    public string compression;
    public bool isMask;
    public int objectIndex;
    public int length;
    public string key;
}
