// The vector image panel's renderer (the SDK family calls it VectorRenderer), whose RenderPageToFile writes a page as
// an EMF metafile. The page is drawn as the raster renderer draws it (PdfImageExporter: its licence state, trial mark
// and options), at the resolution given, and the metafile holds that picture (one EMR_STRETCHDIBITS record). The file
// is written here record by record: Mono's libgdiplus records no metafile (a Metafile it is asked to write comes out
// with 0 bytes).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal class PageRenderer : PdfImageExporter
{
    public PageRenderer(string registrationName, string registrationKey) : base(registrationName, registrationKey)
    {
    }

    public void RenderPageToFile(string path, int pageIndex, float resolution)
    {
        using (Bitmap page = (Bitmap)RenderImage(pageIndex, resolution))
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            WriteMetafile(stream, page, resolution);
        }
    }

    // EMF: the header, the picture (24-bit, bottom-up rows), the end.
    private static void WriteMetafile(Stream stream, Bitmap page, float resolution)
    {
        int width = page.Width, height = page.Height, rowLength = (width * 3 + 3) & ~3;
        byte[] bits = new byte[rowLength * height];
        BitmapData data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        for (int y = 0; y < height; y++)
            Marshal.Copy(data.Scan0 + (height - 1 - y) * data.Stride, bits, y * rowLength, width * 3);
        page.UnlockBits(data);
        int millimetersX = (int)Math.Round(width * 25.4 / resolution), millimetersY = (int)Math.Round(height * 25.4 / resolution);
        int pictureSize = 80 + 40 + bits.Length, total = 88 + pictureSize + 20;

        BinaryWriter writer = new BinaryWriter(stream);
        // EMR_HEADER: bounds (pixels), frame (0.01 mm), signature " EMF", version, size, records, handles,
        // reserved, description, palette, the reference device in pixels and millimetres
        writer.Write(1); writer.Write(88);
        writer.Write(0); writer.Write(0); writer.Write(width - 1); writer.Write(height - 1);
        writer.Write(0); writer.Write(0); writer.Write(millimetersX * 100); writer.Write(millimetersY * 100);
        writer.Write(0x464D4520); writer.Write(0x10000); writer.Write(total); writer.Write(3);
        writer.Write((short)1); writer.Write((short)0); writer.Write(0); writer.Write(0); writer.Write(0);
        writer.Write(width); writer.Write(height); writer.Write(millimetersX); writer.Write(millimetersY);
        // EMR_STRETCHDIBITS: bounds, destination, source, the bitmap's header and bits, DIB_RGB_COLORS, SRCCOPY
        writer.Write(81); writer.Write(pictureSize);
        writer.Write(0); writer.Write(0); writer.Write(width - 1); writer.Write(height - 1);
        writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(width); writer.Write(height);
        writer.Write(80); writer.Write(40); writer.Write(120); writer.Write(bits.Length);
        writer.Write(0); writer.Write(0x00CC0020); writer.Write(width); writer.Write(height);
        // BITMAPINFOHEADER
        int dotsPerMeter = (int)Math.Round(resolution / 0.0254);
        writer.Write(40); writer.Write(width); writer.Write(height); writer.Write((short)1); writer.Write((short)24);
        writer.Write(0); writer.Write(bits.Length); writer.Write(dotsPerMeter); writer.Write(dotsPerMeter); writer.Write(0); writer.Write(0);
        writer.Write(bits);
        // EMR_EOF
        writer.Write(14); writer.Write(20); writer.Write(0); writer.Write(16); writer.Write(20);
        writer.Flush();
    }
}
