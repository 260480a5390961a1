// Stand-in part of the PDF SDK writer: the fonts PDFsharp draws text with. Linux has no font lookup for
// PDFsharp, so every family is served from DejaVu (Debian's fonts-dejavu-core): Sans, or Mono for
// fixed-pitch families, or Serif for Times-like ones, in their bold and italic faces.
using System.IO;
using PdfSharp.Fonts;

internal sealed class FontResolver : IFontResolver
{
    private const string Folder = "/usr/share/fonts/truetype/dejavu/";

    // Installs the resolver once, before PDFsharp first draws text.
    internal static void Install()
    {
        if (GlobalFontSettings.FontResolver == null)
            GlobalFontSettings.FontResolver = new FontResolver();
    }

    public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
    {
        string family = familyName.ToLowerInvariant();
        string face = family.Contains("courier") || family.Contains("mono") ? "DejaVuSansMono"
            : family.Contains("times") || family.Contains("serif") ? "DejaVuSerif"
            : "DejaVuSans";
        string style = isBold && isItalic ? "-BoldOblique" : isBold ? "-Bold" : isItalic ? "-Oblique" : "";
        if (face == "DejaVuSerif" && isItalic)
            style = style.Replace("Oblique", "Italic");
        return new FontResolverInfo(face + style);
    }

    public byte[] GetFont(string faceName)
    {
        return File.ReadAllBytes(Folder + faceName + ".ttf");
    }
}
