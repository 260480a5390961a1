// Stand-in for the PDF SDK's reader (Document.cs), the part that 001's layout stage reads: page count and
// pages of the PdfPig document, the file name (bquk) and source mode (nvz) that the layout reads as its
// Context, and the fonts that the pages use.
using System;
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig.Content;

internal partial class Document
{
    private readonly List<PageFont> fonts = new List<PageFont>();

    internal string bquk => FileName;
    internal ContextMode nvz;

    public bool Load(Stream stream, bool checkPdfA)
    {
        Open(stream, checkPdfA);
        return Pdf != null;
    }

    public int PageCount => Pdf.NumberOfPages;

    internal Page GetPdfPage(int index) => Pdf.GetPage(index + 1);

    internal PageFont GetFont(int index) => fonts[index];

    // The font of a letter, registered once per name.
    internal PageFont RegisterFont(Letter letter, Dictionary<string, double> spaceWidths)
    {
        string name = letter.FontName ?? "";
        PageFont font = fonts.Find(f => f.Name == name);
        if (font != null)
        {
            if (font.SpaceWidth == 0 && spaceWidths.TryGetValue(name, out double known))
                font.SpaceWidth = known;
            return font;
        }
        var details = letter.GetFont();
        font = new PageFont
        {
            Index = fonts.Count,
            Name = name,
            Ascent = details?.GetAscent() ?? 0.8,
            Descent = details?.GetDescent() ?? -0.2,
            SpaceWidth = spaceWidths.TryGetValue(name, out double width) ? width : 0,
            Bold = letter.Font?.IsBold ?? false,
            Italic = letter.Font?.IsItalic ?? false
        };
        if (font.Ascent - font.Descent <= 0)
        {
            font.Ascent = 0.8;
            font.Descent = -0.2;
        }
        fonts.Add(font);
        return font;
    }
}

