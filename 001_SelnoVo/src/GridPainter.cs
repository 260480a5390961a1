/*
 * Paints one worksheet onto a Graphics surface. It draws cell fills and text, light gray gridlines
 * where no border style is set, styled borders, and a gray fill over any part of the requested
 * rectangle beyond the last row or column. PaintCells reads the visible row and column range, the
 * scroll origin and the per-sheet position and size arrays from the panel. It then makes three
 * passes over that range, so borders land on top of gridlines and gridlines on top of fills.
 * Brushes are cached by color until Dispose, while border pens are created and disposed for each
 * line.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.Collections;
using Bytescout.Spreadsheet.Constants;

internal class GridPainter : IDisposable
{
    public void Dispose()
    {
        // Cached brushes are disposed but stay in the table, so painting must not follow Dispose.
        foreach (DictionaryEntry entry in brushCache)
        {
            ((Brush)entry.Value).Dispose();
        }
    }

    public GridPainter(GridPanel panel)
    {
        this.panel = panel;
    }

    /// <summary>
    /// Maps each Color to the SolidBrush created for it on first use in PaintCells; this painter
    /// owns and disposes every entry.
    /// </summary>
    readonly Hashtable brushCache = new Hashtable();
    readonly GridPanel panel;

    public void Prepare()
    {
    }

    public void PaintCells(Graphics graphics, Rectangle rect)
    {
        // When bxto is null or the clip rectangle is empty, nothing is painted at all, not even
        // the gray area outside the cells.
        if (panel.bxtx.bxto == null || rect.Width <= 0 || rect.Height <= 0)
        {
            return;
        }

        // Every sheet coordinate is shifted by minus this point to get control coordinates.
        Point origin = panel.bxua;
        // These are inclusive bounds for all three loops below.
        int firstRow = panel.bxub, lastRow = panel.bxud, firstCol = panel.bxue, lastCol = panel.bxug;
        int sheet = panel.bxtz;
        Worksheet arr = panel.bxtx.bxto.bwib[sheet];
        int[][] xPositions = panel.bxtx.bxtp;
        int[][] yPositions = panel.bxtx.bxtq;
        int[][] widths = panel.bxtx.bxtr;
        int[][] heights = panel.bxtx.bxts;

        // The arrays are indexed [sheet][row or column], and the last entry gives the sheet's far
        // edge, so each must hold at least one entry. Example: a last column at x 900 with width
        // 64 and origin.X 100 gives xRight 864.
        int nRows = yPositions[sheet].Length;
        int nCols = xPositions[sheet].Length;
        int xRight = xPositions[sheet][nCols - 1] + widths[sheet][nCols - 1] - origin.X;
        int yBottom = yPositions[sheet][nRows - 1] + heights[sheet][nRows - 1] - origin.Y;

        // Draw cell background and text
        for (int row = firstRow; row <= lastRow; row++)
        {
            for (int col = firstCol; col <= lastCol; col++)
            {
                Cell cell = arr.awkv(row, col);

                CellMerge goop = cell.bvwn;

                // A cell outside a merge is always painted. A merged cell is painted only when it
                // is the cell at bwdr, bwdt, so the merged area is filled and its text drawn once.
                if (goop == null || arr.awkv(goop.bwdr, goop.bwdt) == cell)
                {
                    // Determine cell extent
                    Rectangle cellRect = panel.bxtx.baov(sheet, row, col, true);
                    // baov gives the extent in sheet coordinates; the offset moves it into control
                    // coordinates.
                    cellRect.Offset(-origin.X, -origin.Y);

                    // Draw cell background
                    Color backColor = Color.White;

                    // SOLID uses bvwk, any other fill except NONE uses bvwi, and NONE keeps white.
                    if (cell.bvwh == FillKind.SOLID)
                    {
                        backColor = cell.bvwk;
                    }
                    else if (cell.bvwh != FillKind.NONE)
                    {
                        backColor = cell.bvwi;
                    }

                    // A missing key gives null from the Hashtable, so exactly one brush is created
                    // and cached per distinct color.
                    Brush brush = (Brush)brushCache[backColor];
                    if (brush == null)
                    {
                        brush = new SolidBrush(backColor);
                        brushCache.Add(backColor, brush);
                    }

                    graphics.FillRectangle(brush, cellRect);

                    // Draw cell text
                    Color forecolor = cell.bvvh;
                    Font font = cell.bvvg;
                    TextFormatFlags textFlags = GetTextFormat(cell.bvvo, cell.bvvp);

                    string str_txt = (cell.bvum);
                    if (!string.IsNullOrEmpty(str_txt))
                    {
                        // Color.Empty as the back color leaves the fill just painted visible
                        // behind the text.
                        TextRenderer.DrawText(graphics, (str_txt), font, cellRect, forecolor, Color.Empty, textFlags);
                    }
                }
            }
        }

        // A gridline is drawn only when neither side of an edge carries a border style. Inside a
        // merge it is drawn only on the merge's last row (bwds) or last column (bwdu), so no lines
        // cross the merged area. Gridlines span a single row or column taken from the position
        // arrays, not from baov.
        for (int row = firstRow; row <= lastRow; row++)
        {
            for (int col = firstCol; col <= lastCol; col++)
            {
                Cell cell = arr.awkv(row, col);
                CellMerge merge = cell.bvwn;

                // Draw gridline below
                if ((merge != null && row == merge.bwds && cell.bvvy == LineStyle.None && arr.awkv(row + 1, col).bvvx == LineStyle.None) || merge == null && cell.bvvy == LineStyle.None && arr.awkv(row + 1, col).bvvx == LineStyle.None)
                {
                    graphics.DrawLine(Pens.LightGray, xPositions[sheet][col] - origin.X, yPositions[sheet][row] + heights[sheet][row] - origin.Y, xPositions[sheet][col] + widths[sheet][col] - origin.X, yPositions[sheet][row] + heights[sheet][row] - origin.Y);
                }

                // Draw gridline to right
                if ((merge != null && col == merge.bwdu && cell.bvvw == LineStyle.None && arr.awkv(row, col + 1).bvvv == LineStyle.None) || merge == null && cell.bvvw == LineStyle.None && arr.awkv(row, col + 1).bvvv == LineStyle.None)
                {
                    graphics.DrawLine(Pens.LightGray, xPositions[sheet][col] + widths[sheet][col] - origin.X, yPositions[sheet][row] - origin.Y, xPositions[sheet][col] + widths[sheet][col] - origin.X, yPositions[sheet][row] + heights[sheet][row] - origin.Y);
                }
            }
        }

        // Draw cell borders
        for (int row = firstRow; row <= lastRow; row++)
        {
            for (int col = firstCol; col <= lastCol; col++)
            {
                PaintBorders(graphics, sheet, row, col);
            }
        }

        // Erase area around excess cells
        if (yBottom < rect.Bottom)
        {
            graphics.FillRectangle(Brushes.Gray, new Rectangle(rect.Left, yBottom + 1, rect.Width, rect.Bottom - yBottom));
        }

        if (xRight < rect.Right)
        {
            graphics.FillRectangle(Brushes.Gray, new Rectangle(xRight + 1, rect.Top, rect.Right - xRight, rect.Height));
        }
    }

    /// <summary>
    /// For a merge, only the cell at bwdr, bwdt draws. It takes its left and top styles from
    /// itself, and its right and bottom styles from the cell at bwds, bwdu, so the outline follows
    /// the whole merged rectangle.
    /// </summary>
    void PaintBorders(Graphics graphics, int worksheet, int row, int col)
    {
        Worksheet arr = panel.bxtx.bxto.bwib[worksheet];
        Cell cell = arr.awkv(row, col);
        CellMerge merge = cell.bvwn;

        LineStyle vert_ls;
        Color vert_lc;
        LineStyle hori_ls;
        Color hori_lc;

        if (merge != null)
        {
            if (arr.awkv(merge.bwdr, merge.bwdt) != cell)
            {
                return;
            }

            // Right of merged cell
            Cell cell2 = arr.awkv(merge.bwds, merge.bwdu);
            vert_ls = cell2.bvvw;
            vert_lc = cell2.bvwb;

            // Bottom of merged cell
            hori_ls = cell2.bvvy;
            hori_lc = cell2.bvwd;
        }
        else
        {
            // Right
            vert_ls = cell.bvvw;
            vert_lc = cell.bvwb;

            // Bottom
            hori_ls = cell.bvvy;
            hori_lc = cell.bvwd;
        }

        // Determine cell extent
        Rectangle cellRect = panel.bxtx.baov(worksheet, row, col, true);
        cellRect.Offset(-panel.bxua.X, -panel.bxua.Y);

        // Draw left border 
        if (col != 0)
        {
            DrawBorderLine(graphics, cell.bvvv, cell.bvwa, new Point(cellRect.Left, cellRect.Bottom), new Point(cellRect.Left, cellRect.Top));
        }

        // Draw top border 
        if (row != 0)
        {
            DrawBorderLine(graphics, cell.bvvx, cell.bvwc, new Point(cellRect.Left, cellRect.Top), new Point(cellRect.Right, cellRect.Top));
        }

        // Right and bottom are always attempted; DrawBorderLine returns without drawing for None.
        DrawBorderLine(graphics, vert_ls, vert_lc, new Point(cellRect.Right, cellRect.Top), new Point(cellRect.Right, cellRect.Bottom));
        DrawBorderLine(graphics, hori_ls, hori_lc, new Point(cellRect.Right, cellRect.Bottom), new Point(cellRect.Left, cellRect.Bottom));
    }

    /// <summary>
    /// Maps a line style to a pen width and dash pattern and draws a single line. Any style not
    /// listed, None included, hits the default case and draws nothing. Hair is drawn like Dotted,
    /// and SlantedMediumDashDotted like MediumDashDotted.
    /// </summary>
    void DrawBorderLine(Graphics graphics, LineStyle pl, Color color, Point from, Point to)
    {
        int w = 0;
        bool dbl = false;
        DashStyle ds = DashStyle.Solid;
        switch (pl)
        {
            default:
                return;
            case LineStyle.Thin:
                w = 1;
                break;
            case LineStyle.Medium:
                w = 2;
                break;
            case LineStyle.Dashed:
                w = 1;
                ds = DashStyle.Dash;
                break;
            case LineStyle.Dotted:
                w = 1;
                ds = DashStyle.Dot;
                break;
            case LineStyle.Thick:
                w = 3;
                break;
            case LineStyle.Double:
                w = 3;
                dbl = true;
                break;
            case LineStyle.Hair:
                w = 1;
                ds = DashStyle.Dot;
                break;
            case LineStyle.MediumDashed:
                w = 2;
                ds = DashStyle.Dash;
                break;
            case LineStyle.ThinDashDotted:
                w = 1;
                ds = DashStyle.DashDot;
                break;
            case LineStyle.MediumDashDotted:
                w = 2;
                ds = DashStyle.DashDot;
                break;
            case LineStyle.ThinDashDotDoted:
                w = 1;
                ds = DashStyle.DashDotDot;
                break;
            case LineStyle.MediumDashDotDotted:
                w = 2;
                ds = DashStyle.DashDotDot;
                break;
            case LineStyle.SlantedMediumDashDotted:
                w = 2;
                ds = DashStyle.DashDot;
                break;
        }

        Pen pen = new Pen(color, w);
        pen.DashStyle = ds;
        // Miter joins keep corners square where two thick borders meet.
        pen.LineJoin = LineJoin.Miter;

        if (dbl)
        {
            // The compound array splits the 3-pixel width into bands 0 to 1/3 and 2/3 to 1, giving
            // two 1-pixel strokes with a 1-pixel gap.
            pen.CompoundArray = new float[] {0.0F, 0.3333F, 0.6666F, 1.0F};
        }
        else
        {
            pen.Alignment = PenAlignment.Center;
        }

        graphics.DrawLine(pen, from, to);
        pen.Dispose();
    }

    /// <summary>
    /// Builds TextFormatFlags from the cell's alignments. Default is the zero flag, meaning left
    /// and top, so OR-ing it adds nothing. Example: ALIGN_RIGHT with VALIGN_BOTTOM gives Right |
    /// Bottom. Fill, justify, distribute and center-across-selection are all approximated by
    /// centering.
    /// </summary>
    TextFormatFlags GetTextFormat(HAlign a, VAlign b)
    {
        TextFormatFlags c;

        switch (a)
        {
            default:
            case HAlign.GENERAL:
            case HAlign.ALIGN_LEFT:
                c = TextFormatFlags.Default;
                break;
            case HAlign.ALIGN_RIGHT:
                c = TextFormatFlags.Right;
                break;
            case HAlign.ALIGN_CENTER:
            case HAlign.ALIGN_FILL:
            case HAlign.ALIGN_JUSTIFY:
            case HAlign.ALIGN_CENTER_ACROSS_SELECTION:
            case HAlign.ALIGN_DISTRIBUTE:
                c = TextFormatFlags.HorizontalCenter;
                break;
        }

        switch (b)
        {
            default:
            case VAlign.VALIGN_TOP:
                c |= TextFormatFlags.Default;
                break;
            case VAlign.VALIGN_CENTER:
            case VAlign.VALIGN_JUSTIFY:
            case VAlign.VALIGN_DISTRIBUTE:
                c |= TextFormatFlags.VerticalCenter;
                break;
            case VAlign.VALIGN_BOTTOM:
                c |= TextFormatFlags.Bottom;
                break;
        }

        return c;
    }
}
