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
}
