// The page panel's view of the viewer's current page as the viewer's page layout shows it (zoom, rotation). bumz is the
// page's size in pixels, buna the point of the page at the view's top-left corner (the panel's scroll position).
using System.Drawing;
using System.Windows.Forms;
using Bytescout.PDFViewer;

internal class PageContentView : Control
{
    private readonly PDFViewerControl viewer;

    private readonly PageViewPanel panel;

    private Point offset;

    private Bitmap page;

    internal PageContentView(PDFViewerControl viewer, PageViewPanel panel)
    {
        this.viewer = viewer;
        this.panel = panel;
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        BackColor = SystemColors.AppWorkspace;
        panel.Layout.bump += OnLayoutChanged;
    }

    internal Size bumz => panel.Layout.apmf(viewer.CurrentPageIndex);

    internal Point buna
    {
        get { return offset; }
        set
        {
            offset = value;
            Invalidate();
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (page == null)
            page = panel.Layout.RenderPage(viewer.CurrentPageIndex);
        if (page != null)
            e.Graphics.DrawImage(page, -offset.X, -offset.Y, page.Width, page.Height);
    }

    // the page is rendered again after a change of page, zoom, rotation or document
    private void OnLayoutChanged(object sender, System.EventArgs e)
    {
        page?.Dispose();
        page = null;
        Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            panel.Layout.bump -= OnLayoutChanged;
            page?.Dispose();
            page = null;
        }
        base.Dispose(disposing);
    }
}
