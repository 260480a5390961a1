// SheetGridPanel, moved out of SelnoVo.cs (the rest of that file, the BIFF record reader, is left out).
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bytescout.Spreadsheet;

internal class SheetGridPanel : System.Windows.Forms.Panel
{
    /// <summary>
    ///  Initializes a new instance of the SheetGridPanel class.
    /// </summary>
    /// <param name="sheet">The model for this view.</param>
    public SheetGridPanel(SheetView sheet)
    {
        sheetView = sheet;

        // Set double buffering to decrease visual flicker when drawing cells.
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);            
        this.SetStyle(ControlStyles.Opaque, false);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.Selectable, true);
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        this.SuspendLayout();

        verticalScrollBar = new ExtendedVScrollBar();
        horizontalScrollBar = new ExtendedHScrollBar();
        gridPanel = new GridPanel(sheet, this);
        this.Controls.Add(gridPanel);
        headerPanel = new ColumnHeaderPanel(gridPanel);
        this.Controls.Add(headerPanel);
        headerBar = new ColumnHeaderBar(gridPanel);
        this.Controls.Add(headerBar);
        tabStrip = new SheetTabStrip(gridPanel);
        this.Controls.Add(tabStrip);
        verticalScrollBar.Scroll += new ScrollEventHandler(this.OnVerticalScroll);
        this.Controls.Add(verticalScrollBar);
        horizontalScrollBar.Scroll += new ScrollEventHandler(this.OnHorizontalScroll);
        this.Controls.Add(horizontalScrollBar);

        this.ResumeLayout();

        RefreshLayout(); 

        sheet.bvty += OnSheetChanged;
        headerBar.ColumnWidthChanged += OnColumnWidthChanged;
        headerPanel.bxtm += OnHeaderPanelChanged;
    }

    /// <summary>
    ///  Releases the resources used by the Control class.
    /// </summary>
    /// <param name="disposing"><b>Boolean</b> value.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
			Sheet.bvty -= OnSheetChanged;
            headerBar.ColumnWidthChanged -= OnColumnWidthChanged;
            headerPanel.bxtm -= OnHeaderPanelChanged;
            
            verticalScrollBar.Dispose();
            horizontalScrollBar.Dispose();
			gridPanel.Dispose();
			headerBar.Dispose();
            headerPanel.Dispose();
            tabStrip.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Gets the <see cref="ScrollBar"/> used in the SheetGridPanel for vertical scrolling.
    /// </summary>
    /// <value>A <see cref="ScrollBar"/> with <see cref="ScrollOrientation.VerticalScroll"/> orientation.</value>
    public new ExtendedVScrollBar VerticalScroll => verticalScrollBar;
    /// <summary>
    /// Gets the <see cref="ScrollBar"/> used in the SheetGridPanel for horizontal scrolling.
    /// </summary>
    /// <value>A <see cref="ScrollBar"/> with <see cref="ScrollOrientation.HorizontalScroll"/> orientation.</value>
    public new ExtendedHScrollBar HorizontalScroll => horizontalScrollBar;
    // the names under which the grid's key handler (ScrollKeyHandler) reaches the two scroll bars
    internal ExtendedVScrollBar bxui => verticalScrollBar;
    internal ExtendedHScrollBar bxuj => horizontalScrollBar;
    /// <summary>
    /// Gets the inner <see cref="Control"/> of the SheetGridPanel that is used for the actual drawing process.
    /// </summary>
    /// <value>A <see cref="Control"/>.</value>
    public GridPanel GridView => gridPanel;

    /// <summary>
    /// Gets the <see cref="SheetView"/> assigned to this SheetGridPanel.
    /// </summary>
    /// <value>The <see cref="SheetView"/> instance of this SheetGridPanel.</value>
    public SheetView Sheet => sheetView;

    /// <summary>
    /// Gets the <see cref="ColumnLayout"/> of the assigned sheet that determines the behavior and appearance of the SheetGridPanel.
    /// </summary>
    /// <value>The <see cref="ColumnLayout"/> instance of the assigned sheet.</value>
    public ColumnLayout Model => sheetView.bvtu;

    /// <summary>
    /// Called when the control is resized.
    /// </summary>
    /// <param name="e"><b>EventArgs</b> instance.</param>
    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        UpdateScrollRanges();
    }

    /// <summary>
    /// Called when the mouse wheel moves while the control has focus.
    /// </summary>
    /// <param name="e"><b>MouseEventArgs</b> instance.</param>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);

        // Convert the delta value to lines to scroll
        int numberOfLines = Math.Max(SystemInformation.MouseWheelScrollLines, 1);
        int linesToScroll = -e.Delta * numberOfLines / 120;

        if (linesToScroll == 0)
        {
            return;
        }

        int value = verticalScrollBar.Value + (verticalScrollBar.SmallChange * linesToScroll);
        verticalScrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, verticalScrollBar.Value, Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, value)), ScrollOrientation.VerticalScroll));
    }

    /// <summary>
    /// Updates the internal sheetview range to represent the currently available cells.
    /// </summary>
    public void UpdateScrollRanges()
    {
        int cnt0 = Sheet.bvtx;
        int rows = Model.baot(cnt0);
        int cols = Model.baou(cnt0);
        horizontalScrollBar.Minimum = 0;
        horizontalScrollBar.Maximum = cols - 1;
        horizontalScrollBar.SmallChange = 1;
        horizontalScrollBar.LargeChange = 1;
        horizontalScrollBar.Visible = true;
        horizontalScrollBar.Enabled = true;
        verticalScrollBar.Minimum = 0;
        verticalScrollBar.Maximum = rows - 1;
        verticalScrollBar.SmallChange = 1;
        verticalScrollBar.LargeChange = 1;
        verticalScrollBar.Visible = true;
        verticalScrollBar.Enabled = true;
        LayoutControls();
    }

    /// <summary>
    /// Paints the background of the SheetGridPanel.
    /// </summary>
    /// <param name="e"><b>PaintEventArgs</b> instance.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        {
            int x = 0, y = 0;
            int width = headerPanel.Width;
            int height = headerBar.Height;
            Rectangle topLeft = new Rectangle(x, y, width, height);
            topLeft.Offset(-1, -1);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, topLeft);
            e.Graphics.DrawRectangle(Pens.LightGray, topLeft);

            int horizontalScrollBarHeight = horizontalScrollBar.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;
            int verticalScrollBarWidth = verticalScrollBar.Visible ? SystemInformation.VerticalScrollBarWidth : 0;
            Rectangle scrollBoxRegion = new Rectangle(
                ClientRectangle.Width - verticalScrollBarWidth,
                ClientRectangle.Height - horizontalScrollBarHeight,
	            verticalScrollBarWidth,
	            horizontalScrollBarHeight);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, scrollBoxRegion);
            e.Graphics.DrawRectangle(Pens.LightGray, scrollBoxRegion);
        }
    }

    /// <summary>
    /// Avoid default paint of control.
    /// </summary>
    /// <param name="pevent"><b>PaintEventArgs</b> instance.</param>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }
    private readonly ExtendedVScrollBar verticalScrollBar;
    private readonly ExtendedHScrollBar horizontalScrollBar;
    private readonly GridPanel gridPanel;
    private readonly ColumnHeaderPanel headerPanel;
    private readonly ColumnHeaderBar headerBar;
    private readonly SheetTabStrip tabStrip;
    private readonly SheetView sheetView;
    private void LayoutControls()
    {
        bool flag = horizontalScrollBar.Visible;
        int width;
        int height = width = 0;
        if (flag)
            height = SystemInformation.HorizontalScrollBarHeight;
        bool visible = verticalScrollBar.Visible;
        if (visible)
            width = SystemInformation.VerticalScrollBarWidth;
        int columnsWidth = MeasureHeaderWidth();
        headerBar.Bounds = new Rectangle(columnsWidth, 0, Width-columnsWidth-width, 22);
        headerBar.Refresh();
        headerPanel.Bounds = new Rectangle(0, 22, columnsWidth, Height-22-height);
        headerPanel.Refresh();
        gridPanel.Bounds = new Rectangle(columnsWidth, 22, Width-columnsWidth-width, Height-22-height);
        tabStrip.Bounds = new Rectangle(0, Height-height, Width/2, height);
        horizontalScrollBar.Bounds = new Rectangle(Width/2, Height-height, Width/2-width+1, height);
        verticalScrollBar.Bounds = new Rectangle(Width-width, 0, width, Height-height);
    }

    private int MeasureHeaderWidth()
    {
        int width = 20;
        using (Graphics graphics = CreateGraphics())
        {
            string s = "".PadLeft(Model.baot(Sheet.bvtx).ToString(System.Globalization.CultureInfo.InvariantCulture).Length, '0');
            width = Math.Max(20, TextRenderer.MeasureText(graphics, s, sheetView.Font).Width);
            width += 2;
        }
        return width;
    }

    private void OnSheetChanged(object sender, EventArgs e)
    {
        tabStrip.SelectedIndex = Sheet.bvtx;
        BeginInvoke(new MethodInvoker(UpdateScrollRanges));
    }

    public void RefreshLayout()
    {
        gridPanel.baqz();
        UpdateScrollRanges();
    }

    private void OnVerticalScroll(object sender, ScrollEventArgs e)
    {
        switch (e.Type)
        {
            case ScrollEventType.First:
                gridPanel.bxub = 0;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.LargeDecrement:
                gridPanel.bxud = Math.Max(0, gridPanel.bxub - 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.LargeIncrement:
                gridPanel.bxub = Math.Min(Model.baot(Sheet.bvtx) - 1, gridPanel.bxuc + 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.Last:
                gridPanel.bxud = Model.baot(Sheet.bvtx) - 1;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.SmallDecrement:
                gridPanel.bxub = Math.Max(0, e.OldValue - 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.SmallIncrement:
                gridPanel.bxub = Math.Min(Model.baot(Sheet.bvtx) - 1, e.OldValue + 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.ThumbPosition:
                gridPanel.bxub = e.NewValue;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.ThumbTrack:
                return;   
            default:
                return;
        }

        headerPanel.Refresh();
    }

    private void OnHorizontalScroll(object sender, ScrollEventArgs e)
    {
        switch (e.Type)
        {
            case ScrollEventType.First:
                gridPanel.bxue = 0;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.LargeDecrement:
                gridPanel.bxug = Math.Max(0, gridPanel.bxue - 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.LargeIncrement:
                gridPanel.bxue = Math.Min(Model.baou(Sheet.bvtx) - 1, gridPanel.bxuf + 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.Last:
                gridPanel.bxug = Model.baou(Sheet.bvtx) - 1;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.SmallDecrement:
                gridPanel.bxue = Math.Max(0, e.OldValue - 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.SmallIncrement:
                gridPanel.bxue = Math.Min(Model.baou(Sheet.bvtx) - 1, e.OldValue + 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.ThumbPosition:
                gridPanel.bxue = e.NewValue;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.ThumbTrack:
				return;
            default:
                return;
        }

        headerBar.Refresh();
    }

    private void OnColumnWidthChanged(object sender, EventArgs e)
    {
        gridPanel.Refresh();
    }

    private void OnHeaderPanelChanged(object sender, EventArgs e)
    {
        gridPanel.Refresh();
    }
}
