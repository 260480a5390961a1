// The renderer's glyph hinting, set before a page is drawn. It is kept only: the renderer (ImageWriter, PDFium) hints
// glyphs by itself (no hinting goes with HighSpeed text, which the renderer draws unsmoothed).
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
