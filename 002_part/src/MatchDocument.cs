using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// Document that collects positioned words per page.
/// </summary>
internal class MatchDocument : BlockSourceBase
{
    /// <summary>
    /// Main text collection.
    /// </summary>
    /// <value>The text collection instance.</value>
    private LazyList<TextBlock> blocks;

    /// <summary>
    /// Main text collection.
    /// </summary>
    /// <value>The text collection instance.</value>
    internal override LazyList<TextBlock> Blocks
    {
        get
        {
            if (blocks == null && this.bxoh != null)
            {
                blocks = new LazyList<TextBlock>(TextLine.arka(bxoh));
                blocks.coem = cobt == CollectionMode.Watermark;
            }
            return blocks;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MatchDocument"/> class.
    /// </summary>
    public MatchDocument()
    : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MatchDocument"/> class.
    /// </summary>
    public MatchDocument(string user, string key)
    : base(user, key)
    {
    }

    /// <summary>
    /// Get the text instance for a page, defaults to all pages.
    /// </summary>
    /// <param name="pageIndex">The 0 base index of the page number to target. Targets all pages by default.</param>
    /// <returns>The text instance to access the fragment from.</returns>
    public MatchSet GetMatches(int pageIndex = -1)
    {
        if (pageIndex == -1)
        {
            return GetMatchesInRange(0, -1);
        }
        return GetMatchesInRange(pageIndex, pageIndex);
    }

    /// <summary>
    /// Get the text instance for a page range.
    /// </summary>
    /// <param name="firstPage">The 0 base index of the first page number to target. Negative values start at the first page.</param>
    /// <param name="lastPage">The 0 base index of the last page number to target. Negative or too large values end at the last page.</param>
    /// <returns>The text instance to access the fragment from.</returns>
    public MatchSet GetMatchesInRange(int firstPage, int lastPage)
    {
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 60821));
        }
        List<int> pages = new List<int>();
        if (firstPage < 0)
        {
            firstPage = 0;
        }
        if (lastPage < 0 || lastPage > Blocks.Count - 1)
        {
            lastPage = Blocks.Count - 1;
        }
        if (firstPage > lastPage)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 63465));
        }
        for (int page = firstPage; page <= lastPage; page++)
        {
            pages.Add(page);
        }
        return GetMatchesByIndex(pages);
    }

    /// <summary>
    /// Get the text instance for the pages described by a page range string.
    /// </summary>
    /// <param name="pages">The page range description.</param>
    /// <returns>The text instance to access the fragment from.</returns>
    public MatchSet FindMatches(string pages)
    {
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 59554));
        }
        return GetMatchesByIndex(Helpers.bxbs(pages, Blocks.Count));
    }

    /// <summary>
    /// Get the text instance for many pages.
    /// </summary>
    /// <param name="pages">List of 0 base indexes of the pages to extract text fragments from.</param>
    /// <returns>The text instance to access the fragment from.</returns>
    [ComVisible(false)]
    public MatchSet GetMatchesByIndex(IList<int> pages)
    {
        if (cobk.cojg && !cobk.coji)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 58355));
        }
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 60359));
        }
        if (pages == null)
        {
            throw new ArgumentException(StringTable2.ccbi("ByteScout.DocumentParser", 63565));
        }
        MatchSet result = new MatchSet();
        for (int i = 0; i < pages.Count; i++)
        {
            if (!Helpers.bxbq(Blocks, pages[i]))
            {
                throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 57838));
            }
            LineAnalyzer analyzer = new LineAnalyzer(GetWords(pages[i])) { cobi = 4f, cobj = true };
            analyzer.bxky();
            foreach (TextSegment segment in analyzer.bxko)
            {
                List<float> offsets = new List<float>();
                for (int g = 1; g < segment.bxjw.Count; g++)
                {
                    offsets.Add((segment.bxjw[g - 1].bxhh + segment.bxjw[g].bxhg) / 2);
                }
                result.Add(pages[i], segment.bxjv, offsets.ToArray());
            }
        }
        result.bylm();
        return result;
    }

    /// <summary>
    /// Gets a list of single separated words for the requested page, with word position boxes.
    /// </summary>
    /// <returns>The words.</returns>
    /// <param name="pageIndex">The 0 base index of the page number to use.</param>
    private List<TextRegion> GetWords(int pageIndex)
    {
        List<TextRegion> words = new List<TextRegion>();
        TextLine line = (TextLine)Blocks[pageIndex];
        bxqr(line);
        if (bxok == RectangleF.Empty)
        {
            RectangleF area = new RectangleF(0f, 0f, (float)(line.aqmc - line.aqma), (float)(line.aqmd - line.aqmb));
            bxqt(line, area);
        }
        else
        {
            bxqt(line, bxok);
        }
        if (bxqs())
        {
            line.aqnn = true;
        }
        line.aqwf(false);
        int fragmentCount = line.chhx;
        for (int fragment = 0; fragment < fragmentCount; fragment++)
        {
            int lineCount = line.aqwi(fragment);
            for (int n = 0; n < lineCount; n++)
            {
                CellRenderInfo cell = line.aqxd(fragment, n);
                string text = line.aquc(cell, false, false) ?? "";
                text = text.Trim();
                if (cell != null && !cell.Data.chew && text.Length > 0)
                {
                    CellView view = cell.View;
                    double x = view.cgwz;
                    double y = view.cgxc;
                    if (bxok != RectangleF.Empty)
                    {
                        x += bxok.X + line.aqme - line.aqma;
                        if (line.aqmf >= 0)
                        {
                            y += bxok.Y - line.aqmf + line.aqmd - line.chho;
                        }
                    }
                    else
                    {
                        x += line.aqme - line.aqma;
                        if (line.aqmf < 0)
                        {
                            y += line.chho + line.aqmf - line.aqmb;
                        }
                        else
                        {
                            y += line.aqmf - line.aqmb;
                        }
                    }
                    if (!(x < 0) && !(y < 0))
                    {
                        double width = view.cgxd;
                        double height = view.cgxe;
                        TextRegion region = new TextRegion()
                        {
                            bxho = text,
                            bxhn = new RectangleF((float)x, (float)y, (float)width, (float)height)
                        };
                        words.Add(region);
                    }
                }
            }
        }
        return words;
    }

    /// <summary>
    /// Gets in a serialized string format, a list of words from a page number.
    /// </summary>
    /// <param name="pageIndex">The 0 base index of the page number to get text from.</param>
    /// <returns>The JSON data.</returns>
    public string GetText(int pageIndex = -1)
    {
        return SerializeMatches(GetMatches(pageIndex));
    }

    /// <summary>
    /// Gets in a serialized string format, a list of words from a page number range.
    /// </summary>
    /// <param name="firstPage">The 0 base index of the first page number to get text from.</param>
    /// <param name="lastPage">The 0 base index of the last page number to get text from.</param>
    /// <returns>The JSON data.</returns>
    public string GetTextInRange(int firstPage, int lastPage)
    {
        return SerializeMatches(GetMatchesInRange(firstPage, lastPage));
    }

    /// <summary>
    /// Gets in a serialized string format, a list of words from a page range description.
    /// </summary>
    /// <param name="pages">The page range description.</param>
    /// <returns>The JSON data.</returns>
    public string GetTextForSearch(string pages)
    {
        return SerializeMatches(FindMatches(pages));
    }

    /// <summary>
    /// Gets in a serialized string format, a list of words from a page number range.
    /// </summary>
    /// <param name="pages">List of 0 base indexes of the pages to extract text fragments from.</param>
    /// <returns>The JSON data.</returns>
    [ComVisible(false)]
    public string GetTextByIndex(IList<int> pages)
    {
        return SerializeMatches(GetMatchesByIndex(pages));
    }

    private string SerializeMatches(MatchSet matches)
    {
        JsonDocument document = new JsonDocument();
        document.Add(new JsonProperty(StringTable2.ccbi("ByteScout.DocumentParser", 61317), JsonValue.aipk(matches)));
        SerializerSettings settings = new SerializerSettings()
        {
            cfsj = JsonFormat.Minified,
            cfrz = new PropertyFilterResolver(new string[] { StringTable2.ccbi("ByteScout.DocumentParser", 60078) })
        };
        return JsonConvert.aepx(document, settings);
    }

    private class PropertyFilterResolver : ContractResolver
    {
        private readonly HashSet<string> excludedNames;
        public PropertyFilterResolver(IEnumerable<string> names)
        {
            excludedNames = new HashSet<string>(names);
        }
        protected override JsonMemberInfo CreateProperty(MemberInfo member, MemberContext context)
        {
            JsonMemberInfo property = base.CreateProperty(member, context);
            if (excludedNames.Contains(property.cfyf))
            {
                property.ShouldSerialize = delegate(object x)
                {
                    return false;
                };
            }
            return property;
        }
    }
}
