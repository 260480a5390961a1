// Replaces the matches of a search string (a regular expression or plain text) in an item's text; without a replacement
// they are removed.
using System.Text.RegularExpressions;

internal class RegexReplacer : TextPostProcessor
{
    private readonly Regex regex;
    private readonly string replacement;

    internal RegexReplacer(string searchString, bool caseSensitive, bool isRegex) : this(searchString, "", caseSensitive, isRegex)
    {
    }

    internal RegexReplacer(string searchString, string replacementString, bool caseSensitive, bool isRegex)
    {
        regex = new Regex(isRegex ? searchString : Regex.Escape(searchString), caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
        replacement = isRegex ? replacementString ?? "" : (replacementString ?? "").Replace("$", "$$");
    }

    internal override string Apply(LayoutItem item, string text)
    {
        return regex.Replace(text, replacement);
    }
}
