// The rest of TextExtractor (which the root family calls ExtractorEngine): the constructor with a registration, the
// layout it asks of the page, the settings the panels set, and the search for text objects and content that the
// selection tools remove. Coordinates are points from the page's top-left corner.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Bytescout.PDFExtractor
{
    internal partial class TextExtractor
    {
        public TextExtractor(string registrationName, string registrationKey) : base(registrationName, registrationKey)
        {
            InitProperties();
        }

        internal override OutputFormat2 Layout => OutputFormat2.Text;

        /// <summary>Whether progress is reported (ProgressChanged).</summary>
        public bool ReportProgress { get; set; } = true;

        /// <summary>Whether the page preview takes the page's images (MainForm's OCR preview sets it).</summary>
        public bool ExtractImages { get; set; }

        /// <summary>Whether the OCR data folder is the one set in TessdataPath; off, the folder beside the program.</summary>
        public bool UseOcrDataFolder
        {
            get { return _useOcrDataFolder; }
            set
            {
                _useOcrDataFolder = value;
                if (!value)
                    TessdataPath = null;
            }
        }
        private bool _useOcrDataFolder;

        /// <summary>Occurs before text is read with OCR when the OCR language data file is missing; a handler can
        /// cancel the extraction.</summary>
        public event ParsingErrorEventHandler LanguageFileMissing;

        /// <summary>Whether a search also finds the plural forms of a word (the word followed by more letters).</summary>
        public bool FindPluralWords
        {
            get { return WordMatchingMode == EWordMatchingMode.IncludeAllWholeWords; }
            set { WordMatchingMode = value ? EWordMatchingMode.IncludeAllWholeWords : EWordMatchingMode.ExactAllWholeWords; }
        }

        /// <summary>Which occurrences after the first a search takes, by their font size.</summary>
        public ExtractionMode2 SearchMode { get; set; }

        /// <summary>Whether FindObjects takes the text objects in the extraction area (else those holding the text).</summary>
        public bool AreaSearch { get; set; }

        /// <summary>Whether an area takes the whole of each text object it touches, the words of its line with it
        /// (else only the glyphs in the area).</summary>
        public bool ExtractWordsAsLines { get; set; } = true;

        /// <summary>The text objects that the last FindObjects found.</summary>
        public ExtractionArea LastFoundArea { get; private set; }

        protected override void FireProgressChanged(OperationType ongoingOperation, double progress, ref bool cancel)
        {
            if (ReportProgress)
                base.FireProgressChanged(ongoingOperation, progress, ref cancel);
        }

        internal override void SetupExtractor(LayoutEngine page)
        {
            if (OCRMode != OCRMode.Off && LanguageFileMissing != null)
            {
                foreach (string language in OCRLanguage.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string file = Path.Combine(TessdataPath ?? "", language + ".traineddata");
                    bool cancel = false;
                    if (!File.Exists(file))
                        LanguageFileMissing(this, TessdataPath, ref cancel);
                    if (cancel)
                        throw new ExtractionCancelledException();
                }
            }
            base.SetupExtractor(page);
            page.SizeTolerance = SearchMode;
        }

        private PDFPage PreparePage(int pageIndex)
        {
            if (Document == null)
                throw new ExtractionException("No document loaded.");
            if (!ByteConverter.IsValidIndex(Document.PageEntries, pageIndex))
                throw new IndexOutOfRangeException("Page index is out of range.");
            PDFPage page = Pages[pageIndex];
            page.PageIndex = pageIndex;
            SetupExtractor(page);
            ApplyExtractionArea(page, ExtractionAreaInternal);
            return page;
        }

        // an item's box as a rectangle (points from the page's top-left corner); a line gets a point of breadth
        private static RectangleF Box(PDFPage page, LayoutItem item)
        {
            LayoutBox box = page.rad(item, false);
            return RectangleF.FromLTRB((float)box.bqzf, (float)box.bqzi, (float)Math.Max(box.bqzg, box.bqzf + 1d), (float)Math.Max(box.bqzh, box.bqzi + 1d));
        }

        private bool Takes(RectangleF area, RectangleF box)
        {
            return ExtractionAreaUsageMode == ExtractionAreaUsageMode.UseObjectsCompetelyInsideAreaOnly ? area.Contains(box) : area.IntersectsWith(box);
        }

        /// <summary>Finds the text objects of a page: with AreaSearch those in the extraction area (the text is not
        /// asked then), else those holding the text. LastFoundArea gets them, each with its text as it stays once
        /// the found characters are taken out.</summary>
        internal bool FindObjects(int pageIndex, string text, bool caseSensitive)
        {
            LastFoundArea = null;
            PDFPage page = PreparePage(pageIndex);
            ExtractionArea found = new ExtractionArea(pageIndex);
            double firstSize = double.NaN;
            foreach (LayoutItem run in page.qzd(true, false, false))
            {
                if (run.brdv || run.brdk.Length == 0)
                    continue;
                bool[] taken = new bool[run.brdk.Length];
                LayoutBox box = page.rad(run, false);
                if (AreaSearch)
                {
                    for (int i = 0; i < taken.Length; i++)
                    {
                        page.GetGlyphEdges(run, i, out double left, out double right);
                        taken[i] = !char.IsWhiteSpace(run.brdk[i]) && Takes(ExtractionAreaInternal, RectangleF.FromLTRB((float)left, (float)box.bqzi, (float)Math.Max(right, left + 0.1), (float)box.bqzh));
                    }
                    if (ExtractWordsAsLines && taken.Contains(true))
                        taken = taken.Select(t => true).ToArray();
                }
                else
                {
                    if (string.IsNullOrEmpty(text))
                        continue;
                    StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                    for (int at = run.brdk.IndexOf(text, comparison); at >= 0; at = run.brdk.IndexOf(text, at + text.Length, comparison))
                    {
                        for (int i = at; i < at + text.Length; i++)
                            taken[i] = true;
                    }
                    if (!taken.Contains(true))
                        continue;
                    if (double.IsNaN(firstSize))
                        firstSize = run.Size;
                    else if (SearchMode == ExtractionMode2.None && Math.Abs(run.Size - firstSize) > 0.5 || SearchMode == ExtractionMode2.LargerSize && run.Size < firstSize - 0.5)
                        continue;
                }
                if (taken.Contains(true))
                    found.bvfr.Add(MakeObject(page, run, taken, pageIndex));
            }
            LastFoundArea = found;
            return found.bvfr.Count > 0;
        }

        private static ObjectCollection MakeObject(PDFPage page, LayoutItem run, bool[] taken, int pageIndex)
        {
            LayoutBox box = page.rad(run, false);
            double baseline = page.GetBaseline(run);
            ObjectCollection result = new ObjectCollection
            {
                bvom = pageIndex,
                bvew = baseline,
                bvfe = run.brea.Name ?? "",
                bvff = run.Size,
                bvfc = (run.brea.Name ?? "").IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0,
                bvfd = (run.brea.Name ?? "").IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0 || (run.brea.Name ?? "").IndexOf("Oblique", StringComparison.OrdinalIgnoreCase) >= 0,
                bvoj = run.brdi ?? new List<ContentRange>()
            };
            char[] remaining = run.brdk.ToCharArray();
            RectangleF bounds = RectangleF.Empty;
            for (int i = 0; i < remaining.Length; i++)
            {
                page.GetGlyphEdges(run, i, out double left, out double right);
                if (i == 0)
                    result.bvol = left;
                result.Glyphs.Add(new GlyphInfo { X = left, Y = baseline, Size = run.Size });
                if (!taken[i])
                    continue;
                result.MatchedText += remaining[i];
                remaining[i] = ' ';
                RectangleF glyph = RectangleF.FromLTRB((float)left, (float)box.bqzi, (float)right, (float)box.bqzh);
                bounds = bounds.IsEmpty ? glyph : RectangleF.Union(bounds, glyph);
            }
            result.Text = new string(remaining);
            result.bvfj = bounds;
            return result;
        }

        /// <summary>Every object of a page (text, paths and images) that the extraction area takes, for removal.</summary>
        internal RedactionResult RedactArea(int pageIndex)
        {
            PDFPage page = PreparePage(pageIndex);
            RedactionPage removed = new RedactionPage();
            foreach (LayoutItem item in page.qzd(true, true, false))
            {
                if (item.brdi != null && (ExtractionAreaInternal.IsEmpty || Takes(ExtractionAreaInternal, Box(page, item))))
                    removed.rhx.AddRange(item.brdi);
            }
            RedactionResult result = new RedactionResult();
            result.rhb.Add(removed);
            return result;
        }

        /// <summary>The content of the image or path at a point of a page (an empty range when there is none).</summary>
        internal ContentRange FindContentAt(int pageIndex, PointF point)
        {
            PDFPage page = PreparePage(pageIndex);
            foreach (LayoutItem item in page.qzd(false, true, false))
            {
                if (item.brdi != null && RectangleF.Inflate(Box(page, item), 1f, 1f).Contains(point))
                    return item.brdi[0];
            }
            return new ContentRange();
        }

        /// <summary>The content of the images and paths that lie inside an area of a page.</summary>
        internal List<ContentRange> FindContentIn(int pageIndex, RectangleF area)
        {
            PDFPage page = PreparePage(pageIndex);
            List<ContentRange> result = new List<ContentRange>();
            foreach (LayoutItem item in page.qzd(false, true, false))
            {
                if (item.brdi != null && area.Contains(Box(page, item)))
                    result.AddRange(item.brdi);
            }
            return result;
        }
    }
}
