/*
 * Hosts a page content view beside two scroll bars and keeps the view's offset, contentView.buna,
 * in step with them. UpdateScrollBars sizes each bar's range from contentView.bumz against the
 * visible view and lays out the children. It runs on every layout pass, and also after the offset
 * is reset to the origin whenever Layout raises bump or the viewer's page changes. Bar Scroll
 * events move the offset. The mouse wheel and ScrollToRectangle feed clamped ThumbPosition events
 * into the bars through apjx and apjy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bytescout.PDFViewer;

internal class PageViewPanel : Panel
{
	private readonly PDFViewerControl viewer;

	private readonly VerticalScroller verticalScrollBar;

	private readonly HorizontalScroller horizontalScrollBar;

	private readonly PageContentView contentView;

	public const int ScrollStep = 20;

	public VerticalScroller VerticalScrollBar => verticalScrollBar;

	public HorizontalScroller HorizontalScrollBar => horizontalScrollBar;

	public PageContentView ContentView => contentView;

	public PDFViewerControl Viewer => viewer;

	public PageLayout Layout => viewer.bulc;

	/// <summary>
	/// Children are added inside SuspendLayout/ResumeLayout; the events on Layout and the viewer
	/// are subscribed last and removed in Dispose.
	/// </summary>
	public PageViewPanel(PDFViewerControl X)
	{
		viewer = X;
		SuspendLayout();
		verticalScrollBar = new VerticalScroller();
		horizontalScrollBar = new HorizontalScroller();
		contentView = new PageContentView(X, this);
		Controls.Add(contentView);
		verticalScrollBar.Scroll += OnVerticalScroll;
		Controls.Add(verticalScrollBar);
		horizontalScrollBar.Scroll += OnHorizontalScroll;
		Controls.Add(horizontalScrollBar);
		ResumeLayout();
		Layout.bump += OnLayoutChanged;
		Viewer.CurrentPageIndexChanged += OnCurrentPageIndexChanged;
	}

	/// <summary>
	/// Unhooks from Layout and viewer events so they stop calling into a disposed panel.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			verticalScrollBar.Scroll -= OnVerticalScroll;
			horizontalScrollBar.Scroll -= OnHorizontalScroll;
			Layout.bump -= OnLayoutChanged;
			Viewer.CurrentPageIndexChanged -= OnCurrentPageIndexChanged;
			contentView.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void OnLayout(LayoutEventArgs X)
	{
		// Skipped while this panel or the viewer is disposing, so no bar sizing runs during
		// teardown.
		if (!base.Disposing && !Viewer.Disposing)
		{
			UpdateScrollBars();
		}
		base.OnLayout(X);
	}

	protected override void OnMouseWheel(MouseEventArgs X)
	{
		base.OnMouseWheel(X);
		// 120 is one wheel notch. Delta 120 with 3 lines gives -3, so the vertical target moves 60
		// pixels down in value and the horizontal one, which subtracts, moves 60 up. Delta 40 with
		// 1 line truncates to 0 and returns.
		int num = Math.Max(SystemInformation.MouseWheelScrollLines, 1);
		int num2 = (-X.Delta * num) / 120;
		if (num2 == 0)
		{
			return;
		}
		if (ModifierKeys == Keys.Shift)
		{
			int newValue = horizontalScrollBar.Value - 20 * num2;
			// The target is clamped to the bar range first, since the ThumbPosition handler
			// applies NewValue as is.
			horizontalScrollBar.apjy(new ScrollEventArgs(ScrollEventType.ThumbPosition, horizontalScrollBar.Value, Math.Max(horizontalScrollBar.Minimum, Math.Min(horizontalScrollBar.Maximum, newValue)), ScrollOrientation.HorizontalScroll));
		}
		else
		{
			int newValue2 = verticalScrollBar.Value + 20 * num2;
			verticalScrollBar.apjx(new ScrollEventArgs(ScrollEventType.ThumbPosition, verticalScrollBar.Value, Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, newValue2)), ScrollOrientation.VerticalScroll));
		}
	}

	/// <summary>
	/// LayoutChildren runs first so the view size reflects current bar visibility, and again after
	/// visibility changes. For example, content 1200 wide in an 800-wide view gives Maximum 400;
	/// with LargeChange 1 the bar can reach that value.
	/// </summary>
	public void UpdateScrollBars()
	{
		Size size = Layout.apmf(Viewer.CurrentPageIndex);
		LayoutChildren();
		horizontalScrollBar.Minimum = 0;
		horizontalScrollBar.Maximum = Math.Max(0, contentView.bumz.Width - contentView.Width);
		horizontalScrollBar.SmallChange = 1;
		horizontalScrollBar.LargeChange = 1;
		// ScrollBarsAlwaysVisible keeps a bar shown but disabled when the content fits.
		horizontalScrollBar.Visible = Viewer.ScrollBarsAlwaysVisible || contentView.Width < contentView.bumz.Width;
		horizontalScrollBar.Enabled = contentView.Width < contentView.bumz.Width;
		verticalScrollBar.Minimum = 0;
		verticalScrollBar.Maximum = Math.Max(0, contentView.bumz.Height - contentView.Height);
		verticalScrollBar.SmallChange = 1;
		verticalScrollBar.LargeChange = 1;
		verticalScrollBar.Visible = Viewer.ScrollBarsAlwaysVisible || contentView.Height < contentView.bumz.Height;
		verticalScrollBar.Enabled = contentView.Height < contentView.bumz.Height;
		LayoutChildren();
	}

	/// <summary>
	/// Reserves system bar thickness only for visible bars; the view fills the rest.
	/// </summary>
	private void LayoutChildren()
	{
		bool visible = horizontalScrollBar.Visible;
		int num = 0;
		if (visible)
		{
			num = SystemInformation.HorizontalScrollBarHeight;
		}
		int num2 = (verticalScrollBar.Visible ? SystemInformation.VerticalScrollBarWidth : 0);
		contentView.Bounds = new Rectangle(0, 0, Width - num2, Height - num);
		horizontalScrollBar.Bounds = new Rectangle(0, Height - num, Width - num2, num);
		verticalScrollBar.Bounds = new Rectangle(Width - num2, 0, num2, Height - num);
	}

	/// <summary>
	/// Small steps move 20 pixels and large steps move the view height minus 100, clamped to 0 and
	/// Maximum. Writing the result into NewValue makes the bar land where the view did. For
	/// example, offset 50 and height 600 with LargeDecrement give max(0, 50 - 500) = 0.
	/// </summary>
	private void OnVerticalScroll(object X, ScrollEventArgs Y)
	{
		switch (Y.Type)
		{
		case ScrollEventType.SmallDecrement:
			contentView.buna = new Point(contentView.buna.X, Math.Max(0, contentView.buna.Y - 20));
			Y.NewValue = contentView.buna.Y;
			break;
		case ScrollEventType.SmallIncrement:
			contentView.buna = new Point(contentView.buna.X, Math.Min(verticalScrollBar.Maximum, contentView.buna.Y + 20));
			Y.NewValue = contentView.buna.Y;
			break;
		case ScrollEventType.LargeDecrement:
			contentView.buna = new Point(contentView.buna.X, Math.Max(0, contentView.buna.Y - (contentView.Height - 100)));
			Y.NewValue = contentView.buna.Y;
			break;
		case ScrollEventType.LargeIncrement:
			contentView.buna = new Point(contentView.buna.X, Math.Min(verticalScrollBar.Maximum, contentView.buna.Y + (contentView.Height - 100)));
			Y.NewValue = contentView.buna.Y;
			break;
		case ScrollEventType.ThumbPosition:
		case ScrollEventType.ThumbTrack:
			contentView.buna = new Point(contentView.buna.X, Y.NewValue);
			break;
		case ScrollEventType.First:
			contentView.buna = new Point(contentView.buna.X, 0);
			break;
		case ScrollEventType.Last:
			contentView.buna = new Point(contentView.buna.X, verticalScrollBar.Maximum);
			break;
		}
	}

	/// <summary>
	/// Mirrors the vertical handler on X, with large steps of the view width minus 100.
	/// </summary>
	private void OnHorizontalScroll(object X, ScrollEventArgs Y)
	{
		switch (Y.Type)
		{
		case ScrollEventType.SmallDecrement:
			contentView.buna = new Point(Math.Max(0, contentView.buna.X - 20), contentView.buna.Y);
			Y.NewValue = contentView.buna.X;
			break;
		case ScrollEventType.SmallIncrement:
			contentView.buna = new Point(Math.Min(horizontalScrollBar.Maximum, contentView.buna.X + 20), contentView.buna.Y);
			Y.NewValue = contentView.buna.X;
			break;
		case ScrollEventType.LargeDecrement:
			contentView.buna = new Point(Math.Max(0, contentView.buna.X - (contentView.Width - 100)), contentView.buna.Y);
			Y.NewValue = contentView.buna.X;
			break;
		case ScrollEventType.LargeIncrement:
			contentView.buna = new Point(Math.Min(horizontalScrollBar.Maximum, contentView.buna.X + (contentView.Width - 100)), contentView.buna.Y);
			Y.NewValue = contentView.buna.X;
			break;
		case ScrollEventType.ThumbPosition:
		case ScrollEventType.ThumbTrack:
			contentView.buna = new Point(Y.NewValue, contentView.buna.Y);
			break;
		case ScrollEventType.First:
			contentView.buna = new Point(0, contentView.buna.Y);
			break;
		case ScrollEventType.Last:
			contentView.buna = new Point(horizontalScrollBar.Maximum, contentView.buna.Y);
			break;
		}
	}

	/// <summary>
	/// Scrolling restarts at the top-left before the ranges are recomputed.
	/// </summary>
	private void OnLayoutChanged(object X, EventArgs Y)
	{
		contentView.buna = new Point(0, 0);
		UpdateScrollBars();
	}

	private void OnCurrentPageIndexChanged(object X, EventArgs Y)
	{
		contentView.buna = new Point(0, 0);
		UpdateScrollBars();
	}

	/// <summary>
	/// Scrolls only vertically. A rectangle above the view moves the offset to its top; one below
	/// moves the offset to its bottom minus 50, clamped to Maximum. A rectangle taller than the
	/// view triggers both calls, and the second call is made last.
	/// </summary>
	internal void ScrollToRectangle(Rectangle X)
	{
		if (X.Top < contentView.buna.Y)
		{
			verticalScrollBar.apjx(new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(verticalScrollBar.Minimum, X.Top), ScrollOrientation.VerticalScroll));
		}
		if (X.Bottom > contentView.buna.Y + contentView.Height)
		{
			verticalScrollBar.apjx(new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Min(verticalScrollBar.Maximum, X.Bottom - 50), ScrollOrientation.VerticalScroll));
		}
	}
}
