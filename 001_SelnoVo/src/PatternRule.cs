/*
 * Decides whether a text satisfies a rule's keywords under an all-or-any condition and reports the
 * earliest position where one was found. Matches trims each keyword, sends slash-delimited ones
 * such as "/abc/i" to a regular-expression search and the rest to a culture-aware substring
 * search, and counts the hits. The case-sensitivity flag set at construction applies to both kinds
 * of search.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal class PatternRule
{
    private readonly MatchType matchType;
    private readonly bool isCaseSensitive;

    private readonly List<string> keywords = new List<string>();

    internal PatternRule(MatchType matchType, IEnumerable<string> keywords, bool isCaseSensitive)
    {
        this.matchType = matchType;
        this.keywords.AddRange(keywords);
        this.isCaseSensitive = isCaseSensitive;
    }

    /// <summary>
    /// Returns true with minIndex set to the smallest hit position among the keywords tested;
    /// otherwise minIndex stays -1.
    /// </summary>
    internal bool Matches(string text, out int minIndex)
    {
        var matches = 0;
        var firstIndex = int.MaxValue;
        minIndex = -1;

        // try to find a match in text
        foreach (var key in keywords)
        {
            var kw = key.Trim();

            var index = Regex.IsMatch(kw, @"^/.*/[a-z]*$") ? FindRegex(kw, text) : FindText(kw, text);

            if (index > -1)
            {
                ++matches;
                firstIndex = System.Math.Min(index, firstIndex);
            }

            // And stops at the first missing keyword because it can no longer succeed; Or keeps
            // scanning through hits and stops at the first miss after any hit, so minIndex
            // reflects only the keywords checked up to that point.
            if (index == -1)
            {
                if (matchType == MatchType.And)
                {
                    break;
                }

                if (matchType == MatchType.Or && matches > 0)
                {
                    break;
                }
            }
        }

        if ((matchType == MatchType.And && matches == keywords.Count)
            || (matchType == MatchType.Or && matches > 0))
        {
            minIndex = firstIndex;
            return true;
        }

        return false;
    }

    private int FindRegex(string pattern, string text)
    {
        // For "/abc/im", pos is 4, so the flag text is "/im" and the pattern body below becomes
        // "abc".
        var pos = pattern.LastIndexOf("/", System.StringComparison.Ordinal);
        RegexOptions rxOpt = 0;

        {
            // parse the REGEX options
            var rxss = pattern.Substring(pos);

            // set the regex options
            if (rxss.IndexOf("m", System.StringComparison.Ordinal) != -1)
            {
                rxOpt = rxOpt | RegexOptions.Multiline;
            }

            // A case-insensitive rule ignores case even when the pattern has no i flag.
            if (rxss.IndexOf("i", System.StringComparison.Ordinal) != -1 || !isCaseSensitive)
            {
                rxOpt = rxOpt | RegexOptions.IgnoreCase;
            }

            if (rxss.IndexOf("e", System.StringComparison.Ordinal) != -1)
            {
                rxOpt = rxOpt | RegexOptions.Singleline;
            }


            pattern = pattern.Substring(1, pos - 1); // remove the trailing and leading "/"
        }

        var r = Regex.Match(text, pattern, rxOpt);

        return r.Success ? r.Index : -1;
    }

    private int FindText(string pattern, string text)
    {
        return text.IndexOf(pattern.Trim(), isCaseSensitive ? System.StringComparison.InvariantCulture : System.StringComparison.InvariantCultureIgnoreCase);
    }
}
