// Written from its caller (PdfImageExporter): the renderer's glyph hinting, set before a page is drawn. The
// renderer (ImageWriter, PDFium) hints glyphs by itself, so the setting is kept for the next render only.
internal static class FontRenderSettings
{
    internal static FontHinting TextFontHinting { get; set; } = FontHinting.InRendererWeak;
}

internal enum FontHinting
{
    None,
    InRendererWeak,
    InRendererStrong
}
