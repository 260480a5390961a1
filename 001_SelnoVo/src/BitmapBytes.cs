// Written for the OCR image filters (OcrService.PreprocessPage, OcrPageSettings): a bitmap's pixels as 24-bit
// bytes (blue, green, red; rows of Stride bytes), read once and written back.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapBytes
{
    internal readonly int Width;
    internal readonly int Height;
    internal readonly int Stride;
    internal readonly byte[] Data;

    internal BitmapBytes(Bitmap bitmap)
    {
        Width = bitmap.Width;
        Height = bitmap.Height;
        BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        Stride = bits.Stride;
        Data = new byte[Stride * Height];
        Marshal.Copy(bits.Scan0, Data, 0, Data.Length);
        bitmap.UnlockBits(bits);
    }

    internal BitmapBytes(int width, int height, int stride)
    {
        Width = width;
        Height = height;
        Stride = stride;
        Data = new byte[stride * height];
    }

    /// <summary>The pixel's grey level (0 black to 255 white).</summary>
    internal int Gray(int x, int y)
    {
        int i = y * Stride + x * 3;
        return (Data[i] * 114 + Data[i + 1] * 587 + Data[i + 2] * 299) / 1000;
    }

    /// <summary>Each channel of each pixel through a table of 256 values.</summary>
    internal void Map(byte[] table)
    {
        for (int y = 0; y < Height; y++)
            for (int i = y * Stride, end = i + Width * 3; i < end; i++)
                Data[i] = table[Data[i]];
    }

    /// <summary>Writes the bytes into the bitmap (as 24-bit pixels, whatever its format).</summary>
    internal void WriteTo(Bitmap bitmap)
    {
        BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
        for (int y = 0; y < Height; y++)
            Marshal.Copy(Data, y * Stride, bits.Scan0 + y * bits.Stride, Width * 3);
        bitmap.UnlockBits(bits);
    }

    internal static byte Clamp(double value)
    {
        return (byte)(value < 0d ? 0 : value > 255d ? 255 : (int)(value + 0.5));
    }
}
