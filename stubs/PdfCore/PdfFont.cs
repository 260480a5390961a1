// Stand-in for the PDF SDK writer's font (PdfFont, with the standard fonts of namespace Bytescout.PDF): a font
// family at a size, measured by PDFsharp through the DejaVu faces of FontResolver.
using PdfSharp.Drawing;

namespace Bytescout.PDF
{
    internal enum StandardFonts
    {
        Helvetica
    }
}

internal sealed class PdfFont
{
    internal PdfFont(Bytescout.PDF.StandardFonts font, float size) : this(font.ToString(), size)
    {
    }

    internal PdfFont(string name, float size)
    {
        FontResolver.Install();
        Font = new XFont(name, size);
    }

    internal XFont Font { get; }

    /// <summary>The text's width in points at the font's size.</summary>
    internal float GetTextWidth(string text)
    {
        using (XGraphics measure = XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards))
            return (float)measure.MeasureString(text, Font).Width;
    }
}
