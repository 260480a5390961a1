// Written from its callers (ExtractorOptionValues; the SDK family's JSON and XML extractors): what an extractor
// does with a page's images: leaves them out, embeds them, or writes them to files beside the output.
namespace Bytescout.PDFExtractor
{
    internal enum ImageHandling
    {
        None,
        Embed,
        OuterFile
    }
}
