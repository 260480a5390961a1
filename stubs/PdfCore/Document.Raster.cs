// Stand-in for the PDF SDK's reader (Document.cs), the part that its renderer reads: the document as PDFium
// draws it (Raster, read from the stream the document was opened from), and the constructor that opens a
// stream at once.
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

    private void CloseRaster()
    {
        raster?.Dispose();
        raster = null;
        if (!leaveOpen)
            SourceStream?.Dispose();
    }
}
