// Leaves out the items drawn at a font size (rounded to whole points) and, unless the colour is empty, in a fill
// colour, whose text equals (Exact) or contains (Partial) the filter's text; an empty text takes every such item.
using System;
using System.Drawing;

internal class StyledTextFilter : TextPostProcessor
{
    private readonly int fontSize;
    private readonly Color color;
    private readonly string text;
    private readonly MatchMode mode;

    internal StyledTextFilter(int fontSize, Color color, string text, MatchMode mode)
    {
        this.fontSize = fontSize;
        this.color = color;
        this.text = text ?? "";
        this.mode = mode;
    }

    internal override string Apply(LayoutItem item, string value)
    {
        if ((int)Math.Round(item.Size) != fontSize || (!color.IsEmpty && item.brdz.prd.ToArgb() != color.ToArgb()))
            return value;
        bool matches = text.Length == 0 || (mode == MatchMode.Exact ? value.Trim() == text : value.IndexOf(text, StringComparison.Ordinal) >= 0);
        return matches ? null : value;
    }
}
