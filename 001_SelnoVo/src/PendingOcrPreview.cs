// Temporary stand-in, until the OCR issue brings src/OcrService+ColorCounter.cs: its PreprocessPage, which the
// text extractor's page preview (TableExtractorBase.RenderWatermarkedPage, MainForm's OCR filter preview) renders
// with: the request's page at its resolution. The image filters and the region and colour analysis come with that
// file; until then the page is given as rendered. Delete this file when OcrService+ColorCounter.cs comes in.
using System.Drawing;

internal static partial class OcrService
{
    internal static Bitmap PreprocessPage(OcrService.OcrRequest request, out double pageHeight, bool collectColors, out uint[][] pixels)
    {
        pixels = null;
        int pageIndex = request.Source != null ? request.Source.PageIndex : request.PageNumber;
        using (ImageWriter writer = ImageWriter.Create(pageIndex, request.Renderer, ImageUtils.ImageType.png))
        {
            pageHeight = writer.Height;
            return (Bitmap)PageRenderer2.RenderPage(writer, request.Dpi, false);
        }
    }
}
