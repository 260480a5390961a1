// The invert filter (white text on a dark ground becomes dark text on white).
using System.Drawing;

internal static class InvertFilter
{
    internal static void Apply(ref Bitmap bitmap)
    {
        byte[] table = new byte[256];
        for (int i = 0; i < 256; i++)
            table[i] = (byte)(255 - i);
        BitmapBytes pixels = new BitmapBytes(bitmap);
        pixels.Map(table);
        pixels.WriteTo(bitmap);
    }
}
