// The result window's sheet view (DocumentPanelForm shows a workbook in it). SheetView holds the workbook (bvtv) and
// the layout of its sheets (bvtu) and hosts a SheetGridPanel; GridPanel is the cell area that GridPainter paints;
// ColumnHeaderPanel is the strip of row numbers at its left.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

internal class SheetView : UserControl
{
    private readonly ColumnLayout layout = new ColumnLayout();
    private ChannelWriter workbook;
    private SheetGridPanel grid;
    private int sheet;

    /// <summary>Raised when another sheet is shown (bvty), then for the views that only repaint (bvtz).</summary>
    internal event EventHandler bvty;
    internal event EventHandler bvtz;

    internal ColumnLayout bvtu => layout;

    internal ChannelWriter bvtv
    {
        get { return workbook; }
        set
        {
            workbook = value;
            sheet = 0;
            layout.bxto = value == null ? null : value.Backend;
            if (grid == null)
            {
                grid = new SheetGridPanel(this) { Dock = DockStyle.Fill };
                Controls.Add(grid);
            }
            else
                grid.RefreshLayout();
        }
    }

    /// <summary>The sheet shown.</summary>
    internal int bvtx
    {
        get { return sheet; }
        set
        {
            sheet = value;
            bvty?.Invoke(this, EventArgs.Empty);
            bvtz?.Invoke(this, EventArgs.Empty);
        }
    }
}

/// <summary>
/// Where the cells of each sheet lie, in pixels: the left edge and width of each column (bxtp, bxtr), the top
/// and height of each row (bxtq, bxts), for the sheet's used rows and columns. A column is as wide as the
/// sheet says (64 pixels where it gives no width); a row is 20 pixels high.
/// </summary>
internal class ColumnLayout
{
    private const int DefaultWidth = 64;
    private const int RowHeight = 20;
    private Workbook workbook;

    internal int[][] bxtp;
    internal int[][] bxtq;
    internal int[][] bxtr;
    internal int[][] bxts;

    /// <summary>Raised when another workbook is laid out.</summary>
    internal event EventHandler bxtu;

    /// <summary>The workbook laid out; null when there is none or it has no sheet.</summary>
    internal Workbook bxto
    {
        get { return workbook; }
        set
        {
            workbook = value != null && value.bwib.Count > 0 ? value : null;
            int count = bxtt;
            bxtp = new int[count][];
            bxtq = new int[count][];
            bxtr = new int[count][];
            bxts = new int[count][];
            for (int s = 0; s < count; s++)
            {
                Worksheet worksheet = workbook.bwib[s];
                int columns = Math.Max(1, worksheet.LastColumnIndex + 1), rows = Math.Max(1, worksheet.LastRowIndex + 1);
                bxtp[s] = new int[columns];
                bxtr[s] = new int[columns];
                for (int c = 0; c < columns; c++)
                {
                    double points = worksheet.Columns[c].WidthInPoints;
                    bxtr[s][c] = points > 0 ? (int)Math.Round(points * 96 / 72) : DefaultWidth;
                    if (c > 0)
                        bxtp[s][c] = bxtp[s][c - 1] + bxtr[s][c - 1];
                }
                bxtq[s] = new int[rows];
                bxts[s] = new int[rows];
                for (int r = 0; r < rows; r++)
                {
                    bxts[s][r] = RowHeight;
                    if (r > 0)
                        bxtq[s][r] = bxtq[s][r - 1] + RowHeight;
                }
            }
            bxtu?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The number of sheets.</summary>
    internal int bxtt => workbook == null ? 0 : workbook.bwib.Count;

    /// <summary>The number of rows of the sheet.</summary>
    internal int baot(int sheet)
    {
        return workbook == null ? 0 : bxtq[sheet].Length;
    }

    /// <summary>The number of columns of the sheet.</summary>
    internal int baou(int sheet)
    {
        return workbook == null ? 0 : bxtp[sheet].Length;
    }

    /// <summary>The cell's rectangle; with merged, the first cell of a merged range spans the range.</summary>
    internal Rectangle baov(int sheet, int row, int column, bool merged)
    {
        CellMerge merge = merged ? workbook.bwib[sheet].awkv(row, column).bvwn : null;
        int lastRow = merge == null ? row : merge.bwds, lastColumn = merge == null ? column : merge.bwdu;
        return Rectangle.FromLTRB(bxtp[sheet][column], bxtq[sheet][row],
            bxtp[sheet][lastColumn] + bxtr[sheet][lastColumn], bxtq[sheet][lastRow] + bxts[sheet][lastRow]);
    }
}

/// <summary>
/// The cell area: it shows the sheet from its first row and column (bxub, bxue) as far as it is high and
/// wide (last rows and columns bxud, bxug; the last ones shown whole bxuc, bxuf), painted by GridPainter.
/// Setting a last row or column scrolls so that it is the last one shown whole. The keys scroll through
/// ScrollKeyHandler.
/// </summary>
internal class GridPanel : Control
{
    private readonly GridPainter painter;
    private int firstRow, lastRow = -1, lastFullRow = -1;
    private int firstColumn, lastColumn = -1, lastFullColumn = -1;

    internal readonly SheetView bxtv;
    internal readonly SheetGridPanel bxtw;

    internal GridPanel(SheetView view, SheetGridPanel owner)
    {
        bxtv = view;
        bxtw = owner;
        painter = new GridPainter(this);
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        view.bvty += OnSheetChanged;
    }

    internal ColumnLayout bxtx => bxtv.bvtu;

    internal int bxtz => bxtv.bvtx;

    /// <summary>Where the first row and column shown lie in the sheet.</summary>
    internal Point bxua => bxtx.bxto == null ? Point.Empty : new Point(bxtx.bxtp[bxtz][firstColumn], bxtx.bxtq[bxtz][firstRow]);

    internal int bxub
    {
        get { return firstRow; }
        set { firstRow = value; baqz(); }
    }

    internal int bxuc => lastFullRow;

    internal int bxud
    {
        get { return lastRow; }
        set { bxub = FirstBefore(bxtx.bxts[bxtz], value, ClientSize.Height); }
    }

    internal int bxue
    {
        get { return firstColumn; }
        set { firstColumn = value; baqz(); }
    }

    internal int bxuf => lastFullColumn;

    internal int bxug
    {
        get { return lastColumn; }
        set { bxue = FirstBefore(bxtx.bxtr[bxtz], value, ClientSize.Width); }
    }

    /// <summary>Works out the rows and columns shown and repaints.</summary>
    internal void baqz()
    {
        Measure();
        Invalidate();
    }

    private void Measure()
    {
        if (bxtx.bxto == null)
        {
            firstRow = firstColumn = 0;
            lastRow = lastFullRow = lastColumn = lastFullColumn = -1;
            return;
        }
        firstRow = Math.Max(0, Math.Min(firstRow, bxtx.baot(bxtz) - 1));
        firstColumn = Math.Max(0, Math.Min(firstColumn, bxtx.baou(bxtz) - 1));
        LastShown(bxtx.bxts[bxtz], firstRow, ClientSize.Height, out lastRow, out lastFullRow);
        LastShown(bxtx.bxtr[bxtz], firstColumn, ClientSize.Width, out lastColumn, out lastFullColumn);
    }

    /// <summary>The last of the sizes from first on that the extent reaches, and the last it holds whole (at least first).</summary>
    private static void LastShown(int[] sizes, int first, int extent, out int last, out int lastFull)
    {
        int end = 0;
        last = lastFull = first;
        for (int i = first; i < sizes.Length && end < extent; i++)
        {
            end += sizes[i];
            last = i;
            if (end <= extent)
                lastFull = i;
        }
    }

    /// <summary>The first of the sizes such that the extent holds it up to last whole.</summary>
    private static int FirstBefore(int[] sizes, int last, int extent)
    {
        int first = Math.Max(0, Math.Min(last, sizes.Length - 1)), end = sizes[first];
        while (first > 0 && end + sizes[first - 1] <= extent)
            end += sizes[--first];
        return first;
    }

    private void OnSheetChanged(object sender, EventArgs e)
    {
        firstRow = firstColumn = 0;
        baqz();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        baqz();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // a header may have changed a width or height since the last measure
        Measure();
        painter.Prepare();
        painter.PaintCells(e.Graphics, ClientRectangle);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        Focus();
        base.OnMouseDown(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        return ScrollKeyHandler.TryHandleKey(this, keyData) || base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            bxtv.bvty -= OnSheetChanged;
            painter.Dispose();
        }
        base.Dispose(disposing);
    }
}

/// <summary>
/// The row numbers at the left of the cell area. Dragging the lower edge of a row makes it higher or
/// lower (bxtm is raised after).
/// </summary>
internal class ColumnHeaderPanel : Control
{
    private readonly GridPanel grid;
    private int resizeRow = -1;
    private int resizeStartY;

    internal event EventHandler bxtm;

    internal ColumnHeaderPanel(GridPanel grid)
    {
        this.grid = grid;
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        grid.bxtx.bxtu += OnChanged;
        grid.bxtv.bvtz += OnChanged;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            grid.bxtx.bxtu -= OnChanged;
            grid.bxtv.bvtz -= OnChanged;
        }
        base.Dispose(disposing);
    }

    private void OnChanged(object sender, EventArgs e)
    {
        Refresh();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.FillRectangle(Brushes.WhiteSmoke, ClientRectangle);
        int sheet = grid.bxtz;
        for (int row = grid.bxub; row <= grid.bxud; row++)
        {
            Rectangle rectangle = new Rectangle(0, grid.bxtx.bxtq[sheet][row] - grid.bxua.Y, Width - 1, grid.bxtx.bxts[sheet][row]);
            TextRenderer.DrawText(e.Graphics, (row + 1).ToString(CultureInfo.InvariantCulture), Font, rectangle, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            e.Graphics.DrawLine(Pens.LightGray, rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
            e.Graphics.DrawLine(Pens.LightGray, rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }
    }

    /// <summary>The row whose lower edge is within two pixels of y, or -1.</summary>
    private int RowEdgeAt(int y)
    {
        for (int row = grid.bxud; row >= grid.bxub && row >= 0; row--)
        {
            int edge = grid.bxtx.bxtq[grid.bxtz][row] + grid.bxtx.bxts[grid.bxtz][row] - grid.bxua.Y;
            if (y >= edge - 2 && y <= edge + 2)
                return row;
        }
        return -1;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        resizeRow = RowEdgeAt(e.Y);
        resizeStartY = e.Y;
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        Cursor = resizeRow >= 0 || RowEdgeAt(e.Y) >= 0 ? Cursors.HSplit : Cursors.Default;
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (resizeRow >= 0)
        {
            int[] tops = grid.bxtx.bxtq[grid.bxtz];
            int[] heights = grid.bxtx.bxts[grid.bxtz];
            int delta = Math.Max(-heights[resizeRow], e.Y - resizeStartY);
            heights[resizeRow] += delta;
            for (int i = resizeRow + 1; i < tops.Length; i++)
                tops[i] += delta;
            resizeRow = -1;
            grid.baqz();
            Refresh();
            bxtm?.Invoke(this, EventArgs.Empty);
        }
        base.OnMouseUp(e);
    }
}
