/*
 * Wraps one ExtractorEngine, passes most properties and calls through to it, and adds a
 * policy-based scan for sensitive text. The constructor creates the engine with regex search
 * enabled and reads the policy list from an embedded resource. A document must then be loaded
 * through Load, LoadStream or SetSource before Scan, which throws otherwise. Scan runs the
 * patterns of each selected policy over every page in range and returns a ScanResult, which
 * BuildReport renders as text or JSON. Dispose releases the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;
using Bytescout.PDFExtractor;
using JsonSettings = Newtonsoft.Json.JsonSerializerSettings;
using JsonConverterList = System.Collections.Generic.List<Newtonsoft.Json.JsonConverter>;

internal class SensitiveDataDetector : ExtractorHost, IDisposable, IOcrExtractor, IDocumentSource
{
    /// <summary>
    /// The single engine that every forwarding member uses; Initialize creates it and Dispose
    /// releases it, so no member may be used before construction finishes.
    /// </summary>
    private ExtractorEngine engine;

    /// <summary>
    /// Policy set deserialized by LoadConfig; it stays null if no resource name matches, and
    /// GetPolicies, GetPolicyDescriptions and Scan read its Policies without a null check.
    /// </summary>
    private SensitiveDataConfig config;

    /// <summary>
    /// Backs only the explicit IOcrExtractor.OCRDetectLines property and is never handed to the
    /// engine.
    /// </summary>
    private bool ocrDetectLines;

    /// <summary>
    /// Readonly and read only through the explicit IOcrExtractor.OcrScale property, as its
    /// companion below is through OcrIndex.
    /// </summary>
    private readonly float ocrFloatOption;

    private readonly int ocrIntOption;

    /// <summary>
    /// Reads and writes the engine's RegistrationName, and stores a null value as an empty string.
    /// </summary>
    public string FileName
    {
        get
        {
            return this.engine.RegistrationName;
        }
        set
        {
            this.engine.RegistrationName = (value ?? "");
        }
    }

    /// <summary>
    /// Reads and writes the engine's RegistrationKey, with the same null-to-empty substitution as
    /// FileName.
    /// </summary>
    public string DataFolder
    {
        get
        {
            return this.engine.RegistrationKey;
        }
        set
        {
            this.engine.RegistrationKey = (value ?? "");
        }
    }

    /// <summary>
    /// Handlers added or removed here go straight onto the engine's PasswordRequired event, so they
    /// run whenever the engine raises that event.
    /// </summary>
    public event EventHandler Completed
    {
        add
        {
            this.engine.PasswordRequired += value;
        }
        remove
        {
            this.engine.PasswordRequired -= value;
        }
    }

    /// <summary>
    /// Subscriptions are passed through to the engine's ParsingError event.
    /// </summary>
    public event ExtractorBase.ParsingErrorEventHandler ErrorOccurred
    {
        add
        {
            this.engine.ParsingError += value;
        }
        remove
        {
            this.engine.ParsingError -= value;
        }
    }

    /// <summary>
    /// Passed to the engine as given, without the null-to-empty substitution that FileName and
    /// DataFolder apply.
    /// </summary>
    public string Password
    {
        get
        {
            return this.engine.Password;
        }
        set
        {
            this.engine.Password = value;
        }
    }

    /// <summary>
    /// Returns the engine's Version string.
    /// </summary>
    public string ProductName
    {
        get
        {
            return this.engine.Version;
        }
    }

    /// <summary>
    /// Casts the engine to ExtractorBase to reach RegInfo and calls GetLicenseInfo on every read.
    /// </summary>
    public DocumentInfo2 License
    {
        get
        {
            return ((ExtractorBase)this.engine).RegInfo.GetLicenseInfo();
        }
    }

    ExtractionMode ExtractorHost.GetExtractionMode() => this.engine.PageDataCaching;

    void ExtractorHost.SetExtractionMode(ExtractionMode value)
    {
        this.engine.PageDataCaching = value;
    }

    public OutlineCollection Outlines => this.engine.ComHelpers;

    /// <summary>
    /// Maps to the engine's TrimSpaces flag, which Initialize sets to false.
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return this.engine.TrimSpaces;
        }
        set
        {
            this.engine.TrimSpaces = value;
        }
    }

    /// <summary>
    /// True once the engine reports a loaded document; Scan throws while this is false.
    /// </summary>
    public bool IsReady
    {
        get
        {
            return this.engine.IsDocumentLoaded;
        }
    }

    public OCRMode OCRMode
    {
        get
        {
            return this.engine.OCRMode;
        }
        set
        {
            this.engine.OCRMode = value;
        }
    }

    OCRCacheMode IOcrExtractor.OCRCacheMode
    {
        get
        {
            return this.engine.OCRCacheMode;
        }
        set
        {
            this.engine.OCRCacheMode = value;
        }
    }

    /// <summary>
    /// Reads and writes the engine's TessdataPath.
    /// </summary>
    public string OcrTemplate
    {
        get
        {
            return this.engine.TessdataPath;
        }
        set
        {
            this.engine.TessdataPath = value;
        }
    }

    public string OCRLanguage
    {
        get
        {
            return this.engine.OCRLanguage;
        }
        set
        {
            this.engine.OCRLanguage = value;
        }
    }

    public float OCRResolution
    {
        get
        {
            return this.engine.OCRResolution;
        }
        set
        {
            this.engine.OCRResolution = value;
        }
    }

    public int OCRAutoModeMinExistingTextLength
    {
        get
        {
            return this.engine.OCRAutoModeMinExistingTextLength;
        }
        set
        {
            this.engine.OCRAutoModeMinExistingTextLength = value;
        }
    }

    public bool OCRDetectPageRotation
    {
        get
        {
            return this.engine.OCRDetectPageRotation;
        }
        set
        {
            this.engine.OCRDetectPageRotation = value;
        }
    }

    /// <summary>
    /// Reads and writes the engine's OCRDetectLines flag; the explicit IOcrExtractor.OCRDetectLines
    /// property below touches only the local field instead.
    /// </summary>
    public bool KeepTempFiles
    {
        get
        {
            return this.engine.OCRDetectLines;
        }
        set
        {
            this.engine.OCRDetectLines = value;
        }
    }

    bool IOcrExtractor.OCRDetectLines
    {
        get
        {
            return this.ocrDetectLines;
        }
        set
        {
            this.ocrDetectLines = value;
        }
    }

    float IOcrExtractor.OcrScale => this.ocrFloatOption;

    int IOcrExtractor.OcrIndex => this.ocrIntOption;

    public ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters
    {
        get
        {
            return this.engine.OCRImagePreprocessingFilters;
        }
    }

    /// <summary>
    /// Reads and writes the engine's OcrRegionCollection.
    /// </summary>
    public RuleCollection Options
    {
        get
        {
            return this.engine.OcrRegionCollection;
        }
        set
        {
            this.engine.OcrRegionCollection = value;
        }
    }

    /// <summary>
    /// Returns the engine's GetTextObjectFlag for the given page.
    /// </summary>
    public bool HasPage(int page)
    {
        return this.engine.GetTextObjectFlag(page);
    }

    public string OCRWhiteList
    {
        get
        {
            return this.engine.OCRWhiteList;
        }
        set
        {
            this.engine.OCRWhiteList = value;
        }
    }

    public string OCRBlackList
    {
        get
        {
            return this.engine.OCRBlackList;
        }
        set
        {
            this.engine.OCRBlackList = value;
        }
    }

    public bool OCRDisableAutoSegmentation
    {
        get
        {
            return this.engine.OCRDisableAutoSegmentation;
        }
        set
        {
            this.engine.OCRDisableAutoSegmentation = value;
        }
    }

    /// <summary>
    /// Both constructors go through Initialize, so each of them also loads the policy configuration
    /// and can throw SensitiveDataException.
    /// </summary>
    public SensitiveDataDetector()
    {
        this.Initialize(null, null);
    }

    public SensitiveDataDetector(string fileName, string dataFolder)
    {
        this.Initialize(fileName, dataFolder);
    }

    /// <summary>
    /// Creates the engine first, because the OCRMode setter and every other member forward to it.
    /// It then sets the engine options the scan relies on (RegexSearch and ExtractWordsAsLines) and
    /// loads the configuration last.
    /// </summary>
    private void Initialize(string fileName = null, string dataFolder = null)
    {
        this.engine = new ExtractorEngine
        {
            RegistrationName = (fileName ?? ""),
            RegistrationKey = (dataFolder ?? ""),
            PageDataCaching = ExtractionMode.Standard,
            RegexSearch = true,
            TrimSpaces = false,
            ExtractWordsAsLines = true
        };
        // Set through the property after the engine exists, since the setter writes to
        // this.engine.
        this.OCRMode = OCRMode.Auto;
        this.LoadConfig();
    }

    public void Dispose()
    {
        this.engine.Dispose();
    }

    public void Reset()
    {
        this.engine.Reset();
    }

    /// <summary>
    /// Like LoadStream and SetSource, this must succeed before Scan, which checks IsReady.
    /// </summary>
    public void Load(string fileName)
    {
        this.engine.LoadDocumentFromFile(fileName);
    }

    public void SetSource(object source)
    {
        this.engine.LoadDocumentFromVariant(source);
    }

    public int GetPageCount()
    {
        return this.engine.GetPageCount();
    }

    public int GetPageRotation(int a)
    {
        return this.engine.GetPageRotationAngle(a);
    }

    public RectangleF GetPageRect(int a)
    {
        return this.engine.GetPageRectangle(a);
    }

    public RectangleF GetPageRect(int a, bool b)
    {
        return this.engine.GetPageRectangle(a, b);
    }

    public float GetPageLeft(int a)
    {
        return this.engine.GetPageRect_Left(a);
    }

    public float GetPageTop(int a)
    {
        return this.engine.GetPageRect_Top(a);
    }

    public float GetPageWidth(int a)
    {
        return this.engine.GetPageRect_Width(a);
    }

    public float GetPageHeight(int a)
    {
        return this.engine.GetPageRect_Height(a);
    }

    public bool IsEncrypted()
    {
        return this.engine.IsEncrypted();
    }

    public void LoadStream(Stream stream)
    {
        this.engine.LoadDocumentFromStream(stream);
    }

    private void LoadConfig()
    {
        try
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // Every resource whose name ends with the config name is read in turn, so if several
            // match, the last one overwrites the earlier ones.
            foreach (string resourceName in executingAssembly.GetManifestResourceNames())
            {
                if (resourceName.EndsWith("Confidential-SDC.json"))
                {
                    using (Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(resourceName))
                    {
                        using (StreamReader streamReader = new StreamReader(manifestResourceStream))
                        {
                            string configJsonString = streamReader.ReadToEnd();
                            // Passes the whole resource text, with Newtonsoft settings that hold
                            // an empty converter list, to ConfigDeserializer.tvq; the result
                            // replaces the config.
                            this.config = ConfigDeserializer.tvq<SensitiveDataConfig>(configJsonString, new JsonSettings
                            {
                                Converters = new JsonConverterList()
                            });
                        }
                    }
                }
            }
        }
        catch (Exception innerException)
        {
            // Any failure while enumerating, reading or deserializing is rethrown as
            // SensitiveDataException, with the original exception kept as the inner exception.
            throw new SensitiveDataException(StringDecoder.Lookup("", 58327), innerException);
        }
    }

    /// <summary>
    /// Returns a new PolicyInfo for each configured policy, in configuration order; later changes
    /// to the returned objects do not alter the configuration.
    /// </summary>
    public PolicyInfo[] GetPolicies()
    {
        List<PolicyInfo> list = new List<PolicyInfo>();
        foreach (SensitiveDataPolicyInternal sensitiveDataPolicyInternal in this.config.Policies)
        {
            list.Add(new PolicyInfo
            {
                PolicyId = sensitiveDataPolicyInternal.Id,
                Description = sensitiveDataPolicyInternal.Description,
                Locale = sensitiveDataPolicyInternal.Locale
            });
        }
        return list.ToArray();
    }

    public string[] GetPolicyDescriptions()
    {
        List<string> list = new List<string>();
        foreach (SensitiveDataPolicyInternal sensitiveDataPolicyInternal in this.config.Policies)
        {
            // Joins Id and Description with a looked-up separator, and appends the same separator
            // and the Locale only when the Locale is non-empty.
            string text = sensitiveDataPolicyInternal.Id + StringDecoder.Lookup("", 61325) + sensitiveDataPolicyInternal.Description;
            if (!string.IsNullOrEmpty(sensitiveDataPolicyInternal.Locale))
            {
                text = text + StringDecoder.Lookup("", 61325) + sensitiveDataPolicyInternal.Locale;
            }
            list.Add(text);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Scans the zero-based page range from startPage to endPage. Pages are taken in order, then
    /// policies, then patterns. For each pattern, the code counts keyword presence, collects the
    /// expression hits, drops excluded text and records a SensitiveMatch per remaining hit.
    /// Alongside the matches it builds a per-page match percentage. A null filter selects every
    /// policy; otherwise each filter is a comma-separated list.
    /// </summary>
    public ScanResult Scan(int startPage = 0, int endPage = -1, string policyFilter = null, string localeFilter = null)
    {
        SensitiveDataDetector.Accumulator accumulator = new SensitiveDataDetector.Accumulator();
        // Checked before touching pages, so an unloaded detector fails here rather than inside the
        // engine.
        if (!this.IsReady)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 61442));
        }
        int pageCount = this.engine.GetPageCount();
        // Out-of-range bounds are clamped, not rejected. Example: with 5 pages, Scan(-3, 10)
        // becomes pages 0 to 4, and Scan(2) becomes pages 2 to 4.
        if (startPage < 0)
        {
            startPage = 0;
        }
        if (endPage < 0 || endPage > pageCount - 1)
        {
            endPage = pageCount - 1;
        }
        // Also reached for a document with no pages, where endPage becomes -1 while startPage is
        // 0.
        if (startPage > endPage)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 60748));
        }
        List<SensitiveMatch> matches = new List<SensitiveMatch>();
        List<double> pagePercents = new List<double>();
        // PagesScanned is the size of the clamped range; for pages 2 to 4 it is 3. It is also the
        // divisor for AveragePercent.
        ScanResult result = new ScanResult
        {
            DocumentName = this.engine.Document.SourceFileName,
            PageCount = pageCount,
            PagesScanned = endPage - startPage + 1
        };
        string[] policyIds = null;
        if (policyFilter != null)
        {
            // Entries are not trimmed, so "a, b" yields " b", which matches no Id "b". A non-null
            // filter with no entries, such as ",", selects no policy at all.
            policyIds = policyFilter.Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries);
        }
        string[] locales = null;
        if (localeFilter != null)
        {
            locales = localeFilter.Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries);
        }
        for (int i = startPage; i <= endPage; i++)
        {
            // The page's denominator: how many times a looked-up pattern matches the page text. It
            // is used only for this page's percentage.
            int pageLength = Regex.Matches(this.engine.GetTextFromPage(i), StringDecoder.Lookup("", 63544)).Count;
            // Counts every match recorded on this page, across all policies and patterns, so a
            // region hit by two patterns counts twice.
            int matchCount = 0;
            ByteConverter.TextHelper.ResetCache();
            foreach (SensitiveDataPolicyInternal policy in this.config.Policies)
            {
                // Policy ids are compared exactly and case-sensitively.
                if (policyIds == null || Array.FindIndex<string>(policyIds, (string id) => id == policy.Id) != -1)
                {
                    // Locales are compared ignoring case under the invariant culture; when a
                    // locale filter is given, a policy with a null Locale never matches it.
                    if (locales == null || Array.FindIndex<string>(locales, (string loc) => string.Equals(loc, policy.Locale, StringComparison.InvariantCultureIgnoreCase)) != -1)
                    {
                        foreach (SensitiveDataPattern sensitiveDataPattern in policy.Patterns)
                        {
                            // Number of distinct keywords found anywhere on the page. Find returns
                            // a bool, so a keyword counts at most once however often it appears.
                            int keywordHits = 0;
                            if (sensitiveDataPattern.Keywords != null && sensitiveDataPattern.Keywords.Length != 0)
                            {
                                foreach (string keyword in sensitiveDataPattern.Keywords)
                                {
                                    if (this.engine.Find(i, keyword, false))
                                    {
                                        keywordHits++;
                                    }
                                }
                            }
                            // Each area returned for the pattern's expression on page i becomes a
                            // candidate match.
                            foreach (ExtractionArea area in this.engine.FindAll(i, sensitiveDataPattern.Expression, false))
                            {
                                bool excluded = false;
                                if (sensitiveDataPattern.Exclusions != null)
                                {
                                    foreach (string exclusion in sensitiveDataPattern.Exclusions)
                                    {
                                        // An exclusion removes a hit only when it equals the whole
                                        // matched text, ignoring case; partial overlaps are kept.
                                        if (string.Compare(exclusion, area.Text, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            excluded = true;
                                            break;
                                        }
                                    }
                                }
                                if (!excluded)
                                {
                                    int confidence = sensitiveDataPattern.Confidence;
                                    // A pattern that lists keywords, none of which appear on the
                                    // page, has its hits rated 50 instead of its own Confidence.
                                    // Example: Confidence 85 with keywords present stays 85; with
                                    // none found it becomes 50. Patterns without keywords always
                                    // keep their Confidence.
                                    if (sensitiveDataPattern.Keywords != null && sensitiveDataPattern.Keywords.Length != 0 && keywordHits == 0)
                                    {
                                        confidence = 50;
                                    }
                                    SensitiveMatch item = new SensitiveMatch
                                    {
                                        Type = policy.Id,
                                        PolicyDescription = policy.Description,
                                        PolicyLocale = policy.Locale,
                                        Confidence = confidence,
                                        PageIndex = i,
                                        Bounds = area.Bounds,
                                        MatchedText = area.Text
                                    };
                                    matchCount++;
                                    matches.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            // Percentage of matches against the page denominator, rounded to two places; a page
            // with a zero denominator scores 0. Example: 3 matches over 200 gives 1.5.
            pagePercents.Add(pageLength > 0 ? Math.Round((double)matchCount / (double)pageLength * 100.0, 2) : 0.0);
        }
        result.Matches = matches.ToArray();
        result.PagePercents = pagePercents.ToArray();
        // Sums the per-page percentages and divides by PagesScanned, without rounding. Example:
        // pages scoring 1.5, 0 and 3 give 4.5 / 3 = 1.5.
        accumulator.Total = 0.0;
        Array.ForEach<double>(result.PagePercents, accumulator.Add);
        result.AveragePercent = accumulator.Total / (double)result.PagesScanned;
        return result;
    }

    /// <summary>
    /// Renders a ScanResult as indented JSON or as a plain-text report, and throws for any other
    /// format.
    /// </summary>
    public string BuildReport(ScanResult result, BinaryFlag format)
    {
        if (format != BinaryFlag.Text)
        {
            if (format != BinaryFlag.Json)
            {
                // The looked-up text is passed as the parameter name of the exception, with the
                // rejected format as its actual value.
                throw new ArgumentOutOfRangeException(StringDecoder.Lookup("", 60343), format, null);
            }
            // The JSON keeps PageIndex zero-based and serializes Bounds as stored, unlike the text
            // form.
            return ConfigDeserializer.tvd(result, FieldFormat.Indented, new JsonSettings
            {
                Converters = new JsonConverterList()
            });
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(StringDecoder.Lookup("", 58721) + result.DocumentName);
            stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 62280), result.PagesScanned));
            stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 58736), result.AveragePercent));
            // A report with matches and one without use different looked-up format strings, both
            // given the match count.
            if (result.Matches.Length != 0)
            {
                stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 59287), result.Matches.Length));
            }
            else
            {
                stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 59913), result.Matches.Length));
            }
            foreach (SensitiveMatch match in result.Matches)
            {
                stringBuilder.AppendLine();
                // The page is shown one-based (PageIndex 0 prints as page 1), followed by the
                // bounds formatted by FormatRectangle.
                stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 57779), match.PageIndex + 1, FormatRectangle(match.Bounds)));
                // An empty or null locale is replaced by a looked-up placeholder text.
                stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("", 57655), match.Confidence, (!string.IsNullOrEmpty(match.PolicyLocale)) ? match.PolicyLocale : StringDecoder.Lookup("", 62750)));
                stringBuilder.AppendLine(StringDecoder.Lookup("", 61773) + match.PolicyDescription + StringDecoder.Lookup("", 62063));
                stringBuilder.AppendLine(StringDecoder.Lookup("", 61179) + match.MatchedText + StringDecoder.Lookup("", 59174));
            }
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Formats X, Y, Width and Height with the invariant culture, so the output is the same under
    /// any thread culture.
    /// </summary>
    internal static string FormatRectangle(RectangleF rectangle)
    {
        return string.Format(CultureInfo.InvariantCulture, StringDecoder.Lookup("", 62786), new object[]
        {
            rectangle.X,
            rectangle.Y,
            rectangle.Width,
            rectangle.Height
        });
    }

    /// <summary>
    /// Gives Array.ForEach an instance method to add into; Scan sets Total to zero before summing.
    /// </summary>
    private sealed class Accumulator
    {
        public double Total;

        internal void Add(double value)
        {
            this.Total += value;
        }
    }
}
