/*
 * Indexes a loaded document's entries by XFA content type, so callers can count, locate and export
 * them by type and position. Loading a stream runs the base load and then builds a map from each
 * content type to the positions of its entries in Document.Entries. Entries are matched to a type
 * by their name through a fixed table. The count, page-number and save methods then turn a type
 * and a per-type index into one document entry through that map.
 */
using Bytescout.PDFExtractor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal class XfaContentIndex : ExtractorBase, IFormContentSource
{
    /// <summary>
    /// Shared name-to-type table, matched exactly with the default string comparer; an entry whose
    /// name is not a key here is left out of the index.
    /// </summary>
    private static readonly Dictionary<string, XFAFormContentType> contentTypesByName;

    /// <summary>
    /// Maps each type to ascending positions in Document.Entries; a type with no matching entry has
    /// no key at all.
    /// </summary>
    private readonly Dictionary<XFAFormContentType, List<int>> entryIndicesByType;

    static XfaContentIndex()
    {
        // "xdp:xdp" and "/xdp:xdp" are separate keys, so opening and closing elements are indexed
        // under different types.
        XfaContentIndex.contentTypesByName = new Dictionary<string, XFAFormContentType>()
        {
            { "config", XFAFormContentType.Config },
            { StringDecoder.Lookup("", 61042), XFAFormContentType.ConnectionSet },
            { "datasets", XFAFormContentType.Datasets },
            { "form", XFAFormContentType.Form },
            { "localeSet", XFAFormContentType.LocaleSet },
            { "postamble", XFAFormContentType.Postamble },
            { "preamble", XFAFormContentType.Preamble },
            { "schema", XFAFormContentType.Schema },
            { "template", XFAFormContentType.Template },
            { "xfdf", XFAFormContentType.Xfdf },
            { "xmpmeta", XFAFormContentType.Xmpmeta },
            { "xdp:xdp", XFAFormContentType.XdpOpening },
            { "/xdp:xdp", XFAFormContentType.XdpClosing },
            { "pdf-security-schema", XFAFormContentType.PDFSecurity }
        };
    }

    public XfaContentIndex()
    {
        this.entryIndicesByType = new Dictionary<XFAFormContentType, List<int>>();
    }

    public XfaContentIndex(string registrationName, string registrationKey) : base(registrationName, registrationKey)
    {
        this.entryIndicesByType = new Dictionary<XFAFormContentType, List<int>>();
    }

    internal override void LoadDocumentFromStream(Stream stream, bool checkPDFA)
    {
        // The base load must run first so Document holds the entries that BuildIndex reads.
        base.LoadDocumentFromStream(stream, checkPDFA);
        this.BuildIndex();
    }

    private void BuildIndex()
    {
        if (RegInfo.RequiresValidation && !RegInfo.IsValidated)
        {
            throw new ExtractionException("01001012");
        }
        // Example: entries named form, datasets, form give Form → [0, 2] and Datasets → [1].
        for (int i = 0; i < Document.Entries.Count; i++)
        {
            XFAFormContentType xFAFormContentType;
            if (!XfaContentIndex.contentTypesByName.TryGetValue(Document.Entries[i].Name, out xFAFormContentType))
            {
                continue;
            }
            // Lists are created on the first entry of a type, which keeps absent types out of the
            // map.
            if (!this.entryIndicesByType.TryGetValue(xFAFormContentType, out List<int> list))
            {
                list = new List<int>();
                this.entryIndicesByType[xFAFormContentType] = list;
            }
            list.Add(i);
        }
    }

    [ComVisible(false)]
    public int CountFields(XFAFormContentType? xfaFormContentType)
    {
        List<int> list;
        if (this.Document == null)
        {
            throw new ExtractionException("01001012");
        }
        if (!xfaFormContentType.HasValue)
        {
            // A null type counts every entry, including those whose names the table does not know.
            return this.Document.Entries.Count;
        }
        // An unindexed type yields 0 rather than an exception.
        this.entryIndicesByType.TryGetValue(xfaFormContentType.Value, out list);
        if (list == null)
        {
            return 0;
        }
        return list.Count;
    }

    public int GetPageNumber(XFAFormContentType xfaFormContentType, int index)
    {
        if (this.Document == null)
        {
            throw new ExtractionException("01001012");
        }
        // The index counts within this type's list, so index 1 for Form in the example above
        // reaches entry 2; an index past the list's end throws from the list indexer.
        this.entryIndicesByType.TryGetValue(xfaFormContentType, out List<int> list);
        if (list != null)
        {
            return this.Document.Entries[list[index]].PageNumber;
        }
        throw new IndexOutOfRangeException("01001013");
    }

    /// <summary>
    /// Writes the selected entry to outputPath through SaveToFile and returns its result, after the
    /// same registration check that BuildIndex makes.
    /// </summary>
    public bool MatchesText(XFAFormContentType xfaFormContentType, int index, string outputPath)
    {
        if (RegInfo.RequiresValidation && !RegInfo.IsValidated)
        {
            throw new ExtractionException("01001012");
        }
        if (this.Document == null)
        {
            throw new ExtractionException("01001012");
        }
        this.entryIndicesByType.TryGetValue(xfaFormContentType, out List<int> list);
        if (list != null)
        {
            return this.Document.Entries[list[index]].SaveToFile(outputPath);
        }
        throw new IndexOutOfRangeException("01001013");
    }

    /// <summary>
    /// Works like MatchesText, but writes the entry into the caller's stream through SaveToStream.
    /// </summary>
    public bool MatchesData(XFAFormContentType xfaFormContentType, int index, Stream stream)
    {
        if (RegInfo.RequiresValidation && !RegInfo.IsValidated)
        {
            throw new ExtractionException("01001012");
        }
        if (this.Document == null)
        {
            throw new ExtractionException("01001012");
        }
        this.entryIndicesByType.TryGetValue(xfaFormContentType, out List<int> list);
        if (list != null)
        {
            return this.Document.Entries[list[index]].SaveToStream(stream);
        }
        throw new IndexOutOfRangeException("01001013");
    }
}
