// Whether a text is blank.
internal static class GlyphChecks
{
    internal static bool IsWhiteSpace(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsWhiteSpace(c))
                return false;
        }
        return true;
    }
}
