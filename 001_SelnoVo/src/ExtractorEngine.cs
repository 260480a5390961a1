// Written from its callers (MainForm.PreviewPreprocessedImage, PdfExtractor.cs, DocumentComparer.cs): the
// text extraction and OCR engine. Only the members the main window calls are declared here; the engine
// itself comes with the tool panels' issues, so opening a document reports that it is not there yet.
using System;
using System.Drawing;
using Bytescout.PDFExtractor;

internal class ExtractorEngine : IDisposable
{
    internal ExtractorEngine(string registrationName, string registrationKey)
    {
    }

    internal string Password { get; set; }

    internal bool ReportProgress { get; set; }

    internal bool ExtractImages { get; set; }

    internal OCRMode OCRMode { get; set; }

    internal float OCRResolution { get; set; }

    internal string OCRLanguageDataFolder { get; set; }

    internal ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters { get; } = new ImagePreprocessingFiltersCollection();

    internal void LoadDocumentFromFile(string fileName)
    {
        throw new NotSupportedException("The extraction engine is not part of this build yet.");
    }

    internal void SetExtractionArea(RectangleF area)
    {
    }

    internal Bitmap GetPreprocessedPageImage(int pageIndex)
    {
        throw new NotSupportedException("The extraction engine is not part of this build yet.");
    }

    public void Dispose()
    {
    }
}
