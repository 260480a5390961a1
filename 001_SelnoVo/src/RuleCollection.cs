/*
 * Keeps an ordered list of ReplaceRule items with list-style add, insert, remove and lookup, and
 * writes the rules to JSON. Adding by strings without options gives Multiline, which serialization
 * treats as the default and leaves out. Lookups and removals compare rules by value through
 * ReplaceRule.Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// Encapsulates list of keywords.
internal class RuleCollection : IEnumerable
{
    /// <summary>
    /// Rules stay in insertion order, and duplicates are allowed.
    /// </summary>
    readonly List<ReplaceRule> m_pages = new List<ReplaceRule>();

    /// <summary>
    /// Indexer is implemented.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ReplaceRule this[int index]
    {
        get { return m_pages[index]; }
        set { m_pages[index] = value; }
    }

    /// <summary>
    /// GetEnumerator is implemented.
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetEnumerator()
    {
        return m_pages.GetEnumerator();
    }

    /// <summary>
    /// Count property is implemented.
    /// </summary>
    public int Count
    {
        get { return m_pages.Count; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public IList<ReplaceRule> GetRules()
    {
        // GetRange returns a new list, so adding to or removing from it leaves the collection
        // unchanged; the rule objects themselves are shared.
        return m_pages.GetRange(0, Count);
    }

    /// <summary>
    /// Adds a rule.
    /// </summary>
    /// <param name="searchString">Text to search for.</param>
    /// <param name="replacementString"></param>
    /// <param name="isRegex"></param>
    public void Add(string searchString, string replacementString, bool isRegex = false)
    {
        // Multiline is the default here, matching the value SerializeRules omits.
        m_pages.Add(new ReplaceRule(searchString, replacementString, isRegex, RegexOptions.Multiline));
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void Add(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
    {
        m_pages.Add(new ReplaceRule(searchString, replacementString, isRegex, regexOptions));
    }

    public void Add(ReplaceRule item)
    {
        m_pages.Add(item);
    }

    public void Clear()
    {
        m_pages.Clear();
    }

    internal bool Contains(ReplaceRule item)
    {
        // Matches by value, so a newly built rule with the same fields is found.
        return m_pages.Contains(item);
    }

    internal void CopyTo(ReplaceRule[] array, int arrayIndex)
    {
        m_pages.CopyTo(array);
    }

    internal bool Remove(ReplaceRule item)
    {
        // Removes only the first equal rule and returns false when none matches.
        return m_pages.Remove(item);
    }

    internal int IndexOf(ReplaceRule item)
    {
        return m_pages.IndexOf(item);
    }

    internal void Insert(int index, ReplaceRule item)
    {
        m_pages.Insert(index, item);
    }

    internal void RemoveAt(int index)
    {
        m_pages.RemoveAt(index);
    }

    /// <summary>
    /// Writes each rule as a property named "keyword", "keyword2", "keyword3" and so on. Each value
    /// is an array of search text, replacement and regex flag. The options are appended only when
    /// they differ from plain Multiline, so Multiline|IgnoreCase or None are written and Multiline
    /// is not.
    /// </summary>
    internal void SerializeRules(ref JsonObject json)
    {
        var args = new List<object>();
        for (int i = 0; i < m_pages.Count; i++)
        {
            // The argument list is reused across iterations. Clearing it is safe because ToArray
            // below copies the values into each JsonArray.
            args.Clear();
            args.Add(m_pages[i].SearchString);
            args.Add(m_pages[i].ReplacementString);
            args.Add(m_pages[i].IsRegex);
            if (m_pages[i].Options != RegexOptions.Multiline)
            {
                args.Add(m_pages[i].Options);
            }
            // The first key has no number suffix, so index 1 is written as "keyword2".
            json.Add("keyword" + (i > 0 ? (i + 1).ToString() : ""), new JsonArray(args.ToArray()));
        }
    }
}
