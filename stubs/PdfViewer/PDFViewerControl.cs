// Stand-in for the PDF viewer control of the outside viewer SDK (PDFViewerControl), which 001's main
// window hosts. It shows one page at a time, rendered through PDFium (see PdfDocument.cs),
// pages, zooms and rotates, keeps selection rectangles (drawn, moved and resized by mouse drags), asks
// for a password through PasswordRequired and raises the events 001 listens to. It checks no
// registration key: the RegistrationName/RegistrationKey given to it are only kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Bytescout.PDFViewer
{
	public class PDFViewerControl : ScrollableControl
	{
		const int PageMargin = 10;

		static readonly float[] ZoomLevels = { 10, 25, 50, 75, 100, 125, 150, 200, 300, 400 };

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

		List<PageObject> pageObjects;

		// mouse drag state
		enum DragKind { None, New, Move, Resize }

		DragKind drag;

		Point dragStart;

		Rectangle dragOriginal;

		int dragHandle;

		bool dragMoved;

		bool dragAdds;

		int pageImageRotation;

		const int HandleSize = 7;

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

		/// <summary>Whether a page panel (PageViewPanel) shows its scroll bars when the page fits.</summary>
		[DefaultValue(false)]
		public bool ScrollBarsAlwaysVisible { get; set; }

		/// <summary>The page layout that a page panel follows (PageLayout).</summary>
		[Browsable(false)]
		public PageLayout bulc => layout ?? (layout = new PageLayout(this));

		PageLayout layout;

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
				ClearSelection();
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

		/// <summary>A page as shown at the zoom and rotation, in pixels (empty with no document).</summary>
		internal Size GetShownPageSize(int pageIndex)
		{
			SizeF s = document == null ? SizeF.Empty : document.GetPageSize(pageIndex);
			int w = (int)Math.Round(s.Width * PixelsPerPoint), h = (int)Math.Round(s.Height * PixelsPerPoint);
			return rotation % 180 == 0 ? new Size(w, h) : new Size(h, w);
		}

		/// <summary>A page rendered at the zoom and rotation; null with no document.</summary>
		internal Bitmap RenderShownPage(int pageIndex)
		{
			if (document == null || pageIndex < 0 || pageIndex >= document.PageCount)
			{
				return null;
			}
			Bitmap image = document.Render(pageIndex, PixelsPerPoint);
			image.RotateFlip(rotation == 90 ? RotateFlipType.Rotate90FlipNone : rotation == 180 ? RotateFlipType.Rotate180FlipNone : rotation == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
			return image;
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

		/// <summary>An open that fails leaves the document shown (and its password) as they were.</summary>
		void Open(string fileName)
		{
			string password = documentPassword;
			PdfDocument opened = null;
			try
			{
				if (!string.IsNullOrEmpty(fileName))
				{
					opened = Load(File.ReadAllBytes(fileName));
				}
			}
			catch
			{
				documentPassword = password;
				throw;
			}
			CloseDocument();
			inputFile = fileName;
			document = opened;
			UpdateView(true);
			DocumentChanged?.Invoke(this, EventArgs.Empty);
			if (document != null)
			{
				Focus();
			}
		}

		/// <summary>Opens the file, asking for a password through PasswordRequired while the one tried fails.</summary>
		PdfDocument Load(byte[] data)
		{
			bool cancel = false;
			double done = 0;
			ProgressChanged?.Invoke(this, OngoingOperation.Opening, 0, ref cancel);
			try
			{
				while (!cancel)
				{
					string tried = documentPassword;
					try
					{
						PdfDocument opened = PdfDocument.Open(data, tried, percent =>
						{
							done = percent;
							ProgressChanged?.Invoke(this, OngoingOperation.Opening, percent, ref cancel);
							return !cancel;
						});
						if (opened != null)
						{
							return opened;
						}
					}
					catch (PasswordNeededException)
					{
						PasswordRequired?.Invoke(this, EventArgs.Empty);
						if (string.IsNullOrEmpty(documentPassword) || documentPassword == tried)
						{
							throw new PDFViewerException("The document is protected by a password.");
						}
					}
				}
				throw new PDFViewerCancellationException();
			}
			finally
			{
				// the last event (100 %) ends the operation, also when the open fails or is not a PDF's
				if (done < 100)
				{
					ProgressChanged?.Invoke(this, OngoingOperation.Opening, 100, ref cancel);
				}
			}
		}

		void CloseDocument()
		{
			document?.Dispose();
			document = null;
			inputFile = null;
			currentPageIndex = 0;
			rotation = 0;
			ClearSelectionSilently();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				CloseDocument();
				pageImage?.Dispose();
				pageImage = null;
			}
			base.Dispose(disposing);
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
			layout?.OnChanged();
		}

		/// <summary>The current page rendered at the current zoom and rotation (cached).</summary>
		Bitmap PageImage
		{
			get
			{
				if (pageImage == null || pageImageIndex != currentPageIndex || pageImageScale != PixelsPerPoint || pageImageRotation != rotation)
				{
					pageImage?.Dispose();
					pageImage = document.Render(currentPageIndex, PixelsPerPoint);
					pageImage.RotateFlip(rotation == 90 ? RotateFlipType.Rotate90FlipNone : rotation == 180 ? RotateFlipType.Rotate180FlipNone : rotation == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
					pageImageIndex = currentPageIndex;
					pageImageScale = PixelsPerPoint;
					pageImageRotation = rotation;
				}
				return pageImage;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (document != null)
			{
				Graphics g = e.Graphics;
				Rectangle bounds = ShownPageBounds;
				g.FillRectangle(nightMode ? Brushes.Black : Brushes.White, bounds);
				g.DrawRectangle(SystemPens.ControlDark, bounds.X - 1, bounds.Y - 1, bounds.Width + 1, bounds.Height + 1);
				if (nightMode)
				{
					using (ImageAttributes inverted = new ImageAttributes())
					{
						inverted.SetColorMatrix(new ColorMatrix(new[]
						{
							new float[] { -1, 0, 0, 0, 0 },
							new float[] { 0, -1, 0, 0, 0 },
							new float[] { 0, 0, -1, 0, 0 },
							new float[] { 0, 0, 0, 1, 0 },
							new float[] { 1, 1, 1, 0, 1 }
						}));
						g.DrawImage(PageImage, bounds, 0, 0, PageImage.Width, PageImage.Height, GraphicsUnit.Pixel, inverted);
					}
				}
				else
				{
					g.DrawImage(PageImage, bounds, 0, 0, PageImage.Width, PageImage.Height, GraphicsUnit.Pixel);
				}
				PaintPageObjects(g);
				PaintSelections(g);
				if (SelectionCursor == SelectionCursor.FullViewCross && drag == DragKind.None && bounds.Contains(mousePosition))
				{
					using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
					{
						g.DrawLine(pen, 0, mousePosition.Y, ClientSize.Width, mousePosition.Y);
						g.DrawLine(pen, mousePosition.X, 0, mousePosition.X, ClientSize.Height);
					}
				}
			}
			CustomPaint?.Invoke(this, e);
		}

		void PaintPageObjects(Graphics g)
		{
			if (!showTextObjects && !showImageObjects && !showVectorObjects)
			{
				return;
			}
			if (pageObjects == null)
			{
				pageObjects = document.GetObjects(currentPageIndex);
			}
			using (Pen text = new Pen(Color.FromArgb(160, Color.OrangeRed)))
			using (Pen image = new Pen(Color.FromArgb(160, Color.ForestGreen)))
			using (Pen vector = new Pen(Color.FromArgb(160, Color.MediumBlue)))
			{
				foreach (PageObject obj in pageObjects)
				{
					Pen pen = obj.Kind == PageObjectKind.Text ? (showTextObjects ? text : null)
						: obj.Kind == PageObjectKind.Image ? (showImageObjects ? image : null)
						: (showVectorObjects ? vector : null);
					if (pen != null)
					{
						g.DrawRectangle(pen, TranslateRectangleFromPointsToPixels(obj.Bounds));
					}
				}
			}
		}

		void PaintSelections(Graphics g)
		{
			using (Pen pen = new Pen(Color.FromArgb(220, Color.DodgerBlue), 1))
			using (Brush fill = new SolidBrush(Color.FromArgb(48, Color.DodgerBlue)))
			{
				for (int i = 0; i < selections.Count; i++)
				{
					Rectangle r = TranslateRectangleFromPointsToPixels(selections[i]);
					g.FillRectangle(fill, r);
					pen.Width = i == activeSelectionIndex ? 2 : 1;
					g.DrawRectangle(pen, r);
					if (AllowResizeSelectionRectangles && (i == activeSelectionIndex || !ShowResizeHandlesForActiveSelectionOnly))
					{
						foreach (Rectangle handle in Handles(r))
						{
							g.FillRectangle(Brushes.White, handle);
							g.DrawRectangle(Pens.DodgerBlue, handle);
						}
					}
				}
			}
		}

		/// <summary>Resize handles: corners (top-left, top-right, bottom-right, bottom-left), then edges (top, right, bottom, left).</summary>
		static Rectangle[] Handles(Rectangle r)
		{
			int h = HandleSize, cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			Point[] centers = { new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom), new Point(cx, r.Top), new Point(r.Right, cy), new Point(cx, r.Bottom), new Point(r.Left, cy) };
			Rectangle[] result = new Rectangle[centers.Length];
			for (int i = 0; i < centers.Length; i++)
			{
				result[i] = new Rectangle(centers[i].X - h / 2, centers[i].Y - h / 2, h, h);
			}
			return result;
		}

		/// <summary>Finds the selection (and handle, or -1) under a point, the active one first.</summary>
		int HitTest(Point p, out int handle)
		{
			handle = -1;
			List<int> order = new List<int>();
			for (int n = selections.Count - 1; n >= 0; n--)
			{
				order.Add(n);
			}
			if (activeSelectionIndex >= 0 && activeSelectionIndex < selections.Count)
			{
				order.Remove(activeSelectionIndex);
				order.Insert(0, activeSelectionIndex);
			}
			foreach (int i in order)
			{
				Rectangle r = TranslateRectangleFromPointsToPixels(selections[i]);
				if (AllowResizeSelectionRectangles && (i == activeSelectionIndex || !ShowResizeHandlesForActiveSelectionOnly))
				{
					Rectangle[] handles = Handles(r);
					for (int k = 0; k < handles.Length; k++)
					{
						if (Rectangle.Inflate(handles[k], 2, 2).Contains(p))
						{
							handle = k;
							return i;
						}
					}
				}
				if (r.Contains(p))
				{
					return i;
				}
			}
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (document == null)
			{
				return;
			}
			int hit = HitTest(e.Location, out int handle);
			if (hit >= 0 && hit != activeSelectionIndex)
			{
				activeSelectionIndex = hit;
				Invalidate();
			}
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			dragStart = e.Location;
			dragMoved = false;
			if (hit >= 0)
			{
				drag = handle >= 0 ? DragKind.Resize : DragKind.Move;
				dragHandle = handle;
				dragOriginal = TranslateRectangleFromPointsToPixels(selections[hit]);
			}
			else if (ShownPageBounds.Contains(e.Location))
			{
				drag = DragKind.New;
				dragAdds = (ModifierKeys & Keys.Control) == Keys.Control;
			}
			Capture = drag != DragKind.None;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			mousePosition = e.Location;
			if (document == null)
			{
				return;
			}
			if (drag == DragKind.None)
			{
				Cursor = CursorAt(e.Location);
				if (SelectionCursor == SelectionCursor.FullViewCross)
				{
					Invalidate();
				}
				return;
			}
			int dx = e.X - (int)dragStart.X, dy = e.Y - (int)dragStart.Y;
			if (!dragMoved && Math.Abs(dx) < 3 && Math.Abs(dy) < 3)
			{
				return;
			}
			Rectangle page = ShownPageBounds;
			Rectangle pixels;
			if (drag == DragKind.New)
			{
				pixels = Rectangle.Round(Normalize(dragStart, e.Location));
				pixels.Intersect(page);
				if (!dragMoved)
				{
					if (!dragAdds)
					{
						selections.Clear();
					}
					selections.Add(RectangleF.Empty);
					activeSelectionIndex = selections.Count - 1;
				}
			}
			else if (drag == DragKind.Move)
			{
				pixels = dragOriginal;
				pixels.Offset(Math.Max(page.Left - dragOriginal.Left, Math.Min(page.Right - dragOriginal.Right, dx)), Math.Max(page.Top - dragOriginal.Top, Math.Min(page.Bottom - dragOriginal.Bottom, dy)));
			}
			else
			{
				int left = dragOriginal.Left, top = dragOriginal.Top, right = dragOriginal.Right, bottom = dragOriginal.Bottom;
				if (dragHandle == 0 || dragHandle == 3 || dragHandle == 7) left += dx;
				if (dragHandle == 1 || dragHandle == 2 || dragHandle == 5) right += dx;
				if (dragHandle == 0 || dragHandle == 1 || dragHandle == 4) top += dy;
				if (dragHandle == 2 || dragHandle == 3 || dragHandle == 6) bottom += dy;
				pixels = Rectangle.FromLTRB(Math.Min(left, right), Math.Min(top, bottom), Math.Max(left, right), Math.Max(top, bottom));
				pixels.Intersect(page);
			}
			dragMoved = true;
			selections[activeSelectionIndex] = TranslateRectangleFromPixelsToPoints(pixels);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			DragKind finished = drag;
			drag = DragKind.None;
			Capture = false;
			if (document == null)
			{
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				ShowContextMenu(e.Location);
				return;
			}
			if (finished == DragKind.New && dragMoved)
			{
				OnSelectionChanged(SelectionChange.Added, activeSelectionIndex);
			}
			else if (finished == DragKind.New && !dragAdds)
			{
				ClearSelection();
			}
			else if (dragMoved)
			{
				OnSelectionChanged(SelectionChange.Changed, activeSelectionIndex);
			}
		}

		Cursor CursorAt(Point p)
		{
			int hit = HitTest(p, out int handle);
			if (handle >= 0)
			{
				switch (handle)
				{
					case 0:
					case 2:
						return Cursors.SizeNWSE;
					case 1:
					case 3:
						return Cursors.SizeNESW;
					case 4:
					case 6:
						return Cursors.SizeNS;
					default:
						return Cursors.SizeWE;
				}
			}
			if (hit >= 0)
			{
				return Cursors.SizeAll;
			}
			return ShownPageBounds.Contains(p) ? Cursors.Cross : Cursors.Default;
		}

		void ShowContextMenu(Point location)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add("Zoom In", null, (s, a) => ZoomIn());
			menu.Items.Add("Zoom Out", null, (s, a) => ZoomOut());
			menu.Items.Add("Rotate Right", null, (s, a) => RotateRight());
			menu.Items.Add("Rotate Left", null, (s, a) => RotateLeft());
			ValidateContextMenu?.Invoke(this, menu);
			menu.Closed += (s, a) => BeginInvoke((MethodInvoker)menu.Dispose);
			menu.Show(this, location);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool handled = false;
			PreProcessKey?.Invoke(this, keyData, ref handled);
			if (handled)
			{
				return true;
			}
			if (document != null)
			{
				switch (keyData)
				{
					case Keys.Next:
						NextPage();
						return true;
					case Keys.Prior:
						PrevPage();
						return true;
					case Keys.Home:
						FirstPage();
						return true;
					case Keys.End:
						LastPage();
						return true;
					case Keys.Up:
					case Keys.Down:
					case Keys.Left:
					case Keys.Right:
						Point p = AutoScrollPosition;
						int step = 20;
						AutoScrollPosition = new Point(-p.X + (keyData == Keys.Left ? -step : keyData == Keys.Right ? step : 0), -p.Y + (keyData == Keys.Up ? -step : keyData == Keys.Down ? step : 0));
						Invalidate();
						return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
