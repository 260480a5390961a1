// What of a text would be drawn: whether it holds control characters only, and how many of its characters are glyphs
// (neither control characters nor white space).
internal static class TextInspector
{
    internal static bool IsControlOnly(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsControl(c))
                return false;
        }
        return true;
    }

    internal static int CountGlyphs(string text)
    {
        int count = 0;
        foreach (char c in text)
        {
            if (!char.IsControl(c) && !char.IsWhiteSpace(c))
                count++;
        }
        return count;
    }
}
