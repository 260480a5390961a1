// A page of a document as the text tools read it, that is its layout (LayoutEngine). CreatePages makes one for each
// page of a document (the callers' LoadPages, GetLayouts and rrq).
internal class PageData : LayoutEngine
{
	internal PageData(int pageNumber, Document document) : base(pageNumber, document)
	{
	}

	/// <summary>The page of a document that a page entry stands for.</summary>
	internal static PageData Create(PageEntry entry, Document document)
	{
		return new PageData(entry.Index, document);
	}

	internal static PageData[] CreatePages(Document document)
	{
		PageData[] pages = new PageData[document.PageCount];
		for (int index = 0; index < pages.Length; index++)
			pages[index] = new PageData(index, document);
		return pages;
	}
}
