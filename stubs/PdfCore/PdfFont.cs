// Stand-in for the PDF SDK writer's font: a family (served from DejaVu by FontResolver), a size in points and its
// style.
using PdfSharp.Drawing;

internal sealed class PdfFont
{
    internal PdfFont(string name, float size, bool bold, bool italic, bool underline, bool strikeout)
    {
        FontResolver.Install();
        XFontStyleEx style = (bold ? XFontStyleEx.Bold : 0) | (italic ? XFontStyleEx.Italic : 0) | (underline ? XFontStyleEx.Underline : 0) | (strikeout ? XFontStyleEx.Strikeout : 0);
        Font = new XFont(string.IsNullOrEmpty(name) ? "Arial" : name, size > 0 ? size : 10, style);
    }

    internal XFont Font { get; }

    // a standard font (Bytescout.PDF.StandardFonts) or a plain face: the OCR text layer's
    internal PdfFont(Bytescout.PDF.StandardFonts font, float size) : this(font.ToString(), size, false, false, false, false)
    {
    }

    internal PdfFont(string name, float size) : this(name, size, false, false, false, false)
    {
    }

    /// <summary>The text's width in points at the font's size.</summary>
    internal float GetTextWidth(string text)
    {
        using (XGraphics measure = XGraphics.CreateMeasureContext(new XSize(1, 1), XGraphicsUnit.Point, XPageDirection.Downwards))
            return (float)measure.MeasureString(text, Font).Width;
    }
}

namespace Bytescout.PDF
{
    internal enum StandardFonts
    {
        Helvetica
    }
}
