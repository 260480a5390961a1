// The page half of BaseExtractor, moved here unchanged from BaseExtractor.cs: the members that work on
// the pages of the layout engine (InternalPage and TextPage are the layout engine's page, 001-MAP 3).
// It comes into the build with the layout engine.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using Bytescout.PDF;

namespace Bytescout.PDFExtractor
{
	internal abstract partial class BaseExtractor
	{
		public int GetPageRotationAngle(int pageIndex)
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded.");
			return Pages[pageIndex].RotationAngle;
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public RectangleF GetPageRectangle(int pageIndex)
		{
			return this.GetPageRectangle(pageIndex, false);
		}
		[System.Runtime.InteropServices.ComVisible(false)]
		public RectangleF GetPageRectangle(int pageIndex, bool ignoreCropBox)
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded");
			if (!Document.PageEntries.IsValidIndex(pageIndex))
				throw new ArgumentOutOfRangeException("pageIndex", "Page index is out of range");
			RectangleF rectangle = Pages[pageIndex].GetPageBox(ignoreCropBox);
			// The origin is always reported as 0,0 and the sizes are rounded to two decimals, for
			// example 612.004 becomes 612.
			return new RectangleF(0,
				0,
				(float)Math.Round(rectangle.Width, 2),
				(float)Math.Round(rectangle.Height, 2));
		}

		public float GetPageRect_Width(int pageIndex)
		{
			return GetPageRectangle(pageIndex).Width;
		}

		public float GetPageRect_Height(int pageIndex)
		{
			return GetPageRectangle(pageIndex).Height;
		}

		internal virtual void SetupExtractor(InternalPage obj)
		{

		}

		/// <summary>
		/// -1 never matches a page id, so the first call always applies the region.
		/// </summary>
		private int _previousExtractionPageID = -1;
		private ExtractionAreaUsageMode _previousExtractionAreaMode;
		internal bool ApplyExtractionArea(InternalPage page, RectangleF area)
		{
			// The previous page id, area and mode act as a cache key. When none of them changed,
			// this returns false so the caller skips re-parsing; FindVector relies on that and
			// reuses the vector objects it already collected.
			if (this._previousExtractionPageID == page.PageId
				&& _previousExtractionArea == area
				&& _previousExtractionAreaMode == this.ExtractionAreaUsageMode)
				return false;

			// An empty area means the whole page.
			if (area != Rectangle.Empty)
				page.SetExtractionRegion(area.Left, area.Top, area.Width, area.Height);
			else
				page.ResetExtractionRegion();
			_previousExtractionArea = this.ExtractionAreaInternal;
			switch (this.ExtractionAreaUsageMode)
			{
				case ExtractionAreaUsageMode.UseAllIntersectingObjects:
					page.ExtractionRegionMode = RegionMode.Intersecting;
					break;
				case ExtractionAreaUsageMode.UseObjectsCompetelyInsideAreaOnly:
					page.ExtractionRegionMode = RegionMode.Inside;
					break;
			}
			_previousExtractionAreaMode = this.ExtractionAreaUsageMode;
			_previousExtractionPageID = page.PageId;
			return true;
		}

		internal void ProcessDeferredProfiles()
		{
			string pageText = null;
			int pageIndex = 0;
			foreach (Profile current in this._profileManager.LoadedProfiles)
			{
				if (current.IsDeferred && current.IsEnabled)
				{
					if (pageText == null)
					{
						// Only the first page is extracted, and only once. That text is shared by
						// every deferred, enabled profile in the loop.
						using (TextPage currentPage = TextPage.Create(Document.PageEntries[pageIndex].PageDictionary, Document))
						{
							SetupExtractor(currentPage);
							currentPage.PreserveFormatting = false;
							pageText = currentPage.ExtractText();
						}
					}
					if (pageText != null)
					{
						// Each keyword is a regular expression and all of them must match. A
						// profile with an empty keyword list always applies, because TrueForAll is
						// true on an empty list.
						if (current.Keywords.TrueForAll((string keyword) => Regex.IsMatch(pageText, keyword)))
						{
							this._profileManager.ApplyProfile(current);
						}
					}
				}
			}
		}


		internal VectorObjects FindVector(int pageIndex)
		{
			InternalPage currentPage = this.Pages[pageIndex];
			currentPage.PageIndex = pageIndex;
			SetupExtractor(currentPage);
			currentPage.SkipVectorObjects = false;
			if (this.ApplyExtractionArea(currentPage, this.ExtractionAreaInternal))
			{
				currentPage.CollectVectorObjects = true;
				currentPage.ParseContent();
			}
			return currentPage.GetVectorObjects();
		}

		internal ImageObject FindImage(int pageIndex, PointF point)
		{
			InternalPage page = Pages[pageIndex];
			List<ContentObject> list = page.GetContentObjects(true, true, false, null); // this is why this method sucks: we have to extract everything into a flat list and then iterate...
			// Caller Y is measured down from the top, and page content Y up from the bottom. With
			// Height 792, Y 100 and zero offsets, the page Y is 692.
			PointF point2 = new PointF((float)(point.X + page.OffsetX), (float)(page.Height - point.Y + page.OffsetY));
			foreach (ContentObject item in list)
			{
				if (item.IsImage && item.Images != null)
				{
					var rectangle = new RectangleF((float)item.Bounds.X, (float)item.Bounds.Y, (float)item.Bounds.Width, (float)item.Bounds.Height);
					if (rectangle.Contains(point2))
					{
						// The first image object in list order whose bounds contain the point
						// wins, and only its first image is returned.
						return item.Images[0];
					}
				}
			}
			// Returns null when no image covers the point.
			return null;
		}
		internal ImageObject[] FindImage(int pageIndex, RectangleF rectangle)
		{
			List<ImageObject> result = new List<ImageObject>();
			InternalPage page = Pages[pageIndex];
			List<ContentObject> list = page.GetContentObjects(true, true, false, null);
			// The flipped rectangle starts at its bottom edge. With Height 792, Y 100, Height 50
			// and zero offsets, the page Y is 642.
			RectangleF rectangle2 = new RectangleF((float)(rectangle.X + page.OffsetX), (float)(page.Height - rectangle.Y - rectangle.Height + page.OffsetY), rectangle.Width, rectangle.Height);
			foreach (ContentObject image in list)
			{
				if (image.IsImage && image.Images != null)
				{
					var imageBounds = new RectangleF((float)image.Bounds.X, (float)image.Bounds.Y, (float)image.Bounds.Width, (float)image.Bounds.Height);
					// An image is counted only when its bounds lie completely inside the
					// rectangle. Images that only overlap it are left out.
					if (rectangle2.Contains(imageBounds))
					{
						result.Add(image.Images[0]);
					}
				}
			}
			return result.ToArray();
		}


		private PageDataCachingMode _pageDataCaching = PageDataCachingMode.Full;
		[Browsable(false)]
		public PageDataCachingMode PageDataCaching
		{
			get
			{
				return this._pageDataCaching;
			}
			set
			{
				this._pageDataCaching = value;
				// Pages may not exist before a document is loaded. In that case the mode is only
				// stored here.
				if (this.Pages != null)
				{
					this.Pages.MinimalCaching = (this._pageDataCaching == PageDataCachingMode.None);
				}
			}
		}
	}
}
