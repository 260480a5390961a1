using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    // 001's spreadsheet writer (ChannelWriter, the SDK family's XLSXWorkbook) as XLSExtractor calls it, its
    // licence gate, and the panels' result window (DocumentPanelForm) over it.
    [Collection("PdfMainForm")]
    public class SpreadsheetWriterTests : IDisposable
    {
        public void Dispose()
        {
            RegistrationInfo.Licensed = false;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        // the calls of XLSExtractor, which names the types XLSXWorkbook, XLSXWorksheet and IXLSXRangeCell
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WorkbookWritesTheCellsGivenAsXlsAndXlsx(bool xlsx)
        {
            var stream = new MemoryStream();
            using (var workbook = new ChannelWriter("Sheet 1", "Sheet 1"))
            {
                Worksheet sheet = workbook.Worksheets.Add("Sheet 1");
                Assert.Equal(-1, sheet.LastFilledRowIndex);
                sheet.CreateCellFromXY(0, 0).TextCellValue = "Total";
                Cell number = sheet.CreateCellFromXY(0, 1);
                number.NumberCellValue = 1234;
                number.FontRef = new Font("Arial", 12, FontStyle.Bold);
                number.FontForeColor = Color.Red;
                sheet.CreateCellFromXY(2, 1).NumberDoubleCellValue = 2.5;
                sheet.Columns[1].WidthInPoints = 90;
                // the next page goes below the last row that holds a value
                sheet[sheet.LastFilledRowIndex + 1, 0].TextCellValue = "next page";
                workbook.Worksheets.Add("Sheet 2").CreateCellFromXY(0, 0).TextCellValue = "two";
                if (xlsx)
                    workbook.SaveAsXLSX(stream);
                else
                    workbook.SaveAsXLS(stream);
            }

            stream.Position = 0;
            IWorkbook book = xlsx ? (IWorkbook)new XSSFWorkbook(stream) : new HSSFWorkbook(stream);
            ISheet read = book.GetSheet("Sheet 1");
            Assert.Equal("Total", read.GetRow(0).GetCell(0).StringCellValue);
            ICell cell = read.GetRow(0).GetCell(1);
            Assert.Equal(NPOI.SS.UserModel.CellType.Numeric, cell.CellType);
            Assert.Equal(1234, cell.NumericCellValue);
            Assert.Equal(2.5, read.GetRow(2).GetCell(1).NumericCellValue);
            Assert.Equal("next page", read.GetRow(3).GetCell(0).StringCellValue);
            IFont font = cell.CellStyle.GetFont(book);
            Assert.Equal("Arial", font.FontName);
            Assert.True(font.IsBold);
            Assert.Equal(12, font.FontHeightInPoints);
            IColor color = xlsx ? ((XSSFFont)font).GetXSSFColor() : ((HSSFFont)font).GetHSSFColor((HSSFWorkbook)book);
            Assert.Equal(new byte[] { 255, 0, 0 }, color.RGB);
            Assert.Equal(120, read.GetColumnWidthInPixels(1), 0);
            Assert.Equal("two", book.GetSheet("Sheet 2").GetRow(0).GetCell(0).StringCellValue);
        }

        [Fact]
        public void EvaluationCopyRefusesTheSheetExportAndTheLicensedOneWritesCsv()
        {
            string path = Path.Combine(Path.GetTempPath(), "SpreadsheetWriterTests.csv");
            var writer = new ChannelWriter();
            Worksheet sheet = writer.Worksheets.Add("Data");
            sheet[0, 0].TextCellValue = "a;b";
            sheet[0, 1].NumberCellValue = 7;
            sheet[1, 1].TextCellValue = "say \"hi\"";

            Assert.Throws<Exception>(() => writer.Write(path, 0, ";"));
            Assert.False(File.Exists(path));

            RegistrationInfo.Licensed = true;
            try
            {
                writer.Write(path, 0, ";", "\"", Encoding.UTF8, true);
                Assert.Equal(Encoding.UTF8.GetBytes("\"a;b\";7\r\n;\"say \"\"hi\"\"\"\r\n"), File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ResultWindowShowsDelimitedTextAsATable()
        {
            string text = "Name;Value\r\n\"Title; long\";\"a \"\"b\"\"\"\r\nAuthor";
            using (var form = new DocumentPanelForm(DocumentPanelForm.ViewerMessageKind.Table, text, ";"))
            {
                var table = (DataTable)Find<DataGridView>(form).DataSource;
                Assert.Equal(new object[] { "Name", "Value" }, table.Rows[0].ItemArray);
                Assert.Equal(new object[] { "Title; long", "a \"b\"" }, table.Rows[1].ItemArray);
                Assert.Equal(new object[] { "Author", "" }, table.Rows[2].ItemArray);
            }
        }

        [Fact]
        public void ResultWindowShowsAWorkbookWithItsFormats()
        {
            var book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Report");
            var style = (XSSFCellStyle)book.CreateCellStyle();
            style.FillPattern = FillPattern.SolidForeground;
            style.SetFillForegroundColor(new XSSFColor(new byte[] { 0, 128, 0 }));
            style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thick;
            ICell title = sheet.CreateRow(0).CreateCell(0);
            title.SetCellValue("Merged title");
            title.CellStyle = style;
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 1));
            sheet.CreateRow(1).CreateCell(1).SetCellValue(42);
            var stream = new MemoryStream();
            book.Write(stream, true);
            stream.Position = 0;

            using (var form = new DocumentPanelForm(DocumentPanelForm.ViewerMessageKind.Binary, stream, null))
            {
                Worksheet shown = Find<SheetView>(form).bvtv.Backend.Sheets[0];
                Assert.Equal("Report", shown.Name);
                Assert.Equal("42", shown.awkv(1, 1).bvum);
                Assert.Same(shown.awkv(0, 0).bvwn, shown.awkv(0, 1).bvwn);
                Assert.Equal(LineStyle.Thick, shown.awkv(0, 0).bvvy);

                // the first cell's solid fill is painted over the whole merged range, into the second column
                GridPanel grid = Find<GridPanel>(form);
                grid.Size = new Size(300, 100);
                using (var bitmap = new Bitmap(300, 100))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 100));
                    int x = grid.bxtx.bxtp[0][1] + grid.bxtx.bxtr[0][1] - 6;
                    Color painted = bitmap.GetPixel(x, 3);
                    Assert.Equal(new[] { 0, 128, 0 }, new int[] { painted.R, painted.G, painted.B });
                }
            }
        }
    }
}
