// Written from its callers (PdfAreaExtractor, PageRenderer2): how page images are stored in a PDF.
namespace Bytescout.PDFExtractor
{
    internal enum EmbeddedImageFormat
    {
        JPEG,
        PNG
    }
}
