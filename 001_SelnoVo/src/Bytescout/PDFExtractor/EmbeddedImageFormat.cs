// Written from its callers (PageRenderer2, ExtractionOptionsPanel): the format that pages and images are
// written in (the panel's list: two entries, JPEG having a quality).
namespace Bytescout.PDFExtractor
{
    internal enum EmbeddedImageFormat
    {
        PNG,
        JPEG
    }
}
