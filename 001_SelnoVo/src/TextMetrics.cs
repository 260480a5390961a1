// How readable an extracted text is. The score is the share of its characters, spaces left out, that are letters,
// digits or common punctuation; text scoring UpperThreshold or more reads as plain text.
using System.Globalization;

internal static class TextMetrics
{
    internal const float UpperThreshold = 0.9f;

    internal static float GetScore(string text)
    {
        int total = 0, readable = 0;
        foreach (char c in text)
        {
            if (char.IsWhiteSpace(c))
                continue;
            total++;
            UnicodeCategory category = char.GetUnicodeCategory(c);
            if (char.IsLetterOrDigit(c) || (char.IsPunctuation(c) || char.IsSymbol(c)) && c < 0x2000 && category != UnicodeCategory.OtherSymbol)
                readable++;
        }
        return total == 0 ? 1f : (float)readable / total;
    }
}
