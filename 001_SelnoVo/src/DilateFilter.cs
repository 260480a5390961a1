// The dilate filter, which thickens thin dark strokes: each channel of a pixel takes the darkest value of its 3 x 3
// neighbourhood.
using System;
using System.Drawing;

internal static class DilateFilter
{
    internal static void Apply(ref Bitmap bitmap)
    {
        BitmapBytes source = new BitmapBytes(bitmap);
        BitmapBytes result = new BitmapBytes(source.Width, source.Height, source.Stride);
        for (int y = 0; y < source.Height; y++)
        {
            for (int x = 0; x < source.Width; x++)
            {
                for (int channel = 0; channel < 3; channel++)
                {
                    int darkest = 255;
                    for (int dy = Math.Max(0, y - 1); dy <= Math.Min(source.Height - 1, y + 1); dy++)
                        for (int dx = Math.Max(0, x - 1); dx <= Math.Min(source.Width - 1, x + 1); dx++)
                            darkest = Math.Min(darkest, source.Data[dy * source.Stride + dx * 3 + channel]);
                    result.Data[y * source.Stride + x * 3 + channel] = (byte)darkest;
                }
            }
        }
        result.WriteTo(bitmap);
    }
}
