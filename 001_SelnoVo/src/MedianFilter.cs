// The median filter (removes specks): each channel of a pixel takes the median of its width x height neighbourhood (cut
// at the image's edges).
using System;
using System.Drawing;

internal static class MedianFilter
{
    internal static void Apply(ref Bitmap bitmap, int width, int height)
    {
        BitmapBytes source = new BitmapBytes(bitmap);
        BitmapBytes result = new BitmapBytes(source.Width, source.Height, source.Stride);
        int rx = Math.Max(0, width / 2), ry = Math.Max(0, height / 2);
        byte[] window = new byte[(2 * rx + 1) * (2 * ry + 1)];
        for (int y = 0; y < source.Height; y++)
        {
            for (int x = 0; x < source.Width; x++)
            {
                for (int channel = 0; channel < 3; channel++)
                {
                    int count = 0;
                    for (int dy = Math.Max(0, y - ry); dy <= Math.Min(source.Height - 1, y + ry); dy++)
                        for (int dx = Math.Max(0, x - rx); dx <= Math.Min(source.Width - 1, x + rx); dx++)
                            window[count++] = source.Data[dy * source.Stride + dx * 3 + channel];
                    Array.Sort(window, 0, count);
                    result.Data[y * source.Stride + x * 3 + channel] = window[count / 2];
                }
            }
        }
        result.WriteTo(bitmap);
    }
}
