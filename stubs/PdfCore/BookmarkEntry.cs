// Stand-in for the PDF SDK writer's bookmark: a title and the page it opens.
internal sealed class BookmarkEntry
{
    internal BookmarkEntry(string title, PdfPageReference destination)
    {
        Title = title;
        Destination = destination;
    }

    internal string Title { get; }

    internal PdfPageReference Destination { get; }
}
