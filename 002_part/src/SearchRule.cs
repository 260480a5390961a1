using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// A search pair in a collection of search-and-replaces to perform.
/// </summary>
internal class SearchRule
{
    /// <summary>
    /// The search to perform.
    /// </summary>
    private readonly string searchString;
    /// <summary>
    /// The replacement in the search.
    /// </summary>
    private readonly string replacementString;
    /// <summary>
    /// Indication if search should be regular expression or plain text.
    /// </summary>
    private readonly bool isRegex;
    /// <summary>
    /// The regular expression pattern options to use when matching.
    /// </summary>
    private readonly RegexOptions regexOptions;

    /// <summary>
    /// The search to perform.
    /// </summary>
    public string SearchString
    {
        get
        {
            return searchString;
        }
    }

    /// <summary>
    /// The replacement in the search.
    /// </summary>
    public string ReplacementString
    {
        get
        {
            return replacementString;
        }
    }

    /// <summary>
    /// Indication if search should be regular expression or plain text.
    /// </summary>
    public bool IsRegex
    {
        get
        {
            return isRegex;
        }
    }

    /// <summary>
    /// The regular expression pattern options to use when matching.
    /// </summary>
    [ComVisible(false)]
    public RegexOptions RegexOptions
    {
        get
        {
            return regexOptions;
        }
    }

    /// <summary>
    /// Prepares a new search-and-replace with a specific search and replacement string.
    /// </summary>
    /// <param name="searchString">The search string to look for.</param>
    /// <param name="replacementString">The replacement string to replace the found search with.</param>
    /// <param name="isRegex">Used for indicating whether regular expressions should be used.</param>
    /// <param name="regexOptions">The regular expression pattern options to use.</param>
    public SearchRule(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
    {
        this.searchString = searchString;
        this.replacementString = replacementString;
        this.isRegex = isRegex;
        this.regexOptions = regexOptions;
    }

    /// <summary>
    /// Whether all values of the other rule are equal to this one.
    /// </summary>
    protected bool EqualsRule(SearchRule other)
    {
        return string.Equals(SearchString, other.SearchString) && IsRegex == other.IsRegex &&
        string.Equals(ReplacementString, other.ReplacementString) && RegexOptions == other.RegexOptions;
    }

    /// <summary>
    /// Whether other thing is equal to this.
    /// </summary>
    /// <returns>true if <paramref name="obj"/> is equal to this instance; otherwise, false.</returns>
    /// <param name="obj">The other thing to test for.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return EqualsRule((SearchRule)obj);
    }

    /// <summary>
    /// Computes a hash code from the rule values.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        return (((SearchString != null ? SearchString.GetHashCode() : 0) * 397 ^ IsRegex.GetHashCode()) * 397 ^ (ReplacementString != null ? ReplacementString.GetHashCode() : 0)) * 397 ^ RegexOptions.GetHashCode();
    }
}
