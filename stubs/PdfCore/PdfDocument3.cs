// Stand-in for the PDF SDK's writer document (the SDK family calls it DocumentDecryptor): opens, changes
// and saves a PDF through PDFsharp. The root family's member names are kept: bzkq the pages, bzkv the
// bookmarks, bzko the document information, bzkp the security, bzla the page mode, bzlm whether
// resources the merged files share are stored once, bfga appends another document's pages, bfeq makes
// this document a source of pages for another, bfeh/bfei save to a file/stream.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

internal class PdfDocument3 : IDisposable
{
    private readonly string password;

    // The document as PDFsharp reads it for page import (PDFsharp imports pages only from such a copy).
    private PdfDocument importSource;

    static PdfDocument3()
    {
        FontResolver.Install();
    }

    internal PdfDocument3()
    {
        Pdf = new PdfDocument();
        bzkp = new PdfSecurity();
        Init();
    }

    internal PdfDocument3(string path) : this(path, "")
    {
    }

    internal PdfDocument3(string path, string password) : this(File.ReadAllBytes(path), password)
    {
    }

    internal PdfDocument3(Stream stream) : this(stream, "")
    {
    }

    internal PdfDocument3(Stream stream, string password) : this(ReadAll(stream), password)
    {
    }

    private PdfDocument3(byte[] data, string password)
    {
        this.password = password ?? "";
        try
        {
            Pdf = Open(data, PdfDocumentOpenMode.Modify);
        }
        catch (EncryptedStreamException)
        {
            // the password opens the file for reading only: its pages are taken into a new document
            importSource = Open(data, PdfDocumentOpenMode.Import);
            Pdf = new PdfDocument();
            Pdf.Info.Title = importSource.Info.Title;
            Pdf.Info.Author = importSource.Info.Author;
            Pdf.Info.Subject = importSource.Info.Subject;
            Pdf.Info.Keywords = importSource.Info.Keywords;
            Pdf.Info.Creator = importSource.Info.Creator;
            foreach (PdfSharp.Pdf.PdfPage page in importSource.Pages)
                Pdf.AddPage(page);
        }
        bzkp = PdfSecurity.Read(data, this.password);
        Init();
    }

    private void Init()
    {
        bzkq = new PageCollection(this);
        bzkv = new BookmarkCollection(this);
        bzko = new PdfDocumentInfo(Pdf.Info);
    }

    internal PdfDocument Pdf { get; private set; }

    internal PdfSecurity bzkp { get; }

    internal PageCollection bzkq { get; private set; }

    internal BookmarkCollection bzkv { get; private set; }

    internal PdfDocumentInfo bzko { get; private set; }

    internal bool bzlm { get; set; }

    // The SDK family's names for the pages, the security and the save to a stream.
    internal PageCollection Pages => bzkq;

    internal PdfSecurity Security => bzkp;

    internal PdfSecurity Encryption => bzkp;

    internal void Save(Stream stream) => bfei(stream);

    internal PdfDocumentInfo Info => bzko;

    // The SDK family's names for reading a document's pages into this one and writing it out.
    internal void LoadFrom(Stream stream) => bfga(new PdfDocument3(stream));

    internal void LegacyReadFromStream(Stream stream, string password) => bfga(new PdfDocument3(stream, password));

    internal void LegacyWriteToStream(Stream stream) => bfei(stream);

    // The document's objects by their numbers (bzln.bfib).
    internal ObjectTable bzln => new ObjectTable(this);

    // A page's canvas, kept until the document is saved (drawing goes onto the page then).
    private readonly System.Collections.Generic.Dictionary<int, Canvas> canvases = new System.Collections.Generic.Dictionary<int, Canvas>();

    internal Canvas GetCanvas(int index)
    {
        if (!canvases.TryGetValue(index, out Canvas canvas))
            canvases[index] = canvas = new Canvas(Pdf.Pages[index]);
        return canvas;
    }

    // what the canvases drew is written into the pages' content
    internal void FlushCanvases()
    {
        foreach (Canvas canvas in canvases.Values)
            canvas.Dispose();
        canvases.Clear();
    }

    internal PageMode bzla
    {
        get { return Pdf.PageMode == PdfPageMode.UseOutlines ? PageMode.cayz : PageMode.UseNone; }
        set { Pdf.PageMode = value == PageMode.cayz ? PdfPageMode.UseOutlines : PdfPageMode.UseNone; }
    }

    // PDFsharp saves a document once and imports pages only from a copy read for import: the document is
    // written out and read back, once to go on changing it and once as the source of its pages.
    internal void bfeq()
    {
        FlushCanvases();
        using (var stream = new MemoryStream())
        {
            Pdf.Save(stream, false);
            Pdf = Open(stream.ToArray(), PdfDocumentOpenMode.Modify);
            importSource = Open(stream.ToArray(), PdfDocumentOpenMode.Import);
        }
        Init();
    }

    internal void bfga(PdfDocument3 other)
    {
        for (int i = 0; i < other.bzkq.Count; i++)
            bzkq.Add(other.bzkq[i]);
    }

    // The page at the index, as PDFsharp imports it into another document.
    internal PdfSharp.Pdf.PdfPage ImportPage(int index)
    {
        if (importSource == null)
            bfeq();
        return importSource.Pages[index];
    }

    internal void bfeh(string path)
    {
        using (var stream = File.Create(path))
            bfei(stream);
    }

    internal void bfei(Stream stream)
    {
        FlushCanvases();
        if (bzlm)
            SharedResources.StoreOnce(Pdf);
        Pdf.Save(stream, false);
    }

    public void Dispose()
    {
        FlushCanvases();
        Pdf.Dispose();
        importSource?.Dispose();
    }

    private PdfDocument Open(byte[] data, PdfDocumentOpenMode mode)
    {
        try
        {
            return PdfReader.Open(new MemoryStream(data), password, mode);
        }
        catch (PdfReaderException exception) when (exception.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            throw new EncryptedStreamException(exception.Message);
        }
        catch (Exception exception) when (exception is PdfReaderException || exception is InvalidOperationException)
        {
            throw new InvalidFormatException(exception.Message);
        }
    }

    private static byte[] ReadAll(Stream stream)
    {
        using (var copy = new MemoryStream())
        {
            stream.Position = 0;
            stream.CopyTo(copy);
            return copy.ToArray();
        }
    }
}
