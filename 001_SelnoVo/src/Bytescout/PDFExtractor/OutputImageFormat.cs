// Written from its callers (ExtractorOptionValues; the SDK family's JSON and XML extractors): the format of the
// images an extractor writes.
namespace Bytescout.PDFExtractor
{
    internal enum OutputImageFormat
    {
        PNG,
        JPEG,
        GIF,
        BMP
    }
}
