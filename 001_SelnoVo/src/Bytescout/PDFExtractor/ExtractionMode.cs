// Written from its callers (ExtractionOptionsPanel, PdfExtractor, TableExtractorBase): how an extractor keeps
// the pages it reads.
namespace Bytescout.PDFExtractor
{
    internal enum ExtractionMode
    {
        None,
        Default,
        Normal
    }
}
