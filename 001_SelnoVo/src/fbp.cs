// Hidden-string holder for TextExtractor: bonr(n) gives the hidden text number n. The key that would decode it is not
// shipped, so each answers "" (what the decoder gives without it).
internal static class fbp
{
    internal static string bonr(int index)
    {
        return "";
    }
}
