// How page images are stored in a PDF, and the format images are extracted in (the order of the other version's list:
// JPEG, PNG).
namespace Bytescout.PDFExtractor
{
    internal enum EmbeddedImageFormat
    {
        JPEG,
        PNG
    }
}
