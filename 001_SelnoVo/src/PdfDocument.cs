// The document information extractor (the SDK family's InfoExtractor): when a document is loaded it reads the
// document's information entries, XMP metadata and properties, its fonts, images and form fields from the PDF core's
// reader.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Bytescout.PDFExtractor;
using UglyToad.PdfPig.Tokens;

internal class PdfDocument : ExtractorBase
{
    private readonly StringBuilder imagesLog = new StringBuilder();

    private readonly List<FormFieldInfo> formFields = new List<FormFieldInfo>();

    public PdfDocument(string registrationName, string registrationKey) : base(registrationName, registrationKey)
    {
    }

    // seconds the last load and its analysis took
    public double AnalysisTime { get; private set; }

    public long FileSize { get; private set; }

    public string Author { get; private set; }

    public string Title { get; private set; }

    public string Subject { get; private set; }

    public string Keywords { get; private set; }

    public string Producer { get; private set; }

    public string Application { get; private set; }

    public string Comments { get; private set; }

    public string XMP { get; private set; }

    public DateTime? CreationDate { get; private set; }

    public DateTime? ModificationDate { get; private set; }

    public DateTime? PrintDate { get; private set; }

    public double PdfVersion { get; private set; }

    public bool Linearized { get; private set; }

    // linearized, and the file is still the length its linearization gives (no update appended since)
    public bool Optimized { get; private set; }

    public bool Tagged { get; private set; }

    public bool ContainsFormFilling { get; private set; }

    public bool ContainsJavaScript { get; private set; }

    public bool ContainsJbig2Pictures { get; private set; }

    // font name, font type
    public Dictionary<string, string> Fonts { get; } = new Dictionary<string, string>();

    public string ExportImagesLog()
    {
        return imagesLog.ToString();
    }

    public FormFieldInfo[] ExtractFormFields()
    {
        return formFields.ToArray();
    }

    internal override void LoadDocumentFromStream(Stream stream, bool checkPDFA)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // the file itself (an encrypted one is read through a decrypted copy, and its stream is closed)
        FileSize = stream.Length;
        var head = new byte[Math.Min(1024, stream.Length)];
        stream.Position = 0;
        stream.Read(head, 0, head.Length);
        // a linearized file opens with its linearization dictionary, which gives the file's length (/L)
        Match linearization = Regex.Match(Encoding.ASCII.GetString(head), @"/Linearized\b[^>]*?/L\s+(\d+)");
        Linearized = linearization.Success;
        Optimized = Linearized && long.Parse(linearization.Groups[1].Value, CultureInfo.InvariantCulture) == FileSize;
        base.LoadDocumentFromStream(stream, checkPDFA);
        Analyse();
        AnalysisTime = watch.Elapsed.TotalSeconds;
    }

    private void Analyse()
    {
        var pdf = Document.Pdf;
        var info = pdf.Information;
        Author = info.Author;
        Title = info.Title;
        Subject = info.Subject;
        Keywords = info.Keywords;
        Producer = info.Producer;
        Application = info.Creator;
        Comments = InfoText("Comments");
        XMP = Document.Metadata;
        CreationDate = info.GetCreatedDateTimeOffset()?.DateTime;
        ModificationDate = info.GetModifiedDateTimeOffset()?.DateTime;
        PrintDate = ParseDate(InfoText("PrintDate"));
        PdfVersion = pdf.Version;

        DictionaryToken catalog = pdf.Structure.Catalog.CatalogDictionary;
        Tagged = Get(catalog, "MarkInfo") is DictionaryToken markInfo && Get(markInfo, "Marked") is BooleanToken marked && marked.Data;
        ContainsJavaScript = Get(Get(catalog, "Names") as DictionaryToken, "JavaScript") != null
            || Get(Get(catalog, "OpenAction") as DictionaryToken, "S") is NameToken action && action.Data == "JavaScript";

        foreach (var page in pdf.GetPages())
        {
            ReadFonts(page.Dictionary);
            foreach (var image in page.GetImages())
            {
                string filter = Get(image.ImageDictionary, "Filter")?.ToString() ?? "";
                ContainsJbig2Pictures |= filter.Contains("JBIG2Decode");
                imagesLog.AppendFormat(CultureInfo.InvariantCulture, "Page {0}: {1} x {2} pixels, {3} bits per component{4}, at {5:0.##}, {6:0.##} ({7:0.##} x {8:0.##} points)",
                    page.Number, image.WidthInSamples, image.HeightInSamples, image.BitsPerComponent, filter.Length > 0 ? ", " + filter : "",
                    image.Bounds.Left, image.Bounds.Bottom, image.Bounds.Width, image.Bounds.Height).AppendLine();
            }
        }

        if (pdf.TryGetForm(out var form))
        {
            foreach (var field in form.Fields)
            {
                IToken value = Get(field.Dictionary, "V");
                formFields.Add(new FormFieldInfo
                {
                    Name = field.Information.PartialName,
                    Type = field.FieldType.ToString(),
                    Value = value is StringToken text ? text.Data : value is NameToken name ? name.Data : value?.ToString()
                });
            }
        }
        ContainsFormFilling = formFields.Count > 0 || Document.Entries.Count > 0;
    }

    // The fonts of the page's resources (inherited from the page tree where the page has none).
    private void ReadFonts(DictionaryToken node)
    {
        while (node != null && !(Get(node, "Resources") is DictionaryToken))
            node = Get(node, "Parent") as DictionaryToken;
        if (!(Get(Get(node, "Resources") as DictionaryToken, "Font") is DictionaryToken fonts))
            return;
        foreach (var name in fonts.Data.Keys)
        {
            if (Get(fonts, name) is DictionaryToken font && Get(font, "BaseFont") is NameToken baseFont)
                Fonts[baseFont.Data] = (Get(font, "Subtype") as NameToken)?.Data;
        }
    }

    private IToken Get(DictionaryToken dictionary, string key)
    {
        return dictionary != null && dictionary.TryGet(NameToken.Create(key), out IToken token) ? Document.Resolve(token) : null;
    }

    private string InfoText(string key)
    {
        return (Get(Document.Pdf.Information.DocumentInformationDictionary, key) as StringToken)?.Data;
    }

    // A PDF date: D:YYYYMMDDHHmmSS, the parts after the year optional.
    private static DateTime? ParseDate(string text)
    {
        Match date = Regex.Match(text ?? "", @"^(?:D:)?(\d{4})(\d{2})?(\d{2})?(\d{2})?(\d{2})?(\d{2})?");
        if (!date.Success)
            return null;
        int Part(int group, int empty) => date.Groups[group].Success ? int.Parse(date.Groups[group].Value, CultureInfo.InvariantCulture) : empty;
        return new DateTime(Part(1, 1), Part(2, 1), Part(3, 1), Part(4, 0), Part(5, 0), Part(6, 0));
    }
}
