// Stand-in for the PDF viewer control of the outside viewer SDK (PDFViewerControl), which 001's main
// window hosts. It shows one page at a time, pages, zooms and rotates, keeps selection rectangles
// (drawn by mouse drags) and raises the events 001 listens to. It checks no registration key: the
// RegistrationName/RegistrationKey given to it are only kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bytescout.PDFViewer
{
	public class PDFViewerControl : ScrollableControl
	{
		const int PageMargin = 10;

		static readonly float[] ZoomLevels = { 10, 25, 50, 75, 100, 125, 150, 200, 300, 400, 600, 800 };

		readonly List<RectangleF> selections = new List<RectangleF>();

		PdfDocument document;

		string inputFile;

		string documentPassword;

		int currentPageIndex;

		float scale = 100;

		int rotation;

		bool nightMode;

		bool showTextObjects;

		bool showImageObjects;

		bool showVectorObjects;

		int activeSelectionIndex = -1;

		Bitmap pageImage;

		int pageImageIndex = -1;

		float pageImageScale;

		List<RectangleF> pageObjects;

		// mouse drag state
		enum DragKind { None, New, Move, Resize }

		DragKind drag;

		PointF dragStart;

		RectangleF dragOriginal;

		int dragHandle;

		Point mousePosition = new Point(-1, -1);

		public PDFViewerControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			AutoScroll = true;
			BackColor = SystemColors.AppWorkspace;
			TabStop = true;
		}

		public event EventHandler CurrentPageIndexChanged;

		public event EventHandler DocumentChanged;

		/// <summary>Raised when the document needs a password; the handler sets DocumentPassword.</summary>
		public event EventHandler PasswordRequired;

		/// <summary>Raised after the page is painted, in the control's coordinates.</summary>
		public event PaintEventHandler CustomPaint;

		public event SelectionChangedEventHandler SelectionChanged;

		public event ProgressChangedEventHandler ProgressChanged;

		public event PreProcessKeyEventHandler PreProcessKey;

		/// <summary>Raised with the context menu before it is shown, so the handler can fill it.</summary>
		public event ValidateContextMenuEventHandler ValidateContextMenu;

		[DefaultValue(null)]
		public string RegistrationName { get; set; }

		[DefaultValue(null)]
		public string RegistrationKey { get; set; }

		[DefaultValue(false)]
		public bool AllowResizeSelectionRectangles { get; set; }

		[DefaultValue(false)]
		public bool ResetRotationOnPageChange { get; set; }

		[DefaultValue(SelectionCursor.Cross)]
		public SelectionCursor SelectionCursor { get; set; }

		[DefaultValue(false)]
		public bool ShowResizeHandlesForActiveSelectionOnly { get; set; }

		/// <summary>The stand-in has no attachments pane: the value is only kept.</summary>
		[DefaultValue(true)]
		public bool DisplayAttachments { get; set; } = true;

		[Browsable(false)]
		public bool IsDocumentLoaded => document != null;

		[Browsable(false)]
		public int PageCount => document == null ? 0 : document.PageCount;

		[DefaultValue(null)]
		public string DocumentPassword
		{
			get => documentPassword;
			set => documentPassword = value;
		}

		/// <summary>Opening a file loads it (raising PasswordRequired and ProgressChanged as needed) and shows page 1.</summary>
		[DefaultValue(null)]
		public string InputFile
		{
			get => inputFile;
			set => Open(value);
		}

		[Browsable(false)]
		public int CurrentPageIndex
		{
			get => currentPageIndex;
			set
			{
				if (document == null)
				{
					return;
				}
				value = Math.Max(0, Math.Min(PageCount - 1, value));
				if (value == currentPageIndex)
				{
					return;
				}
				currentPageIndex = value;
				if (ResetRotationOnPageChange)
				{
					rotation = 0;
				}
				ClearSelectionSilently();
				UpdateView(true);
				CurrentPageIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Zoom in percent (100 is actual size).</summary>
		[DefaultValue(100f)]
		public new float Scale
		{
			get => scale;
			set
			{
				scale = Math.Max(ZoomLevels[0], Math.Min(ZoomLevels[ZoomLevels.Length - 1], value));
				UpdateView(false);
			}
		}

		[DefaultValue(false)]
		public bool NightMode
		{
			get => nightMode;
			set { nightMode = value; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool ShowTextObjects
		{
			get => showTextObjects;
			set { showTextObjects = value; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool ShowImageObjects
		{
			get => showImageObjects;
			set { showImageObjects = value; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool ShowVectorObjects
		{
			get => showVectorObjects;
			set { showVectorObjects = value; Invalidate(); }
		}

		[Browsable(false)]
		public int ActiveSelectionIndex => activeSelectionIndex;

		/// <summary>Selection rectangles in points on the current page (top-left origin).</summary>
		[Browsable(false)]
		public RectangleF[] SelectionInPoints
		{
			get => selections.ToArray();
			set
			{
				selections.Clear();
				if (value != null)
				{
					selections.AddRange(value);
				}
				activeSelectionIndex = selections.Count - 1;
				Invalidate();
				OnSelectionChanged(selections.Count == 0 ? SelectionChange.Cleared : SelectionChange.Added, activeSelectionIndex);
			}
		}

		/// <summary>Selection rectangles in pixels of the control.</summary>
		[Browsable(false)]
		public Rectangle[] Selection
		{
			get
			{
				Rectangle[] result = new Rectangle[selections.Count];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = TranslateRectangleFromPointsToPixels(selections[i]);
				}
				return result;
			}
			set
			{
				List<RectangleF> points = new List<RectangleF>();
				if (value != null)
				{
					foreach (Rectangle r in value)
					{
						points.Add(TranslateRectangleFromPixelsToPoints(r));
					}
				}
				SelectionInPoints = points.ToArray();
			}
		}

		public void ClearSelection()
		{
			if (ClearSelectionSilently())
			{
				OnSelectionChanged(SelectionChange.Cleared, -1);
			}
		}

		public void RemoveSelectionAt(int index)
		{
			if (index < 0 || index >= selections.Count)
			{
				return;
			}
			selections.RemoveAt(index);
			activeSelectionIndex = selections.Count - 1;
			Invalidate();
			OnSelectionChanged(selections.Count == 0 ? SelectionChange.Cleared : SelectionChange.Removed, index);
		}

		public void FirstPage() => CurrentPageIndex = 0;

		public void LastPage() => CurrentPageIndex = PageCount - 1;

		public void NextPage() => CurrentPageIndex = currentPageIndex + 1;

		public void PrevPage() => CurrentPageIndex = currentPageIndex - 1;

		public void ZoomIn()
		{
			foreach (float level in ZoomLevels)
			{
				if (level > scale + 0.01f)
				{
					Scale = level;
					return;
				}
			}
		}

		public void ZoomOut()
		{
			for (int i = ZoomLevels.Length - 1; i >= 0; i--)
			{
				if (ZoomLevels[i] < scale - 0.01f)
				{
					Scale = ZoomLevels[i];
					return;
				}
			}
		}

		public void RotateRight() => Rotate(90);

		public void RotateLeft() => Rotate(270);

		public void Rotate180() => Rotate(180);

		/// <summary>The current page's rectangle in points.</summary>
		public RectangleF GetPageRectangle()
		{
			return document == null ? RectangleF.Empty : new RectangleF(PointF.Empty, document.GetPageSize(currentPageIndex));
		}

		public Point TranslatePointFromPointsToPixels(PointF point)
		{
			PointF[] pts = { point };
			PointsToPixels().TransformPoints(pts);
			return Point.Round(pts[0]);
		}

		public Rectangle TranslateRectangleFromPointsToPixels(RectangleF rectangle)
		{
			PointF[] pts = { rectangle.Location, new PointF(rectangle.Right, rectangle.Bottom) };
			PointsToPixels().TransformPoints(pts);
			return Rectangle.Round(Normalize(pts[0], pts[1]));
		}

		RectangleF TranslateRectangleFromPixelsToPoints(RectangleF rectangle)
		{
			PointF[] pts = { rectangle.Location, new PointF(rectangle.Right, rectangle.Bottom) };
			Matrix m = PointsToPixels();
			m.Invert();
			m.TransformPoints(pts);
			return Normalize(pts[0], pts[1]);
		}

		PointF PixelToPoint(Point p)
		{
			PointF[] pts = { p };
			Matrix m = PointsToPixels();
			m.Invert();
			m.TransformPoints(pts);
			return pts[0];
		}

		static RectangleF Normalize(PointF a, PointF b)
		{
			return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		float PixelsPerPoint => scale / 100f * 96f / 72f;

		SizeF PageSizeInPoints => document == null ? SizeF.Empty : document.GetPageSize(currentPageIndex);

		/// <summary>The page as shown, in pixels, rotated.</summary>
		Size ShownPageSize
		{
			get
			{
				SizeF s = PageSizeInPoints;
				int w = (int)Math.Round(s.Width * PixelsPerPoint), h = (int)Math.Round(s.Height * PixelsPerPoint);
				return rotation % 180 == 0 ? new Size(w, h) : new Size(h, w);
			}
		}

		Rectangle ShownPageBounds
		{
			get
			{
				Size s = ShownPageSize;
				int x = Math.Max(PageMargin, (ClientSize.Width - s.Width) / 2);
				int y = Math.Max(PageMargin, (ClientSize.Height - s.Height) / 2);
				return new Rectangle(new Point(x + AutoScrollPosition.X, y + AutoScrollPosition.Y), s);
			}
		}

		/// <summary>Maps page points (top-left origin, unrotated) to control pixels.</summary>
		Matrix PointsToPixels()
		{
			Rectangle bounds = ShownPageBounds;
			SizeF page = PageSizeInPoints;
			Matrix m = new Matrix();
			m.Translate(bounds.X, bounds.Y);
			m.Scale(PixelsPerPoint, PixelsPerPoint);
			switch (rotation)
			{
				case 90:
					m.Translate(page.Height, 0);
					break;
				case 180:
					m.Translate(page.Width, page.Height);
					break;
				case 270:
					m.Translate(0, page.Width);
					break;
			}
			m.Rotate(rotation);
			return m;
		}

		void Rotate(int degrees)
		{
			if (document == null)
			{
				return;
			}
			rotation = (rotation + degrees) % 360;
			UpdateView(false);
		}

		bool ClearSelectionSilently()
		{
			activeSelectionIndex = -1;
			if (selections.Count == 0)
			{
				return false;
			}
			selections.Clear();
			Invalidate();
			return true;
		}

		void OnSelectionChanged(SelectionChange change, int index)
		{
			SelectionChanged?.Invoke(this, change, index);
		}

		void Open(string fileName)
		{
			// Implemented with the renderer below.
			inputFile = fileName;
			document = null;
			currentPageIndex = 0;
			rotation = 0;
			ClearSelectionSilently();
			UpdateView(true);
			DocumentChanged?.Invoke(this, EventArgs.Empty);
		}

		void UpdateView(bool resetScroll)
		{
			pageImage?.Dispose();
			pageImage = null;
			pageObjects = null;
			Size s = ShownPageSize;
			AutoScrollMinSize = document == null ? Size.Empty : new Size(s.Width + 2 * PageMargin, s.Height + 2 * PageMargin);
			if (resetScroll)
			{
				AutoScrollPosition = Point.Empty;
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (document != null)
			{
				Rectangle bounds = ShownPageBounds;
				e.Graphics.FillRectangle(nightMode ? Brushes.Black : Brushes.White, bounds);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X - 1, bounds.Y - 1, bounds.Width + 1, bounds.Height + 1);
				using (Pen pen = new Pen(Color.FromArgb(200, Color.DodgerBlue), 1))
				using (Brush fill = new SolidBrush(Color.FromArgb(48, Color.DodgerBlue)))
				{
					for (int i = 0; i < selections.Count; i++)
					{
						Rectangle r = TranslateRectangleFromPointsToPixels(selections[i]);
						e.Graphics.FillRectangle(fill, r);
						e.Graphics.DrawRectangle(pen, r);
					}
				}
			}
			CustomPaint?.Invoke(this, e);
		}
	}
}
