// Part of the stand-in for the outside viewer SDK's PDFViewerControl (see PDFViewerControl.cs): the layout of the
// viewer's pages that a page panel (001's PageViewPanel) follows: each page's size as shown at the viewer's zoom
// and rotation (apmf), the page as shown, and an event (bump) when the zoom, rotation, page or document changes.
using System;
using System.Drawing;

namespace Bytescout.PDFViewer
{
	public class PageLayout
	{
		readonly PDFViewerControl viewer;

		internal PageLayout(PDFViewerControl viewer)
		{
			this.viewer = viewer;
		}

		public event EventHandler bump;

		/// <summary>The page's size in pixels as shown.</summary>
		public Size apmf(int pageIndex) => viewer.GetShownPageSize(pageIndex);

		/// <summary>The page rendered as shown (a new bitmap; null with no document).</summary>
		public Bitmap RenderPage(int pageIndex) => viewer.RenderShownPage(pageIndex);

		internal void OnChanged() => bump?.Invoke(this, EventArgs.Empty);
	}
}
