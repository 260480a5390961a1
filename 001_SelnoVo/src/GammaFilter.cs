// Gamma correction, each channel to 255 * (value / 255) ^ gamma: a gamma under 1 brightens, over 1 darkens.
using System;
using System.Drawing;

internal static class GammaFilter
{
    internal static void Apply(ref Bitmap bitmap, double gamma)
    {
        byte[] table = new byte[256];
        for (int i = 0; i < 256; i++)
            table[i] = BitmapBytes.Clamp(255d * Math.Pow(i / 255d, gamma));
        BitmapBytes pixels = new BitmapBytes(bitmap);
        pixels.Map(table);
        pixels.WriteTo(bitmap);
    }
}
