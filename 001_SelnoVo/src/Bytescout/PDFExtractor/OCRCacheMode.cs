// How OCR results are cached; cast to the layout's Alignment.
namespace Bytescout.PDFExtractor
{
    internal enum OCRCacheMode
    {
        Off,
        WholePage
    }
}
