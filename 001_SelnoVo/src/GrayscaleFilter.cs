// The grayscale filter: each pixel takes its grey level (luminance) in all three channels.
using System.Drawing;

internal static class GrayscaleFilter
{
    internal static void Apply(ref Bitmap bitmap)
    {
        BitmapBytes pixels = new BitmapBytes(bitmap);
        for (int y = 0; y < pixels.Height; y++)
        {
            for (int x = 0; x < pixels.Width; x++)
            {
                byte gray = (byte)pixels.Gray(x, y);
                int i = y * pixels.Stride + x * 3;
                pixels.Data[i] = pixels.Data[i + 1] = pixels.Data[i + 2] = gray;
            }
        }
        pixels.WriteTo(bitmap);
    }
}
