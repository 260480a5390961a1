// Stand-in for the PDF SDK's reader (Document.cs), the part that its renderer reads: the document as PDFium
// draws it (Raster, read from the stream the document was opened from), the constructor that opens a
// stream at once, and a page's image.
using System.IO;

internal partial class Document
{
    private PdfiumDocument raster;
    private bool leaveOpen = true;

    internal Document()
    {
    }

    internal Document(Stream stream, bool checkPdfA, bool leaveOpen)
    {
        this.leaveOpen = leaveOpen;
        Open(stream, checkPdfA);
    }

    internal PdfiumDocument Raster
    {
        get
        {
            if (raster == null)
            {
                if (SourceStream == null)
                    throw new Bytescout.PDF.CoreException("No document is open.");
                using (var copy = new MemoryStream())
                {
                    long position = SourceStream.Position;
                    SourceStream.Position = 0;
                    SourceStream.CopyTo(copy);
                    SourceStream.Position = position;
                    raster = new PdfiumDocument(copy.ToArray());
                }
            }
            return raster;
        }
    }

    // The image of a page: the page drawn at 300 dpi on white (a document read from images is not opened here, so
    // a page image is the page as PDFium draws it).
    internal System.Drawing.Bitmap GetPageImage(int pageIndex)
    {
        System.Drawing.SizeF size = Raster.GetPageSize(pageIndex);
        var image = new System.Drawing.Bitmap(System.Math.Max(1, (int)System.Math.Round(size.Width * 300f / 72f)), System.Math.Max(1, (int)System.Math.Round(size.Height * 300f / 72f)), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using (var graphics = System.Drawing.Graphics.FromImage(image))
            graphics.Clear(System.Drawing.Color.White);
        Raster.Render(pageIndex, image, System.Drawing.RectangleF.Empty, PageObjects.All, -1, 0);
        image.SetResolution(300f, 300f);
        return image;
    }

    private void CloseRaster()
    {
        raster?.Dispose();
        raster = null;
        if (!leaveOpen)
            SourceStream?.Dispose();
    }
}
