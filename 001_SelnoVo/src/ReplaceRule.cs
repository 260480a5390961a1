/*
 * Holds one search-and-replace rule that never changes after construction: search text,
 * replacement, a regex flag and regex options. Equals and GetHashCode compare all four values, so
 * two separately built rules with the same values are equal. RuleCollection's Contains, IndexOf
 * and Remove rely on this to match rules by value.
 */
using System;
using System.Text.RegularExpressions;

// Holds a search string and its replacement.
internal class ReplaceRule
{
    private readonly string m_searchString;
    private readonly string m_replacementString;
    private readonly bool m_isRegex;
    private readonly RegexOptions m_regexOptions;

    public string SearchString
    {
        get { return m_searchString; }
    }

    public string ReplacementString
    {
        get { return m_replacementString; }
    }

    public bool IsRegex
    {
        get { return m_isRegex; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public RegexOptions Options
    {
        get { return m_regexOptions; }
    }

    public ReplaceRule(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
    {
        m_searchString = searchString;
        m_replacementString = replacementString;
        m_isRegex = isRegex;
        m_regexOptions = regexOptions;
    }

    protected bool IsSameRule(ReplaceRule other)
    {
        // The static string.Equals treats two nulls as equal, so rules with null strings can still
        // match.
        return string.Equals(SearchString, other.SearchString) && IsRegex == other.IsRegex && string.Equals(ReplacementString, other.ReplacementString) && Options == other.Options;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // An exact type check, so an instance of a derived type never equals a base instance with
        // the same values.
        if (obj.GetType() != this.GetType()) return false;
        return IsSameRule((ReplaceRule) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Null strings hash to 0, consistent with Equals treating nulls as equal. The
            // unchecked block lets the multiply by 397 wrap on overflow instead of throwing.
            var hashCode = (SearchString != null ? SearchString.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ IsRegex.GetHashCode();
            hashCode = (hashCode*397) ^ (ReplacementString != null ? ReplacementString.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ Options.GetHashCode();
            return hashCode;
        }
    }
}
