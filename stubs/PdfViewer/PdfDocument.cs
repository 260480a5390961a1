// Part of the stand-in for the outside PDF viewer control SDK: the document the control shows.
using System.Drawing;

namespace Bytescout.PDFViewer
{
	internal sealed class PdfDocument
	{
		public int PageCount { get; private set; }

		public SizeF GetPageSize(int pageIndex) => new SizeF(612, 792);
	}
}
