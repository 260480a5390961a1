using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PdfPage = PdfSharp.Pdf.PdfPage;

    // 001's layout stage (LayoutEngine, through PageData as the text tools use it) on PDFs made here with PDFsharp.
    public class LayoutEngineTests
    {
        // a 3x3 table with ruling lines: columns from x 50, 150, 250 to 350; rows from y 100, 120, 140 to 160 (points
        // from the page's top-left corner); "41" sits 1.5 points low; a line of text far below
        private static readonly string[,] Words = { { "Name", "Age", "City" }, { "Alice", "30", "Paris" }, { "Bob", "41", "Rome" } };

        private static byte[] TablePdf()
        {
            return MakePdf(graphics =>
            {
                DrawGrid(graphics);
                XFont font = new XFont("DejaVu Sans", 10);
                for (int row = 0; row < 3; row++)
                    for (int column = 0; column < 3; column++)
                        graphics.DrawString(Words[row, column], font, XBrushes.Black, 55 + 100 * column, 115 + 20 * row + (row == 2 && column == 1 ? 1.5 : 0));
                graphics.DrawString("Total", font, XBrushes.Black, 55, 300);
            }, null);
        }

        // the table's ruling lines: columns from x 50, 150, 250 to 350, rows from y 100, 120, 140 to 160
        internal static void DrawGrid(XGraphics graphics)
        {
            XPen pen = new XPen(XColors.Black, 1);
            for (int i = 0; i <= 3; i++)
            {
                graphics.DrawLine(pen, 50, 100 + 20 * i, 350, 100 + 20 * i);
                graphics.DrawLine(pen, 50 + 100 * i, 100, 50 + 100 * i, 160);
            }
        }

        // the 3x3 words in the grid's cells
        internal static void DrawCells(XGraphics graphics, XFont font, string[,] words)
        {
            for (int row = 0; row < 3; row++)
                for (int column = 0; column < 3; column++)
                    graphics.DrawString(words[row, column], font, XBrushes.Black, 55 + 100 * column, 115 + 20 * row);
        }

        internal static byte[] MakePdf(Action<XGraphics> draw, string rawContent)
        {
            FontResolver.Install();
            PdfDocument document = new PdfDocument();
            PdfPage page = document.AddPage();
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
                draw(graphics);
            if (rawContent != null)
            {
                PdfDictionary font = new PdfDictionary(document);
                font.Elements["/Type"] = new PdfName("/Font");
                font.Elements["/Subtype"] = new PdfName("/Type1");
                font.Elements["/BaseFont"] = new PdfName("/Helvetica");
                document.Internals.AddObject(font);
                page.Resources.Elements.GetDictionary("/Font").Elements["/FH"] = font.Reference;
                page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(rawContent));
            }
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream, false);
                return stream.ToArray();
            }
        }

        internal static PageData Page(byte[] pdf)
        {
            Document document = new Document();
            document.Load(new MemoryStream(pdf), false);
            return PageData.CreatePages(document)[0];
        }

        private static List<List<string>> Grid(PageData page)
        {
            page.BuildCellGrid(false);
            List<List<string>> rows = new List<List<string>>();
            for (int row = 0; row < page.CellRowCount; row++)
                rows.Add(Enumerable.Range(0, page.GetRowCellCount(row)).Select(column => page.rdz(row, column)?.pwk.brdk.Trim()).ToList());
            return rows;
        }

        [Fact]
        public void LinesAreComposedFromRunsWithTheirSpaces()
        {
            byte[] pdf = MakePdf(graphics =>
            {
                XFont font = new XFont("DejaVu Sans", 10);
                graphics.DrawString("Hello World", font, XBrushes.Black, 50, 100);
                // two runs a space apart, two runs half a point apart, two runs a column apart
                graphics.DrawString("Quick", font, XBrushes.Black, 50, 130);
                graphics.DrawString("Fox", font, XBrushes.Black, 50 + graphics.MeasureString("Quick", font).Width + 3, 130);
                graphics.DrawString("Tight", font, XBrushes.Black, 50, 160);
                graphics.DrawString("Join", font, XBrushes.Black, 50 + graphics.MeasureString("Tight", font).Width + 0.5, 160);
                graphics.DrawString("Left", font, XBrushes.Black, 50, 190);
                graphics.DrawString("Right", font, XBrushes.Black, 300, 190);
            }, // one run with a gap of 0.6 em between its words, one with 1.5 em (a column's gap)
            "BT /FH 10 Tf 1 0 0 1 50 600 Tm [(Split) -600 (Run)] TJ 1 0 0 1 50 570 Tm [(Far) -1500 (Away)] TJ ET");

            List<List<string>> rows = Grid(Page(pdf));

            Assert.Equal(new[] { "Hello World", "Quick Fox", "TightJoin", "Left|Right", "Split Run", "Far|Away" },
                rows.Select(row => string.Join("|", row.Where(text => text != null))));
        }

        [Fact]
        public void TableCellsAreGroupedIntoRowsAndColumns()
        {
            PageData page = Page(TablePdf());

            List<List<string>> rows = Grid(page);

            Assert.Equal(new[] { 55d, 155d, 255d }, page.ColumnStarts.Select(x => Math.Round(x)));
            Assert.Equal(4, rows.Count);
            for (int row = 0; row < 3; row++)
                Assert.Equal(new[] { Words[row, 0], Words[row, 1], Words[row, 2] }, rows[row]);
            Assert.Equal(new[] { "Total", null, null }, rows[3]);

            // no borders: amounts aligned to the right edge of their header start left of it
            byte[] pdf = MakePdf(graphics =>
            {
                XFont font = new XFont("DejaVu Sans", 10);
                double right = 200 + graphics.MeasureString("Amount", font).Width;
                string[,] table = { { "Item", "Amount", "Note" }, { "Apple", "1,234,567.00", "ok" }, { null, "89,012.50", "late" } };
                for (int row = 0; row < 3; row++)
                {
                    if (table[row, 0] != null)
                        graphics.DrawString(table[row, 0], font, XBrushes.Black, 50, 100 + 15 * row);
                    graphics.DrawString(table[row, 1], font, XBrushes.Black, row == 0 ? 200 : right - graphics.MeasureString(table[row, 1], font).Width, 100 + 15 * row);
                    graphics.DrawString(table[row, 2], font, XBrushes.Black, 350, 100 + 15 * row);
                }
            }, null);
            Assert.Equal(new[] { null, "89,012.50", "late" }, Grid(Page(pdf))[2]);
        }

        [Fact]
        public void RulingLinesAreFoundAndUnderlinesTakenFromThem()
        {
            byte[] pdf = MakePdf(graphics =>
            {
                DrawGrid(graphics);
                XPen pen = new XPen(XColors.Black, 1);
                // too short to be a ruling line
                graphics.DrawLine(pen, 400, 100, 408, 100);
                XFont font = new XFont("DejaVu Sans", 10);
                graphics.DrawString("Under", font, XBrushes.Black, 55, 300);
                graphics.DrawLine(pen, 55, 301.5, 55 + graphics.MeasureString("Under", font).Width, 301.5);
            }, null);
            PageData page = Page(pdf);
            page.trimLeading = true;

            Grid(page);

            Assert.Equal(new[] { 100d, 120d, 140d, 160d }, page.CurrentLine.Select(line => Math.Round(line.bqzi)));
            Assert.All(page.CurrentLine, line => Assert.True(Math.Abs(line.bqzf - 50) < 0.5 && Math.Abs(line.bqzg - 350) < 0.5));
            Assert.Equal(new[] { 50d, 150d, 250d, 350d }, page.VerticalLines.Select(line => Math.Round(line.bqzf)));
            Assert.All(page.VerticalLines, line => Assert.True(Math.Abs(line.bqzi - 100) < 0.5 && Math.Abs(line.bqzh - 160) < 0.5));
            CellEntry under = page.rdz(0, 0);
            Assert.Equal("Under", under.pwk.brdk);
            Assert.True(under.pwk.Underline);
        }

        [Fact]
        public void TableSegmentsAreFoundByRowsAndByBorders()
        {
            PageData page = Page(TablePdf());
            // as the region extractor sets them
            page.MinItems = 3;
            page.ColumnCount = 3;
            page.IsNested = true;

            ColumnGroup rows = page.RestartSegments(false);
            ColumnGroup none = page.NextSegment(false);
            page.RestartSegments(false);
            ColumnGroup noNextLine = page.NextLineSegment();
            page.CurrentState = DetectionMode.LineBreaking;
            ColumnGroup bordered = page.RestartSegments(false);
            ColumnGroup noMore = page.NextSegment(false);

            // by rows: from the first word of the table to the end of its last row, without the line below it
            Assert.Equal(55, rows.Bounds.Left, 0);
            Assert.InRange(rows.Bounds.Top, 104, 108);
            Assert.InRange(rows.Bounds.Right, 270, 290);
            Assert.InRange(rows.Bounds.Bottom, 155, 160);
            Assert.Null(none);
            Assert.Null(noNextLine);
            // by borders: the lines' rectangle and its three columns of three cells
            AssertNear(System.Drawing.RectangleF.FromLTRB(50, 100, 350, 160), bordered.Bounds, 0.2);
            Assert.Equal(3, bordered.CellRegions.Length);
            Assert.All(bordered.CellRegions, column => Assert.Equal(3, column.Length));
            AssertNear(System.Drawing.RectangleF.FromLTRB(250, 140, 350, 160), bordered.CellRegions[2][2], 0.6);
            Assert.Null(noMore);
        }

        private static void AssertNear(System.Drawing.RectangleF expected, System.Drawing.RectangleF actual, double tolerance)
        {
            Assert.True(Math.Abs(expected.Left - actual.Left) <= tolerance && Math.Abs(expected.Top - actual.Top) <= tolerance
                && Math.Abs(expected.Right - actual.Right) <= tolerance && Math.Abs(expected.Bottom - actual.Bottom) <= tolerance,
                "expected " + expected + ", found " + actual);
        }
    }
}
