// The renderer's helpers: page index checks, pixel sizes, and the conversions of a rendered page to black and white
// (Otsu's threshold on the grey levels, or Bayer's ordered dithering to a 1-bit image).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal static class PageIndexChecker
{
    internal static bool IsSameOrInBounds(int count, int index)
    {
        return index >= 0 && index < count;
    }

    internal static int AsInt(double value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    // The pixels of a 24-bit image as bytes (blue, green, red), its stride, and back.
    private static byte[] ReadPixels(Bitmap image, out int stride)
    {
        BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        stride = data.Stride;
        byte[] pixels = new byte[stride * image.Height];
        Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
        image.UnlockBits(data);
        return pixels;
    }

    private static void WritePixels(Bitmap image, byte[] pixels)
    {
        BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
        Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
        image.UnlockBits(data);
    }

    private static int Luminance(byte[] pixels, int offset)
    {
        return (pixels[offset] * 114 + pixels[offset + 1] * 587 + pixels[offset + 2] * 299) / 1000;
    }

    internal static class Monochrome
    {
        internal static void SlowGrayscale(Bitmap image)
        {
            byte[] pixels = ReadPixels(image, out int stride);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0, i = y * stride; x < image.Width; x++, i += 3)
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = (byte)Luminance(pixels, i);
            WritePixels(image, pixels);
        }

        // Otsu's threshold: the grey level that best parts the histogram into two classes.
        internal static int BinLum(Bitmap image)
        {
            byte[] pixels = ReadPixels(image, out int stride);
            long[] histogram = new long[256];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0, i = y * stride; x < image.Width; x++, i += 3)
                    histogram[Luminance(pixels, i)]++;
            long total = (long)image.Width * image.Height, below = 0;
            double sum = 0, sumBelow = 0, best = -1;
            int threshold = 128;
            for (int level = 0; level < 256; level++)
                sum += level * (double)histogram[level];
            for (int level = 0; level < 256; level++)
            {
                below += histogram[level];
                if (below == 0 || below == total)
                    continue;
                sumBelow += level * (double)histogram[level];
                double meanBelow = sumBelow / below, meanAbove = (sum - sumBelow) / (total - below);
                double between = (double)below * (total - below) * (meanBelow - meanAbove) * (meanBelow - meanAbove);
                if (between > best)
                {
                    best = between;
                    threshold = level + 1;
                }
            }
            return threshold;
        }

        internal static void Threshold(Bitmap image, int threshold)
        {
            byte[] pixels = ReadPixels(image, out int stride);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0, i = y * stride; x < image.Width; x++, i += 3)
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = (byte)(Luminance(pixels, i) < threshold ? 0 : 255);
            WritePixels(image, pixels);
        }
    }

    private static readonly int[,] Bayer = { { 0, 8, 2, 10 }, { 12, 4, 14, 6 }, { 3, 11, 1, 9 }, { 15, 7, 13, 5 } };

    // Bayer's 4x4 ordered dithering into a 1-bit image (palette: 0 black, 1 white).
    internal static void Convert24bbpTo1bpp(ref Bitmap image)
    {
        byte[] pixels = ReadPixels(image, out int stride);
        Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
        BitmapData data = result.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
        byte[] bits = new byte[data.Stride * image.Height];
        for (int y = 0; y < image.Height; y++)
            for (int x = 0; x < image.Width; x++)
                if (Luminance(pixels, y * stride + x * 3) * 16 / 256 > Bayer[y % 4, x % 4])
                    bits[y * data.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
        Marshal.Copy(bits, 0, data.Scan0, bits.Length);
        result.UnlockBits(data);
        result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        image.Dispose();
        image = result;
    }
}
