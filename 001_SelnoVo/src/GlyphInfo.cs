// A glyph of a text run: where it starts on the page (X, Y: the baseline, points from the top-left corner) and its font
// size.
internal struct GlyphInfo
{
    internal double X;
    internal double Y;
    internal double Size;
}
