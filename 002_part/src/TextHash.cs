/// <summary>
/// Column-letter conversions of spreadsheet references: zero-based column index to letters ("A" is
/// 0, "Z" 25, "AA" 26) and back.
/// </summary>
internal static class TextHash
{
    /// <summary>
    /// Letters to zero-based column index; "" gives -1.
    /// </summary>
    internal static int bmsh(string letters)
    {
        int column = 0;
        foreach (char letter in letters)
        {
            column = column * 26 + (letter - 'A' + 1);
        }

        return column - 1;
    }

    /// <summary>
    /// Zero-based column index to letters.
    /// </summary>
    internal static string bmsg(int column)
    {
        string letters = "";
        for (int number = column + 1; number > 0; number = (number - 1) / 26)
        {
            letters = (char)('A' + (number - 1) % 26) + letters;
        }

        return letters;
    }

    /// <summary>
    /// Letter prefix to its one-based column number, so prefixes sort in column order ("" is 0).
    /// </summary>
    internal static ushort Compute(string letters)
    {
        return (ushort)(bmsh(letters) + 1);
    }
}
