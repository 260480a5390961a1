// Stand-in for the Tesseract wrapper's page images (its Pix types and its converters from a Bitmap): the
// image's pixels as RGB rows, with its resolution, as Tesseract's SetImage takes them.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal abstract class PixImage : IDisposable
{
    internal byte[] Data;

    internal int Width;

    internal int Height;

    internal int Resolution;

    protected void Read(Bitmap bitmap)
    {
        Width = bitmap.Width;
        Height = bitmap.Height;
        Resolution = (int)Math.Round(bitmap.HorizontalResolution);
        Bitmap rgb = bitmap;
        if (bitmap.PixelFormat != PixelFormat.Format24bppRgb)
        {
            rgb = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(rgb))
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(bitmap, 0, 0, Width, Height);
            }
        }
        try
        {
            BitmapData bits = rgb.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            Data = new byte[Width * 3 * Height];
            for (int y = 0; y < Height; y++)
            {
                int row = y * Width * 3;
                Marshal.Copy(bits.Scan0 + y * bits.Stride, Data, row, Width * 3);
                // GDI+ keeps blue first
                for (int x = row; x < row + Width * 3; x += 3)
                {
                    byte blue = Data[x];
                    Data[x] = Data[x + 2];
                    Data[x + 2] = blue;
                }
            }
            rgb.UnlockBits(bits);
        }
        finally
        {
            if (rgb != bitmap)
                rgb.Dispose();
        }
    }

    protected static T Load<T>(string fileName, Func<Bitmap, T> convert)
    {
        using (Bitmap bitmap = new Bitmap(fileName))
            return convert(bitmap);
    }

    public void Dispose()
    {
        Data = null;
    }
}

namespace Tesseract4
{
    internal sealed class Pix : PixImage
    {
        internal static Pix FromBitmap(Bitmap bitmap)
        {
            Pix pix = new Pix();
            pix.Read(bitmap);
            return pix;
        }

        internal static Pix LoadFromFile(string fileName)
        {
            return Load(fileName, FromBitmap);
        }
    }
}

internal static class PixConverter
{
    // ToPix
    internal static Tesseract4.Pix anqe(Bitmap bitmap)
    {
        return Tesseract4.Pix.FromBitmap(bitmap);
    }
}

internal sealed class Pix2 : PixImage
{
    internal static Pix2 FromBitmap(Bitmap bitmap)
    {
        Pix2 pix = new Pix2();
        pix.Read(bitmap);
        return pix;
    }

    // LoadFromFile
    internal static Pix2 anbp(string fileName)
    {
        return Load(fileName, FromBitmap);
    }
}

internal static class LegacyPixConverter
{
    // ToPix
    internal static Pix2 aneb(Bitmap bitmap)
    {
        return Pix2.FromBitmap(bitmap);
    }
}
