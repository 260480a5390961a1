/*
 * Draws a spreadsheet-style grid's chrome: a column header bar, scroll bars with a public scroll
 * entry point, a keyboard-to-scroll mapper, and a strip of sheet tabs. ColumnHeaderBar and
 * SheetTabStrip read shared per-sheet state from the GridPanel and repaint when that state raises
 * its change events. A drag on a header edge writes new widths and offsets back into the grid's
 * per-sheet arrays, then raises ColumnWidthChanged. ScrollKeyHandler turns navigation keys into
 * ScrollEventArgs and feeds them through ApplyScroll, so keyboard scrolling runs the same Scroll
 * handlers as mouse scrolling.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Header row that paints one caption cell per visible column and lets the user drag a cell's right
/// edge to resize that column.
/// </summary>
internal class ColumnHeaderBar : Control
{
    private GridPanel grid;

    /// <summary>
    /// True only between a mouse-down on a column edge and the next mouse-up.
    /// </summary>
    private bool resizing;

    /// <summary>
    /// Column being resized, or -1 when no drag is active.
    /// </summary>
    private int resizeColumn = -1;

    /// <summary>
    /// Client x where the drag began; the final width change is measured from here.
    /// </summary>
    private int resizeStartX = -1;

    /// <summary>
    /// Client x of the reversible guide line currently on screen, or -1 when none is drawn.
    /// </summary>
    private int dragLineX = -1;

    public event EventHandler ColumnWidthChanged;

    public ColumnHeaderBar(GridPanel grid)
    {
        this.grid = grid;
        // Double buffering plus the empty OnPaintBackground keep repaints from flickering, because
        // OnPaint fills the whole client area itself.
        base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        base.SetStyle(ControlStyles.Opaque, false);
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.Selectable, true);
        base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        // Both subscriptions are removed in Dispose so the grid's objects stop holding a reference
        // to this bar.
        grid.bxtx.bxtu += new EventHandler(this.OnColumnLayoutChanged);
        grid.bxtv.bvtz += new EventHandler(this.OnSheetStateChanged);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.grid.bxtx.bxtu -= new EventHandler(this.OnColumnLayoutChanged);
            this.grid.bxtv.bvtz -= new EventHandler(this.OnSheetStateChanged);
        }
        base.Dispose(disposing);
    }

    private void OnColumnLayoutChanged(object sender, EventArgs e)
    {
        base.Refresh();
    }

    private void OnSheetStateChanged(object sender, EventArgs e)
    {
        base.Refresh();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        int sheet = this.grid.bxtz;
        Brush whiteSmoke = Brushes.WhiteSmoke;
        Pen lightGray = Pens.LightGray;
        e.Graphics.FillRectangle(whiteSmoke, ClientRectangle);
        for (int column = this.grid.bxue; column <= this.grid.bxug; column++)
        {
            string caption = this.GetColumnCaption(column);
            // Uses bxtp as the column's left x and bxtr as its width, both indexed by sheet and
            // then column. Offset subtracts the horizontal scroll position: a column at x 300 with
            // bxua.X 250 is drawn at client x 50.
            Rectangle rectangle = new Rectangle(this.grid.bxtx.bxtp[sheet][column], 0, this.grid.bxtx.bxtr[sheet][column], base.Height - 1);
            rectangle.Offset(-this.grid.bxua.X, 0);
            TextRenderer.DrawText(e.Graphics, caption, this.Font, rectangle, System.Drawing.Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            // Only the bottom and right borders are drawn, so neighbouring cells share a single
            // divider line.
            e.Graphics.DrawLine(lightGray, rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
            e.Graphics.DrawLine(lightGray, rectangle.Right, rectangle.Bottom, rectangle.Right, rectangle.Top);
        }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    /// <summary>
    /// A column below 26 maps to one character taken at index column of the looked-up string.
    /// Higher columns get two characters: column 27 uses index 27 / 26 - 1 = 0 and then 27 % 26 =
    /// 1.
    /// </summary>
    private string GetColumnCaption(int column)
    {
        string caption;
        char letter;
        if (column < 26)
        {
            letter = StringDecoder.Lookup("", 60148)[column];
            caption = letter.ToString(CultureInfo.InvariantCulture);
            return caption;
        }
        letter = StringDecoder.Lookup("", 60148)[column / 26 - 1];
        string prefix = letter.ToString(CultureInfo.InvariantCulture);
        letter = StringDecoder.Lookup("", 60148)[column % 26];
        caption = string.Concat(prefix, letter.ToString());
        return caption;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        int sheet = this.grid.bxtz;
        int[] offsets = this.grid.bxtx.bxtp[sheet];
        int[] widths = this.grid.bxtx.bxtr[sheet];
        // Edges are tested from the rightmost visible column leftward, so where two grab bands
        // overlap (a zero-width column), the right-hand column is chosen.
        for (int j = this.grid.bxug; j >= this.grid.bxue; j--)
        {
            int edge = (offsets[j] + widths[j]) - this.grid.bxua.X;
            // A click within 2 pixels on either side of an edge counts as grabbing it, a 5-pixel
            // band.
            if (e.X >= edge - 2 && e.X <= edge + 2)
            {
                this.resizing = true;
                // No guide line is drawn yet, so the first move must not try to erase one.
                this.dragLineX = -1;
                this.resizeStartX = e.X;
                this.resizeColumn = j;
                base.OnMouseDown(e);
                return;
            }
        }
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (!this.resizing)
        {
            int sheet = this.grid.bxtz;
            int[] offsets = this.grid.bxtx.bxtp[sheet];
            int[] widths = this.grid.bxtx.bxtr[sheet];
            // The same edge test as OnMouseDown, used only to switch the cursor so the user sees
            // where a drag can start.
            for (int j = this.grid.bxug; j >= this.grid.bxue; j--)
            {
                int edge = (offsets[j] + widths[j]) - this.grid.bxua.X;
                if (e.X >= edge - 2 && e.X <= edge + 2)
                {
                    this.Cursor = Cursors.VSplit;
                    base.OnMouseMove(e);
                    return;
                }
            }
            this.Cursor = Cursors.Default;
        }
        else
        {
            this.Cursor = Cursors.VSplit;
            // DrawReversibleLine inverts the screen pixels, so drawing again at the old x erases
            // the previous guide before the new one is drawn.
            if (this.dragLineX != -1)
            {
                Point oldTop = this.PointToScreen(new Point(this.dragLineX, 0));
                Point oldBottom = this.PointToScreen(new Point(this.dragLineX, 0));
                Rectangle rectangle = this.grid.RectangleToScreen(this.grid.ClientRectangle);
                // The guide starts at the header's top and runs down to the bottom of the grid, in
                // screen coordinates.
                oldBottom.Y = rectangle.Bottom;
                ControlPaint.DrawReversibleLine(oldTop, oldBottom, System.Drawing.Color.Black);
            }
            this.dragLineX = e.X;
            Point top = this.PointToScreen(new Point(e.X, 0));
            Point bottom = this.PointToScreen(new Point(e.X, 0));
            bottom.Y = this.grid.RectangleToScreen(this.grid.ClientRectangle).Bottom;
            ControlPaint.DrawReversibleLine(top, bottom, System.Drawing.Color.Black);
        }
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // Erases the last guide line before the refresh, otherwise an inverted line would stay on
        // screen.
        if (this.dragLineX != -1)
        {
            Point point = this.PointToScreen(new Point(this.dragLineX, 0));
            Point pointToScreen = this.PointToScreen(new Point(this.dragLineX, 0));
            pointToScreen.Y = this.grid.RectangleToScreen(this.grid.ClientRectangle).Bottom;
            ControlPaint.DrawReversibleLine(point, pointToScreen, System.Drawing.Color.Black);
        }
        if (this.resizing)
        {
            int sheet = this.grid.bxtz;
            int[] offsets = this.grid.bxtx.bxtp[sheet];
            int[] widths = this.grid.bxtx.bxtr[sheet];
            int oldWidth = widths[this.resizeColumn];
            // The drag distance is clamped so the width cannot go below zero: with oldWidth 60 and
            // a drag of -100, delta becomes -60 and the new width is 0.
            int delta = Math.Max(-oldWidth, e.X - this.resizeStartX);
            int newWidth = oldWidth + delta;
            widths[this.resizeColumn] = newWidth;
            // Every later column's offset moves by the same delta so the columns stay contiguous.
            // Widening column 2 by 15 adds 15 to the offsets of column 3 and of each column after
            // it.
            for (int i = this.resizeColumn + 1; i < offsets.Length; i++)
            {
                offsets[i] = offsets[i] + delta;
            }
            base.Refresh();
            this.OnColumnWidthChanged(EventArgs.Empty);
        }
        // Resets the drag state on every mouse-up, including when no drag was in progress.
        this.resizing = false;
        this.dragLineX = -1;
        this.resizeStartX = -1;
        this.resizeColumn = -1;
        base.OnMouseUp(e);
    }

    public void OnColumnWidthChanged(EventArgs e)
    {
        EventHandler eventHandler = this.ColumnWidthChanged;
        if (eventHandler != null)
        {
            eventHandler(this, e);
        }
    }
}

/// <summary>
/// Vertical scroll bar whose ApplyScroll lets code run a scroll exactly as if the user had caused
/// it.
/// </summary>
internal class ExtendedVScrollBar : VScrollBar
{
    public void ApplyScroll(ScrollEventArgs e)
    {
        // OnScroll raises Scroll first, and handlers can change e.NewValue; the value assigned
        // afterwards is whatever the handlers left. Value throws ArgumentOutOfRangeException when
        // the result is outside Minimum..Maximum.
        base.OnScroll(e);
        base.Value = e.NewValue;
    }
}

/// <summary>
/// Horizontal counterpart of ExtendedVScrollBar with the same ApplyScroll order.
/// </summary>
internal class ExtendedHScrollBar : HScrollBar
{
    public void ApplyScroll(ScrollEventArgs e)
    {
        base.OnScroll(e);
        base.Value = e.NewValue;
    }
}

internal static class ScrollKeyHandler
{
    /// <summary>
    /// Returns true for each key it maps and false for any other key, so the caller can pass
    /// unmapped keys on. Matching is on the whole key value, so a modifier combination not listed,
    /// such as Shift+Down, falls to default.
    /// </summary>
    public static bool TryHandleKey(GridPanel grid, Keys key)
    {
        bool handled;
        switch (key)
        {
            case Keys.PageUp:
            {
                handled = ScrollKeyHandler.PageUp(grid);
                break;
            }
            case Keys.PageDown:
            {
                handled = ScrollKeyHandler.PageDown(grid);
                break;
            }
            case Keys.End:
            {
                handled = ScrollKeyHandler.ScrollToRightEdge(grid);
                break;
            }
            case Keys.Home:
            {
                handled = ScrollKeyHandler.ScrollToLeftEdge(grid);
                break;
            }
            case Keys.Left:
            {
                handled = ScrollKeyHandler.ScrollLeft(grid);
                break;
            }
            case Keys.Up:
            {
                handled = ScrollKeyHandler.LineUp(grid);
                break;
            }
            case Keys.Right:
            {
                handled = ScrollKeyHandler.ScrollRight(grid);
                break;
            }
            case Keys.Down:
            {
                handled = ScrollKeyHandler.LineDown(grid);
                break;
            }
            case Keys.Control | Keys.End:
            {
                handled = ScrollKeyHandler.ScrollToBottom(grid);
                break;
            }
            case Keys.Control | Keys.Home:
            {
                handled = ScrollKeyHandler.ScrollToTop(grid);
                break;
            }
            default:
            {
                handled = false;
                break;
            }
        }
        return handled;
    }

    private static bool PageUp(GridPanel grid)
    {
        ExtendedVScrollBar scrollBar = grid.bxtw.bxui;
        // The requested value is one below the current value; the event type tells Scroll handlers
        // it is a large step.
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.LargeDecrement, scrollBar.Value, scrollBar.Value - 1, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool PageDown(GridPanel grid)
    {
        ExtendedVScrollBar scrollBar = grid.bxtw.bxui;
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.LargeIncrement, scrollBar.Value, scrollBar.Value + 1, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool LineUp(GridPanel grid)
    {
        ExtendedVScrollBar scrollBar = grid.bxtw.bxui;
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.SmallDecrement, scrollBar.Value, scrollBar.Value - 1, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool LineDown(GridPanel grid)
    {
        ExtendedVScrollBar scrollBar = grid.bxtw.bxui;
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.SmallIncrement, scrollBar.Value, scrollBar.Value + 1, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool ScrollToTop(GridPanel grid)
    {
        // First and Last carry 0 as both the old and new value, and ApplyScroll assigns the
        // NewValue that remains after the Scroll handlers run.
        grid.bxtw.bxui.ApplyScroll(new ScrollEventArgs(ScrollEventType.First, 0, 0, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool ScrollToBottom(GridPanel grid)
    {
        grid.bxtw.bxui.ApplyScroll(new ScrollEventArgs(ScrollEventType.Last, 0, 0, ScrollOrientation.VerticalScroll));
        return true;
    }

    private static bool ScrollLeft(GridPanel grid)
    {
        ExtendedHScrollBar scrollBar = grid.bxtw.bxuj;
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.SmallDecrement, scrollBar.Value, scrollBar.Value - 1, ScrollOrientation.HorizontalScroll));
        return true;
    }

    private static bool ScrollRight(GridPanel grid)
    {
        ExtendedHScrollBar scrollBar = grid.bxtw.bxuj;
        scrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.SmallIncrement, scrollBar.Value, scrollBar.Value + 1, ScrollOrientation.HorizontalScroll));
        return true;
    }

    private static bool ScrollToLeftEdge(GridPanel grid)
    {
        grid.bxtw.bxuj.ApplyScroll(new ScrollEventArgs(ScrollEventType.First, 0, 0, ScrollOrientation.HorizontalScroll));
        return true;
    }

    private static bool ScrollToRightEdge(GridPanel grid)
    {
        grid.bxtw.bxuj.ApplyScroll(new ScrollEventArgs(ScrollEventType.Last, 0, 0, ScrollOrientation.HorizontalScroll));
        return true;
    }
}

/// <summary>
/// Strip of sheet tabs that lays out each tab from its measured name and selects a sheet on click.
/// </summary>
internal class SheetTabStrip : Control
{
    private GridPanel grid;

    /// <summary>
    /// Each entry is an object[] of the tab name and its Rectangle; the rectangle stays
    /// Rectangle.Empty until the first paint measures it.
    /// </summary>
    private ArrayList tabs = new ArrayList();

    /// <summary>
    /// Reads and writes grid.bxtv.bvtx, and repaints only when the value actually changes.
    /// </summary>
    public int SelectedIndex
    {
        get
        {
            return this.grid.bxtv.bvtx;
        }
        set
        {
            if (this.grid.bxtv.bvtx != value)
            {
                this.grid.bxtv.bvtx = value;
                base.Refresh();
            }
        }
    }

    public SheetTabStrip(GridPanel grid)
    {
        this.grid = grid;
        base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        base.SetStyle(ControlStyles.Opaque, false);
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.Selectable, true);
        base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        grid.bxtx.bxtu += new EventHandler(this.OnColumnLayoutChanged);
        this.RebuildTabs();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.grid.bxtx.bxtu -= new EventHandler(this.OnColumnLayoutChanged);
        }
        base.Dispose(disposing);
    }

    private void OnColumnLayoutChanged(object sender, EventArgs e)
    {
        // Rebuilding replaces every cached rectangle with Rectangle.Empty, so the next paint
        // measures and lays out the tabs again.
        this.RebuildTabs();
        base.Refresh();
    }

    private void RebuildTabs()
    {
        ColumnLayout layout = this.grid.bxtx;
        int sheetCount = layout.bxtt;
        this.tabs.Clear();
        // When bxto is null the list stays empty, so nothing is drawn and clicks hit nothing.
        if (layout.bxto != null)
        {
            for (int j = 0; j < sheetCount; j++)
            {
                object[] tab = new object[] { layout.bxto.bwib[j].Name, Rectangle.Empty };
                this.tabs.Add(tab);
            }
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Brush solidBrush = new SolidBrush(ControlPaint.LightLight(System.Drawing.SystemColors.Control));
        Pen pen = new Pen(SystemColors.GrayText, 1.0f);
        // The highlighted tab follows grid.bxtz, not SelectedIndex.
        int selected = this.grid.bxtz;
        e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
        for (int j = 0; j < this.tabs.Count; j++)
        {
            object[] tab = (object[])this.tabs[j];
            string text = (string)tab[0];
            Rectangle rectangle = (Rectangle)tab[1];
            if (rectangle.IsEmpty)
            {
                // Text width is capped at 100 and padded by 4. Each tab starts at the previous
                // tab's Right, which this same pass has already set. Names measuring 40 and 150
                // give tab 0 X 1, width 44 and Right 45, then tab 1 X 45 and width 104.
                int width = Math.Min(TextRenderer.MeasureText(e.Graphics, text, this.Font).Width, 100);
                rectangle.X = (j == 0 ? 1 : ((Rectangle)((object[])this.tabs[j - 1])[1]).Right);
                rectangle.Y = 1;
                rectangle.Width = width + 4;
                rectangle.Height = base.Height - 3;
                tab[1] = rectangle;
            }
            if (j == selected)
            {
                e.Graphics.FillRectangle(solidBrush, rectangle);
                e.Graphics.DrawRectangle(pen, rectangle);
            }
            else
            {
                // Unselected tabs get only a right-hand separator line; only the selected tab is
                // filled and outlined.
                e.Graphics.DrawLine(pen, rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
            }
            // Rectangle is a struct, so shrinking this local copy for the text margin leaves the
            // cached layout unchanged.
            rectangle.Inflate(-2, 0);
            TextRenderer.DrawText(e.Graphics, text, this.Font, rectangle, SystemColors.ControlText, TextFormatFlags.EndEllipsis);
        }
        // The brush and pen are created on each paint, so they are released here.
        solidBrush.Dispose();
        pen.Dispose();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Hit-testing uses the cached rectangles; before the first paint they are all empty, and
        // an empty rectangle contains no point, so a click selects nothing.
        for (int i = 0; i < this.tabs.Count; i++)
        {
            Rectangle item = (Rectangle)((object[])this.tabs[i])[1];
            if (item.Contains(e.Location))
            {
                this.SelectedIndex = i;
                break;
            }
        }
        base.OnMouseDown(e);
    }
}
