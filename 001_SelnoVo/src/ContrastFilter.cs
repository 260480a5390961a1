// Contrast from -100 to 100; negative values reduce it, positive values increase it (each channel moved away from or
// towards the middle grey by ((100 + contrast) / 100) squared).
using System.Drawing;

internal static class ContrastFilter
{
    internal static void Apply(ref Bitmap bitmap, int contrast)
    {
        double factor = (100d + contrast) / 100d;
        factor *= factor;
        byte[] table = new byte[256];
        for (int i = 0; i < 256; i++)
            table[i] = BitmapBytes.Clamp((i - 128d) * factor + 128d);
        BitmapBytes pixels = new BitmapBytes(bitmap);
        pixels.Map(table);
        pixels.WriteTo(bitmap);
    }
}
