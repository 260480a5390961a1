// Stand-in for the PDF SDK reader's page entry: one page of a Document, by its index.
internal sealed class PageEntry
{
    internal PageEntry(Document document, int index)
    {
        Index = index;
    }

    internal int Index { get; }
}
