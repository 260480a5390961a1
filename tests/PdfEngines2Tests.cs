using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Bytescout.PDFExtractor;
using Bytescout.PDFViewer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using XGraphics = PdfSharp.Drawing.XGraphics;
    using XFont = PdfSharp.Drawing.XFont;
    using XPen = PdfSharp.Drawing.XPen;
    using XBrushes = PdfSharp.Drawing.XBrushes;
    using XColors = PdfSharp.Drawing.XColors;

    // 001's engines with no tool, second part: the keyword classifier (PdfExtractor), the table reader
    // (PageTableExtractor), the sensitive-data scanner; and the screens that nothing opens: the viewer's page panel
    // (PageViewPanel) and the classifier's test window (ClassifierTestTool).
    [Collection("PdfMainForm")]
    public class PdfEngines2Tests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "engines2-" + Guid.NewGuid().ToString("N"));

        public PdfEngines2Tests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            RegistrationInfo.Licensed = false;
            AppStartup.MainConfig.ClassifierToolLastObject = "";
            AppStartup.MainConfig.ClassifierToolLastRules = "";
            Directory.Delete(folder, true);
        }

        // one page: a 3x3 ruled table (rows at y 100, 120, 140), its words on the baselines 115, 135 and 155, and
        // the given lines of text below it
        private string Pdf(params string[] lines)
        {
            byte[] pdf = LayoutEngineTests.MakePdf(graphics =>
            {
                LayoutEngineTests.DrawGrid(graphics);
                XFont font = new XFont("DejaVu Sans", 10);
                string[,] words = { { "Name", "Age", "City" }, { "Alice", "30", "Paris" }, { "Bob", "41", "Rome" } };
                LayoutEngineTests.DrawCells(graphics, font, words);
                for (int i = 0; i < lines.Length; i++)
                    graphics.DrawString(lines[i], font, XBrushes.Black, 55, 300 + 20 * i);
            }, null);
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, pdf);
            return path;
        }

        private static MemoryStream Text(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void ClassifierMatchesTheLabelsWhosePatternsTheTextHolds()
        {
            string pdf = Pdf("Invoice for Alice");
            using (var classifier = new PdfExtractor())
            {
                // OCR's default mode (Auto) looks for the language data file by a hidden extension
                classifier.OCRMode = OCRMode.Off;
                // "all" needs every keyword, "any" one of them; a row without keywords adds nothing
                classifier.LoadPatterns(Text("invoice,all,Invoice,Paris\nboth,all,Invoice,Tokyo\nperson,any,Zed,Bob\nempty,any\n"));

                // the evaluation copy refuses the text
                Assert.Throws<ExtractionException>(() => classifier.MatchFile(pdf));

                RegistrationInfo.Licensed = true;
                Assert.Equal(new[] { "invoice", "person" }, classifier.MatchFile(pdf));

                // a workbook is read as well (the stream is read from its start)
                var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
                var row = book.CreateSheet("rules").CreateRow(0);
                row.CreateCell(0).SetCellValue("city");
                row.CreateCell(1).SetCellValue("Rome");
                var xlsx = new MemoryStream();
                book.Write(xlsx, true);
                classifier.Reset();
                classifier.LoadPatterns(xlsx);
                Assert.Equal(new[] { "city" }, classifier.MatchStream(File.OpenRead(pdf)));
            }
        }

        [Fact]
        public void TableExtractorReadsTheCellsOfThePage()
        {
            using (var extractor = new PageTableExtractor())
            {
                Assert.Throws<ExtractionException>(() => extractor.GetRowCount(0));
                extractor.LoadDocumentFromFile(Pdf("Total"));
                Assert.Throws<ExtractionException>(() => extractor.ExtractTable(0));

                RegistrationInfo.Licensed = true;
                extractor.ExtractTable(0);
                Assert.Equal(4, extractor.GetRowCount(0));
                Assert.Equal(3, extractor.GetCellCount(0, 1));
                Assert.Equal("Paris", extractor.GetCellText(0, 1, 2));
                Assert.Equal("Total", extractor.GetCellText(0, 3, 0));
                Assert.Equal("", extractor.GetCellText(0, 3, 2));
            }
        }

        [Fact]
        public void SensitiveDataDetectorFindsTheAddressAndTheCardNumber()
        {
            using (var detector = new SensitiveDataDetector { OCRMode = OCRMode.Off })
            {
                Assert.Equal(new[] { "CreditCardNumber", "EmailAddress", "IBAN", "SSN" }, detector.GetPolicies().Select(policy => policy.PolicyId));
                Assert.Throws<ExtractionException>(() => detector.Scan());

                detector.Load(Pdf("Mail john.doe@example.com", "Visa 4111 1111 1111 1111", "SSN 000-00-0000"));
                RegistrationInfo.Licensed = true;
                ScanResult result = detector.Scan();
                Assert.Equal(1, result.PagesScanned);
                SensitiveMatch mail = Assert.Single(result.Matches, match => match.Type == "EmailAddress");
                Assert.Equal("john.doe@example.com", mail.MatchedText);
                Assert.Equal(90, mail.Confidence);
                Assert.InRange(mail.Bounds.Top, 285, 305);
                SensitiveMatch card = Assert.Single(result.Matches, match => match.Type == "CreditCardNumber");
                Assert.Equal("4111 1111 1111 1111", card.MatchedText);
                Assert.Equal(85, card.Confidence);
                // the policy's exclusion leaves the all-zero number out
                Assert.DoesNotContain(result.Matches, match => match.Type == "SSN");

                // filtered by policy, and as a JSON report
                Assert.Equal(new[] { "EmailAddress" }, detector.Scan(0, -1, "EmailAddress").Matches.Select(match => match.Type));
                JObject report = JObject.Parse(detector.BuildReport(result, BinaryFlag.Json));
                Assert.Equal(result.Matches.Length, ((JArray)report["Matches"]).Count);
                Assert.Throws<ExtractionException>(() => detector.Scan(1, 0));
            }
        }

        [Fact]
        public void PageViewPanelScrollsThePageAndFollowsTheZoom()
        {
            using (var form = new Form { ClientSize = new Size(300, 300) })
            using (var viewer = new PDFViewerControl())
            {
                viewer.InputFile = Pdf();
                viewer.Scale = 200;
                var panel = new PageViewPanel(viewer) { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                panel.UpdateScrollBars();

                Size page = panel.Layout.apmf(0);
                Assert.Equal(new Size(1587, 2245), page);
                Assert.True(panel.VerticalScrollBar.Visible);
                Assert.Equal(page.Height - panel.ContentView.Height, panel.VerticalScrollBar.Maximum);

                // a rectangle below the view scrolls it into sight
                panel.ScrollToRectangle(new Rectangle(0, 1000, 10, 10));
                Assert.Equal(960, panel.ContentView.buna.Y);
                Assert.Equal(960, panel.VerticalScrollBar.Value);

                // a zoom that fits the page goes back to its top and hides the bars
                viewer.Scale = 10;
                Assert.Equal(Point.Empty, panel.ContentView.buna);
                Assert.False(panel.VerticalScrollBar.Visible);
                Assert.False(panel.HorizontalScrollBar.Visible);
                form.Close();
            }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void ClassifierWindowOpensTheLastDocumentAndRules()
        {
            string pdf = Pdf();
            string rules = Path.Combine(folder, "rules.csv");
            File.WriteAllText(rules, "R1,all,Paris,Alice\nR2,Zed\n");
            AppStartup.MainConfig.ClassifierToolLastObject = pdf;
            AppStartup.MainConfig.ClassifierToolLastRules = rules;
            using (var owner = new Form { Bounds = new Rectangle(0, 0, 800, 600) })
            using (var window = new SelnoVo.ClassifierTestTool())
            {
                owner.Show();
                window.Show(owner);
                for (int i = 0; i < 20; i++)
                    Application.DoEvents();

                Assert.Equal(pdf, Field<DirectoryTree>(window, "directoryTree").SelectedPath);
                Assert.Equal(pdf, Field<PDFViewerControl>(window, "pdfViewer").InputFile);
                DataTable table = (DataTable)Field<NavigableDataGridView>(window, "tableViewer").DataSource;
                Assert.Equal(2, table.Rows.Count);
                // the rule type words are hidden strings (""), so "all" stays a value of the rule
                Assert.Equal(new object[] { "R1", "", "all", "Paris", "Alice", "" }, table.Rows[0].ItemArray.Take(6));
                Assert.Equal("Zed", table.Rows[1][2]);
                window.Hide();
            }
        }
    }
}
