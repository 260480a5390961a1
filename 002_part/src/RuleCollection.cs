using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using JsonDocument = Newtonsoft.Json.Linq.JObject;
using JsonValue = Newtonsoft.Json.Linq.JArray;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// A collection of search-and-replaces to perform.
/// </summary>
internal class RuleCollection : IEnumerable
{
    /// <summary>
    /// The search-and-replaces to perform.
    /// </summary>
    private readonly List<SearchRule> rules = new List<SearchRule>();

    /// <summary>
    /// Access a specific search-and-replace to perform on a document by index position.
    /// </summary>
    /// <value>A specific search-and-replace to perform on a document.</value>
    public SearchRule this[int index]
    {
        get
        {
            return rules[index];
        }
        set
        {
            rules[index] = value;
        }
    }

    /// <summary>
    /// Number of search-and-replaces in the collection.
    /// </summary>
    /// <value>The number of search-and-replaces in the collection.</value>
    public int Count
    {
        get
        {
            return rules.Count;
        }
    }


    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The enumerator.</returns>
    public IEnumerator GetEnumerator()
    {
        return rules.GetEnumerator();
    }

    /// <summary>
    /// Creates a copy of the search-and-replace search pair list.
    /// </summary>
    /// <returns>Search-and-replace search pair list copy.</returns>
    [ComVisible(false)]
    public IList<SearchRule> GetRules()
    {
        return rules.GetRange(0, Count);
    }

    /// <summary>
    /// Add a search-and-replace search pair to the collection of search-and-replaces to perform on a document.
    /// </summary>
    /// <param name="searchString">The search string to look for.</param>
    /// <param name="replacementString">The replacement string to replace the found search with.</param>
    /// <param name="isRegex">Optional value indicating whether regular expressions should be used.</param>
    public void Add(string searchString, string replacementString, bool isRegex = false)
    {
        rules.Add(new SearchRule(searchString, replacementString, isRegex, RegexOptions.Multiline));
    }

    /// <summary>
    /// Add a search-and-replace search with regular expression options pair
    /// to the collection of search and replaces to perform on a document.
    /// </summary>
    /// <param name="searchString">The search string to look for.</param>
    /// <param name="replacementString">The replacement string to replace the found search with.</param>
    /// <param name="isRegex">Indication for whether the search is to be regarded as a regular expression or not.</param>
    /// <param name="regexOptions">The regular expression pattern options to use.</param>
    [ComVisible(false)]
    public void Add(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
    {
        rules.Add(new SearchRule(searchString, replacementString, isRegex, regexOptions));
    }

    /// <summary>
    /// Add an existing search and replace pair.
    /// </summary>
    /// <param name="item">Existing search and replace pair.</param>
    public void Add(SearchRule item)
    {
        rules.Add(item);
    }

    /// <summary>
    /// Remove all search-and-replace to perform on a document from the collection.
    /// </summary>
    public void Clear()
    {
        rules.Clear();
    }

    /// <summary>
    /// Checks if a search-and-replace pair exists in the collection.
    /// </summary>
    /// <returns>Whether it exists.</returns>
    internal bool Contains(SearchRule item)
    {
        return rules.Contains(item);
    }

    /// <summary>
    /// Copy all search-and-replaces into an array.
    /// </summary>
    /// <param name="array">Array instance to copy to.</param>
    /// <param name="arrayIndex">Offset to start index copy.</param>
    internal void CopyTo(SearchRule[] array, int arrayIndex)
    {
        rules.CopyTo(array, Math.Max(arrayIndex, 0));
    }

    /// <summary>
    /// Remove a search-and-replace to perform on a document from the collection.
    /// </summary>
    /// <param name="item">The item to be removed.</param>
    /// <returns>Removal success.</returns>
    internal bool Remove(SearchRule item)
    {
        return rules.Remove(item);
    }

    /// <summary>
    /// Get the index position of a search-and-replace to perform on a document.
    /// </summary>
    /// <returns>The index position from <paramref name="item"/>.</returns>
    /// <param name="item">The search-and-replace instance.</param>
    internal int IndexOf(SearchRule item)
    {
        return rules.IndexOf(item);
    }

    /// <summary>
    /// Insert a search-and-replace to perform on a document at a specific index position.
    /// </summary>
    /// <param name="index">The index position to insert at.</param>
    /// <param name="item">The search-and-replace instance to add.</param>
    internal void Insert(int index, SearchRule item)
    {
        rules.Insert(index, item);
    }

    /// <summary>
    /// Remove a search-and-replace at the specified index position.
    /// </summary>
    /// <param name="index">The index position to remove at.</param>
    internal void RemoveAt(int index)
    {
        rules.RemoveAt(index);
    }

    /// <summary>
    /// Used for serializing search and replaces.
    /// </summary>
    /// <param name="document">List of search and replaces.</param>
    internal void ExportTo(ref JsonDocument document)
    {
        List<object> values = new List<object>();
        for (int i = 0; i < rules.Count; i++)
        {
            values.Clear();
            values.Add(rules[i].SearchString);
            values.Add(rules[i].ReplacementString);
            values.Add(rules[i].IsRegex);
            if (rules[i].RegexOptions != RegexOptions.Multiline)
            {
                values.Add(rules[i].RegexOptions);
            }
            string suffix = i > 0 ? (i + 1).ToString() : "";
            document.Add(StringTable2.ccbi("ByteScout.DocumentParser", 61677) + suffix, new JsonValue(values.ToArray()));
        }
    }
}
