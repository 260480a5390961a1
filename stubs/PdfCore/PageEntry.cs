// Stand-in for the PDF SDK reader's page entry: one page of a Document, by its index.
using UglyToad.PdfPig.Tokens;

internal sealed class PageEntry
{
    private readonly Document document;

    internal PageEntry(Document document, int index)
    {
        this.document = document;
        Index = index;
    }

    internal int Index { get; }

    internal DictionaryToken PageDictionary
    {
        get { return document.Pdf.GetPage(Index + 1).Dictionary; }
    }
}
