// Stand-in for the PDF SDK's object entry (outside code): an object of the document, with its number (bqwa; 0 for
// one written in place), its dictionary (bqwb) and its stream's data (bqwc, decoded; empty for an object with no
// stream; Owner, the document). An image that a page draws keeps PdfPig's image too (Image), which decodes it.
using UglyToad.PdfPig.Content;

internal class SectionEntry
{
	internal int bqwa;
	internal nw bqwb = new nw();
	internal byte[] bqwc = new byte[0];
	internal IPdfImage Image;
	internal Document Owner;

	internal SectionEntry()
	{
	}

	internal SectionEntry(SectionEntry entry)
	{
		if (entry == null)
			return;
		bqwa = entry.bqwa;
		bqwb = entry.bqwb;
		bqwc = entry.bqwc;
		Image = entry.Image;
		Owner = entry.Owner;
	}
}
