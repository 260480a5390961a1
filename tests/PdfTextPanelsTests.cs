using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SelnoVo;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PdfPage = PdfSharp.Pdf.PdfPage;

    // 001's text panels of the other version (TXT, CSV, XLS, JSON, XFDF, HTML), each job through its engine as the
    // panel calls it, on one PDF made here: a ruled 3x3 table, two lines of text and a filled text field.
    [Collection("PdfMainForm")]
    public class PdfTextPanelsTests : IDisposable
    {
        private static readonly string[,] Words = { { "Name", "Age", "City" }, { "Alice", "30", "Paris" }, { "Bob", "41", "Rome" } };

        private const string FirstLine = "The first line of text";
        private const string SecondLine = "The second line follows";

        private readonly string pdf = SamplePdf();

        public void Dispose()
        {
            AppStartup.WhiteLabel = null;
            RegistrationInfo.Licensed = false;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static string SamplePdf()
        {
            byte[] bytes = LayoutEngineTests.MakePdf(graphics =>
            {
                LayoutEngineTests.DrawGrid(graphics);
                XFont font = new XFont("DejaVu Sans", 10);
                LayoutEngineTests.DrawCells(graphics, font, Words);
                graphics.DrawString(FirstLine, font, XBrushes.Black, 55, 300);
                graphics.DrawString(SecondLine, font, XBrushes.Black, 55, 315);
            }, null);
            // a text field "Customer" holding "Jane Roe" at the page's foot
            var document = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(bytes), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
            PdfPage page = document.Pages[0];
            var field = new PdfDictionary(document);
            field.Elements["/Type"] = new PdfName("/Annot");
            field.Elements["/Subtype"] = new PdfName("/Widget");
            field.Elements["/FT"] = new PdfName("/Tx");
            field.Elements["/T"] = new PdfString("Customer");
            field.Elements["/V"] = new PdfString("Jane Roe");
            field.Elements["/Rect"] = new PdfArray(document, new PdfReal(50), new PdfReal(50), new PdfReal(250), new PdfReal(70));
            field.Elements["/P"] = page.Reference;
            document.Internals.AddObject(field);
            page.Elements["/Annots"] = new PdfArray(document, field.Reference);
            var form = new PdfDictionary(document);
            form.Elements["/Fields"] = new PdfArray(document, field.Reference);
            document.Internals.Catalog.Elements["/AcroForm"] = form;
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            document.Save(path);
            return path;
        }

        private static MainForm Form()
        {
            AppStartup.WhiteLabel = new WhiteLabelingConfig { HideSideBar = true };
            var form = new MainForm(new string[0]);
            form.CreateControl();
            return form;
        }

        private static string Output(string extension)
        {
            return Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void TxtHoldsTheTwoLines()
        {
            Config settings = AppStartup.MainConfig;
            string output = Output(".txt");
            Func<Bytescout.PDFExtractor.TextExtractor> extractor = () =>
            {
                // as PropertiesExtractTextAsTXT sets it up
                var engine = new Bytescout.PDFExtractor.TextExtractor("demo", "demo");
                engine.ExtractColumnByColumn = settings.ExtractColumnByColumn;
                engine.DetectNewColumnBySpacesRatio = settings.DetectNewColumnBySpacesRatio;
                engine.PreserveFormattingOnTextExtraction = settings.PreserveFormattingOnTextExtraction;
                engine.TrimSpaces = settings.TrimSpaces;
                engine.LoadDocumentFromFile(pdf);
                return engine;
            };
            // the evaluation copy refuses the text
            using (var engine = extractor())
                Assert.ThrowsAny<Exception>(() => engine.SavePageTextToFile(0, output));
            RegistrationInfo.Licensed = true;
            using (var engine = extractor())
                engine.SavePageTextToFile(0, output);
            string[] lines = File.ReadAllLines(output).Select(line => line.Trim()).ToArray();
            Assert.Contains(FirstLine, lines);
            Assert.Contains(SecondLine, lines);
            Assert.Equal(Array.IndexOf(lines, FirstLine) + 1, Array.IndexOf(lines, SecondLine));
        }

        [Fact]
        public void CsvHoldsTheTableRowByRow()
        {
            Config settings = AppStartup.MainConfig;
            string output = Output(".csv");
            Func<Bytescout.PDFExtractor.CSVExtractor> extractor = () =>
            {
                // as PropertiesExtractTextAsCSV sets it up
                var engine = new Bytescout.PDFExtractor.CSVExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY");
                engine.CSVSeparatorSymbol = ",";
                engine.CSVQuotaionSymbol = settings.CSVQuotationChar;
                engine.DetectNewColumnBySpacesRatio = settings.CSVSpacesRatio;
                engine.TrimSpaces = settings.TrimSpaces;
                engine.ColumnDetectionMode = settings.ColumnDetectionMode;
                engine.LoadDocumentFromFile(pdf);
                return engine;
            };
            using (var engine = extractor())
                Assert.ThrowsAny<Exception>(() => engine.SavePageCSVToFile(0, output));
            RegistrationInfo.Licensed = true;
            using (var engine = extractor())
                engine.SavePageCSVToFile(0, output);
            string[] rows = File.ReadAllLines(output);
            Assert.Equal("Name,Age,City,", rows[0]);
            Assert.Equal("Alice,30,Paris,", rows[1]);
            Assert.Equal("Bob,41,Rome,", rows[2]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void XlsHoldsTheTableCells(bool pageToWorksheet)
        {
            Config settings = AppStartup.MainConfig;
            string output = Output(".xls");
            Func<Bytescout.PDFExtractor.XLSExtractor> extractor = () =>
            {
                // as PropertiesExtractTextAsXLS sets it up, with the .xls filter
                var engine = new Bytescout.PDFExtractor.XLSExtractor("REGISTRATION_NAME", "REGISTRATION_KEY");
                engine.DetectNewColumnBySpacesRatio = settings.DetectNewColumnBySpacesRatio;
                engine.TrimSpaces = settings.TrimSpaces;
                engine.ColumnDetectionMode = settings.ColumnDetectionMode;
                engine.OutputFormat = SpreadseetOutputFormat.XLS;
                engine.PageToWorksheet = pageToWorksheet;
                engine.LoadDocumentFromFile(pdf);
                return engine;
            };
            using (var engine = extractor())
                Assert.ThrowsAny<Exception>(() => engine.SavePageToXLSFile(0, output));
            RegistrationInfo.Licensed = true;
            using (var engine = extractor())
                engine.SavePageToXLSFile(0, output);
            using (var stream = File.OpenRead(output))
            {
                var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(stream).GetSheetAt(0);
                // one sheet for all pages is named as the first page's own sheet would be
                Assert.Equal("Sheet 1", sheet.SheetName);
                for (int row = 0; row < 3; row++)
                    for (int column = 0; column < 3; column++)
                        Assert.Equal(Words[row, column], new NPOI.SS.UserModel.DataFormatter().FormatCellValue(sheet.GetRow(row).GetCell(column)));
                // the numbers are numbers
                Assert.Equal(41d, sheet.GetRow(2).GetCell(1).NumericCellValue);
            }
        }

        [Fact]
        public void XlsProgressOfALaterPageAloneGoesUpToAHundred()
        {
            RegistrationInfo.Licensed = true;
            var progress = new System.Collections.Generic.List<double>();
            using (var engine = new Bytescout.PDFExtractor.XLSExtractor("REGISTRATION_NAME", "REGISTRATION_KEY"))
            {
                engine.LoadDocumentFromFile(PdfToolFiles.Make("t", "p", "one", "two", "three"));
                engine.ProgressChanged += (object sender, OperationType operation, double value, ref bool cancel) => progress.Add(value);
                engine.SavePageToXLSFile(2, Output(".xls"));
            }
            Assert.InRange(progress.Max(), 1, 100);
        }

        [Fact]
        public void XlsPanelCopiesTheCommandThatItsMenuItemShows()
        {
            using (var form = Form())
            using (var panel = new PropertiesExtractTextAsXLS(form))
            {
                form.OpenDocument(pdf);
                form.SelectionInPoints = new[] { new System.Drawing.RectangleF(10, 20, 30, 40) };
                PdfMainFormTests.Get<System.Windows.Forms.ToolStripMenuItem>(panel, "menuItemCopySelection").PerformClick();
                Assert.StartsWith("-add_recive_extractor_text_area_points 10.00,20.00", System.Windows.Forms.Clipboard.GetText());
                PdfMainFormTests.Get<System.Windows.Forms.ToolStripMenuItem>(panel, "menuItemCopySelectionImage").PerformClick();
                Assert.StartsWith("-add_recive_extractor_text_area_image", System.Windows.Forms.Clipboard.GetText());
            }
        }

        [Fact]
        public void XfdfHoldsTheFieldNameAndValue()
        {
            string output = Output(".xfdf");
            // as PropertiesExtractXFDF calls it for the current page (the registration name and key are hidden strings)
            using (var engine = new Bytescout.PDFExtractor.XFDFExtractor(thys.r29, thys.r30))
            {
                engine.LoadDocumentFromFile(pdf);
                engine.SaveXFDFToFile(0, 0, output);
            }
            var xfdf = System.Xml.Linq.XDocument.Load(output);
            System.Xml.Linq.XNamespace ns = "http://ns.adobe.com/xfdf/";
            var field = xfdf.Root.Element(ns + "fields").Elements(ns + "field").Single();
            Assert.Equal("Customer", (string)field.Attribute("name"));
            Assert.Equal("Jane Roe", (string)field.Element(ns + "value"));

            // an extraction area that misses the field's widget leaves it out
            using (var engine = new Bytescout.PDFExtractor.XFDFExtractor(thys.r29, thys.r30))
            {
                engine.SetExtractionArea(new System.Drawing.RectangleF(50, 90, 300, 80));
                engine.LoadDocumentFromFile(pdf);
                engine.SaveXFDFToFile(0, 0, output);
            }
            Assert.Empty(System.Xml.Linq.XDocument.Load(output).Root.Element(ns + "fields").Elements());
        }

        [Fact]
        public void HtmlHoldsTheText()
        {
            Config settings = AppStartup.MainConfig;
            string output = Output(".htm");
            foreach (var mode in new[] { Bytescout.PDF2HTML.HTMLExtractionMode.HTMLWithCSS, Bytescout.PDF2HTML.HTMLExtractionMode.PlainHTML })
            {
                // as PropertiesConvertToHTML sets it up for the current page
                using (var engine = new HtmlExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
                {
                    engine.ExtractionMode = mode;
                    engine.ExtractColumnByColumn = settings.ColumnByColumn;
                    engine.AddFontStyleHTMLTagsToText = settings.SkipWhiteSpaces;
                    engine.TrimSpaces = settings.FonstAsImages;
                    engine.TextOrder = settings.ColumnDetectionMode;
                    engine.OutputImageFormat = settings.ImageOuputFormat;
                    engine.AdditionalCssStyles = ".note { color:red; }";
                    engine.LoadDocumentFromFile(pdf);
                    engine.SavePageToFile(0, output);
                }
                string html = File.ReadAllText(output);
                Assert.Contains(".note { color:red; }", html);
                foreach (string text in new[] { FirstLine, SecondLine, "Alice", "Paris", "41" })
                    Assert.Contains(">" + text + "<", html);
                // the filled field is an input holding its value
                Assert.Contains("name=\"Customer\" value=\"Jane Roe\"", html);
                // it comes after the page's own items: its z-index is above each of theirs
                int field = int.Parse(Regex.Match(html, "z-index:(-?[0-9]+);\" name=\"Customer\"").Groups[1].Value);
                Assert.Equal(Regex.Matches(html, "z-index:(-?[0-9]+)").Cast<Match>().Max(match => int.Parse(match.Groups[1].Value)), field);
                Assert.True(field > 0);
            }
            // a page the document does not have is refused, and the current folder stays as it was
            string folder = Directory.GetCurrentDirectory();
            using (var engine = new HtmlExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
            {
                engine.LoadDocumentFromFile(pdf);
                Assert.Throws<ExtractionException>(() => engine.SavePageToFile(1, output));
            }
            Assert.Equal(folder, Directory.GetCurrentDirectory());
            // the panel's page range follows a document opened after the panel was made
            using (var form = Form())
            using (var panel = new PropertiesConvertToHTML(form))
            {
                form.OpenDocument(PdfTestFiles.Plain(2));
                Assert.Equal(2m, PdfMainFormTests.Get<System.Windows.Forms.NumericUpDown>(panel, "pagesTo").Value);
            }
        }

        [Fact]
        public void JsonParsesAndHoldsTheText()
        {
            Config settings = AppStartup.MainConfig;
            string output = Output(".json");
            // as PropertiesExtractTextAsJSON sets it up for the current page (the registration name and key are hidden strings)
            using (var engine = new Bytescout.PDFExtractor.JSONExtractor(SelnoVo.Strings._805, SelnoVo.Strings._804))
            {
                engine.DetectNewColumnBySpacesRatio = settings.ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio;
                engine.TrimSpaces = settings.ExtractTextAsEXCEL_TrimSpaces;
                engine.ColumnDetectionMode = settings.ExtractTextAsEXCEL_ColumnDetectionMode;
                engine.LoadDocumentFromFile(pdf);
                engine.SaveJSONToFile(0, output);
            }
            var json = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(output));
            string[] texts = json.Descendants().OfType<Newtonsoft.Json.Linq.JValue>().Select(value => value.ToString()).ToArray();
            foreach (string text in new[] { "Name", "Age", "City", "Alice", "Rome", FirstLine, SecondLine })
                Assert.Contains(text, texts);
        }
    }
}
