// The conversions between COM variants and bytes (aqja: a variant holding bytes to a byte array; aqjb: a byte array to
// a variant), and the checks and parsing of page indices and ranges the extractors share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal static class ByteConverter
{
    internal static byte[] aqja(object value)
    {
        if (value is byte[] bytes)
            return bytes;
        if (value is Array array)
        {
            bytes = new byte[array.Length];
            int i = 0;
            foreach (object item in array)
                bytes[i++] = Convert.ToByte(item);
            return bytes;
        }
        throw new ArgumentException("The value holds no bytes.", "value");
    }

    // A byte array is handed to COM as a variant holding a byte array.
    internal static object aqjb(byte[] bytes)
    {
        return bytes;
    }

    internal static bool IsValidIndex(this ICollection items, int index)
    {
        return index >= 0 && index < items.Count;
    }

    internal static bool BelongsTo(int count, int index)
    {
        return index >= 0 && index < count;
    }

    /// <summary>Zero-based page indices of a range string such as "1,3,5-7" (one-based pages; "5-" runs to the
    /// last page).</summary>
    internal static IList<int> ParsePageRange(string ranges, int pageCount)
    {
        List<int> pages = new List<int>();
        foreach (string part in (ranges ?? "").Split(','))
        {
            string range = part.Trim();
            if (range.Length == 0)
                continue;
            int dash = range.IndexOf('-');
            int first = int.Parse(dash < 0 ? range : range.Substring(0, dash).Trim());
            int last = dash < 0 ? first : range.Substring(dash + 1).Trim().Length == 0 ? pageCount : int.Parse(range.Substring(dash + 1).Trim());
            if (first < 1 || last > pageCount || first > last)
                throw new ArgumentOutOfRangeException("ranges", range);
            for (int page = first; page <= last; page++)
                pages.Add(page - 1);
        }
        return pages;
    }

    /// <summary>The text with its Unicode spaces as ' ' and its Unicode hyphens and dashes as '-' (the extractors'
    /// NormalizeText).</summary>
    internal static string NormalizeText(string text)
    {
        StringBuilder result = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            UnicodeCategory category = char.GetUnicodeCategory(c);
            result.Append(category == UnicodeCategory.SpaceSeparator ? ' ' : category == UnicodeCategory.DashPunctuation ? '-' : c);
        }
        return result.ToString();
    }

    /// <summary>The text without the spaces between digits ("1 234,50" gives "1234,50"), as a number is read from it.</summary>
    internal static string Normalize(string text)
    {
        return System.Text.RegularExpressions.Regex.Replace(text, @"(?<=\d)\s+(?=\d)", "");
    }

    /// <summary>The text helpers the extractors share: a random source, and the fonts the cells of one page are written
    /// in, which ResetCache lets go of when the next page begins.</summary>
    internal static class TextHelper
    {
        internal static readonly Dictionary<string, System.Drawing.Font> Fonts = new Dictionary<string, System.Drawing.Font>();

        internal static Random CreateRandom()
        {
            return new Random();
        }

        internal static void ResetCache()
        {
            lock (Fonts)
            {
                foreach (System.Drawing.Font font in Fonts.Values)
                    font.Dispose();
                Fonts.Clear();
            }
        }
    }
}
