// Temporary stand-in, until issue 11 brings src/PageRenderer2.cs: its RenderPage, which PdfAreaExtractor renders
// a page image with: the page at a resolution, in grey if asked. Delete this file when PageRenderer2.cs comes in.
using System.Drawing;
using System.Drawing.Imaging;

internal static class PageRenderer2
{
    internal static Image RenderPage(ImageWriter page, float resolution, bool toGrayscale)
    {
        Bitmap bitmap = page.Render(resolution);
        if (!toGrayscale)
            return bitmap;
        Bitmap grey = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
        grey.SetResolution(resolution, resolution);
        using (Graphics graphics = Graphics.FromImage(grey))
        using (ImageAttributes attributes = new ImageAttributes())
        {
            attributes.SetColorMatrix(new ColorMatrix(new[] { new[] { 0.299f, 0.299f, 0.299f, 0, 0 }, new[] { 0.587f, 0.587f, 0.587f, 0, 0 }, new[] { 0.114f, 0.114f, 0.114f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } }));
            graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
        }
        bitmap.Dispose();
        return grey;
    }
}
