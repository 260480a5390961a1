// Stand-in for the PDF SDK's reader document (the SDK family names it InternalDocument): opens a PDF
// through PdfPig and answers what the extractors ask of it. Pdf is the PdfPig document itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bytescout.PDF;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Exceptions;
using UglyToad.PdfPig.Logging;
using UglyToad.PdfPig.Tokens;

internal partial class Document : IDisposable
{
    internal delegate void ProgressHandler(double progress, ref bool cancel);

    internal delegate void ParsingErrorHandler(string exceptionInfo, ref bool abort);

    internal ProgressHandler ProgressCallback;

    internal ParsingErrorHandler ParsingErrorCallback;

    // The PdfPig document; null while the document is encrypted and not yet opened with its password.
    internal PdfDocument Pdf;

    internal readonly List<PageEntry> PageEntries = new List<PageEntry>();

    // The XFA packets of the document's form, in the order of its XFA array.
    internal readonly List<XfaEntry> Entries = new List<XfaEntry>();

    private List<DictionaryToken> objects3D;

    internal Stream SourceStream { get; private set; }

    internal string FileName { get; private set; }

    internal string SourceFileName
    {
        get { return FileName; }
        set { FileName = value; }
    }

    internal bool IsEncrypted { get; private set; }

    internal bool IsExtractionAllowed { get; private set; } = true;

    internal bool IsPdfACompliant { get; set; }

    internal bool IsPdfA
    {
        get { return Metadata.Contains("pdfaid:part"); }
    }

    // The XMP metadata packet, or "" where the document has none.
    internal string Metadata
    {
        get
        {
            if (Pdf != null && Pdf.TryGetXmpMetadata(out var xmp))
                return Encoding.UTF8.GetString(xmp.GetXmlBytes().ToArray());
            return "";
        }
    }

    // The 3D annotations of all pages.
    internal List<DictionaryToken> Objects3D
    {
        get
        {
            if (objects3D == null)
            {
                objects3D = new List<DictionaryToken>();
                if (Pdf != null)
                    foreach (var page in Pdf.GetPages())
                        foreach (var annotation in page.GetAnnotations())
                            if (annotation.AnnotationDictionary.TryGet(NameToken.Subtype, out NameToken subtype) && subtype.Data == "3D")
                                objects3D.Add(annotation.AnnotationDictionary);
            }
            return objects3D;
        }
    }

    internal void SetFileName(string fileName)
    {
        FileName = fileName;
    }

    // the extractors report PDF/A violations here; nothing reads them back, so none is kept
    internal void AddPdfAViolation(PdfAViolation violation)
    {
    }

    internal void Open(Stream stream, bool checkPdfA)
    {
        SourceStream = stream;
        FileName = (stream as FileStream)?.Name;
        stream.Position = 0;
        try
        {
            Pdf = PdfDocument.Open(stream, new ParsingOptions { UseLenientParsing = true, Logger = new ErrorLog(this) });
            IsEncrypted = Pdf.IsEncrypted;
            if (IsEncrypted && Resolve(Pdf.Structure.Trailer.EncryptionToken) is DictionaryToken encryption
                && encryption.TryGet(NameToken.P, out NumericToken permissions))
            {
                // bit 5 of the permissions: copy or extract text and graphics
                IsExtractionAllowed = (permissions.Int & 16) != 0;
            }
        }
        catch (PdfDocumentEncryptedException)
        {
            // the user password is needed: the caller decrypts the file and opens the plain copy
            IsEncrypted = true;
            return;
        }
        catch (Exception exception)
        {
            throw new DocumentStructureException(exception.Message, exception);
        }
        for (int i = 0; i < Pdf.NumberOfPages; i++)
        {
            PageEntries.Add(new PageEntry(this, i));
            bool cancel = false;
            ProgressCallback?.Invoke(100.0 * (i + 1) / Pdf.NumberOfPages, ref cancel);
            if (cancel)
                throw new CoreException("Loading was cancelled.");
        }
        ReadXfa();
        if (checkPdfA)
            IsPdfACompliant = IsPdfA;
    }

    // Follows an indirect reference to its object.
    internal IToken Resolve(IToken token)
    {
        while (token is IndirectReferenceToken reference)
            token = Pdf.Structure.GetObject(reference.Data)?.Data;
        return token;
    }

    internal byte[] Decode(StreamToken stream)
    {
        return stream.Decode(Pdf.Structure.FilterProvider, Pdf.Structure.TokenScanner).ToArray();
    }

    // The XFA entry of the AcroForm: an array of name/stream pairs, or a single stream (one packet).
    private void ReadXfa()
    {
        if (!Pdf.TryGetForm(out var form) || !form.Dictionary.TryGet(NameToken.Xfa, out IToken xfa))
            return;
        xfa = Resolve(xfa);
        if (xfa is StreamToken single)
        {
            Entries.Add(new XfaEntry("xdp:xdp", Decode(single)));
        }
        else if (xfa is ArrayToken array)
        {
            for (int i = 0; i + 1 < array.Length; i += 2)
            {
                if (Resolve(array[i]) is StringToken name && Resolve(array[i + 1]) is StreamToken packet)
                    Entries.Add(new XfaEntry(name.Data, Decode(packet)));
            }
        }
    }

    public void Dispose()
    {
        CloseRaster();
        Pdf?.Dispose();
        Pdf = null;
        PageEntries.Clear();
        Entries.Clear();
    }

    // PdfPig's log: its errors are the document's parsing errors, handed to ParsingErrorCallback.
    private sealed class ErrorLog : ILog
    {
        private readonly Document document;

        internal ErrorLog(Document document)
        {
            this.document = document;
        }

        public void Debug(string message)
        {
        }

        public void Debug(string message, Exception ex)
        {
        }

        public void Warn(string message)
        {
        }

        public void Error(string message)
        {
            bool abort = false;
            document.ParsingErrorCallback?.Invoke(message, ref abort);
            if (abort)
                throw new DocumentStructureException(message);
        }

        public void Error(string message, Exception ex)
        {
            Error(message);
        }
    }
}
