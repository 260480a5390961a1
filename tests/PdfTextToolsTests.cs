using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Drawing;
using SelnoVo;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PigDocument = UglyToad.PdfPig.PdfDocument;

    // 001's text tools on a PDF made here: detect tables (ExtractionSettingsControl over RegionTableExtractor and
    // AutoTableExtractor), find text (ExtractorPanel over ExtractorEngine, the text extractor) and the selection
    // editors (ExportPanel, ExportControl, ObjectSelectionEditor over PdfAreaExtractor), each as its panel calls it.
    [Collection("PdfMainForm")]
    public class PdfTextToolsTests : IDisposable
    {
        // a 3x3 table ruled from x 50, 150, 250 to 350 and y 100, 120, 140 to 160 (points from the top-left corner),
        // its text on the baselines 115, 135 and 155; "Paris" stands twice, in the third column of rows 2 and 3; a
        // line of text far below
        private static readonly string[,] Words = { { "Name", "Age", "City" }, { "Alice", "30", "Paris" }, { "Bob", "41", "Paris" } };

        private readonly MainForm form;

        public PdfTextToolsTests()
        {
            AppStartup.WhiteLabel = new WhiteLabelingConfig { HideSideBar = true };
            form = new MainForm(new string[0]);
            form.CreateControl();
        }

        public void Dispose()
        {
            form.Dispose();
            AppStartup.WhiteLabel = null;
            RegistrationInfo.Licensed = false;
            ExportSettings.UseAutoDetection = false;
            ExportSettings.ReplaceText = "";
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static string TablePdf()
        {
            byte[] pdf = LayoutEngineTests.MakePdf(graphics =>
            {
                LayoutEngineTests.DrawGrid(graphics);
                XFont font = new XFont("DejaVu Sans", 10);
                LayoutEngineTests.DrawCells(graphics, font, Words);
                graphics.DrawString("Total", font, XBrushes.Black, 55, 300);
            }, null);
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, pdf);
            return path;
        }

        private static void Invoke(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { target, EventArgs.Empty });
        }

        private static string[] Words_(UglyToad.PdfPig.Content.Page page)
        {
            return page.GetWords().Select(word => word.Text).ToArray();
        }

        [Fact]
        public void DetectTablesFindsTheTableAndItsThreeColumns()
        {
            form.OpenDocument(TablePdf());
            using (var panel = new ExtractionSettingsControl(form))
            {
                // the evaluation copy refuses the detection
                Assert.Throws<TargetInvocationException>(() => Invoke(panel, "OnGoClick"));

                RegistrationInfo.Licensed = true;
                Invoke(panel, "OnGoClick");
                RectangleF table = form.PageRectangle;
                Assert.Equal(new RectangleF(50, 100, 300, 60), Rounded(table));
                // the result label shows the table's left, top, width and height
                Assert.Equal(new[] { 50f, 100f, 300f, 60f }, Shown(panel));
                Assert.Equal(3, form.HighlightRectangles.Length);
                Assert.Equal(new[] { 50f, 150f, 250f }, form.HighlightRectangles.Select(column => (float)Math.Round(column.Min(cell => cell.Left) / 5) * 5));

                // with a selection around the text below the table there is none
                form.SelectionInPoints = new[] { new RectangleF(40, 280, 100, 30) };
                Invoke(panel, "OnGoClick");
                Assert.Equal(RectangleF.Empty, form.PageRectangle);

                // auto-detection finds it with no settings
                form.ClearPageSelection();
                ExportSettings.UseAutoDetection = true;
                Invoke(panel, "OnGoClick");
                Assert.Equal(new RectangleF(50, 100, 300, 60), Rounded(form.PageRectangle));
                Assert.Equal(new[] { 50f, 100f, 300f, 60f }, Shown(panel));
                Assert.Equal(4, form.TextColumnEdges.Length);
                Assert.All(form.TextColumnEdges.Zip(new[] { 50f, 150f, 250f, 350f }, (edge, line) => edge - line), offset => Assert.InRange(offset, -1f, 1f));
            }
        }

        private static RectangleF Rounded(RectangleF rectangle)
        {
            return new RectangleF((float)Math.Round(rectangle.X), (float)Math.Round(rectangle.Y), (float)Math.Round(rectangle.Width), (float)Math.Round(rectangle.Height));
        }

        // the numbers of the detection panel's result label, rounded
        private static float[] Shown(ExtractionSettingsControl panel)
        {
            string text = ((System.Windows.Forms.Label)typeof(ExtractionSettingsControl).GetField("labelResult", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel)).Text;
            return text.Split(',').Select(number => (float)Math.Round(float.Parse(number, System.Globalization.CultureInfo.InvariantCulture))).ToArray();
        }

        [Fact]
        public void FindTextFindsAWordAndNextItsSecondOccurrence()
        {
            form.OpenDocument(TablePdf());
            ExportSettings.ReplaceText = "Paris";
            using (var panel = new ExtractorPanel(form))
            {
                panel.RunExtraction();
                RectangleF first = form.SelectionInPoints.Single();
                Assert.Equal("Paris", form.CurrentSelection.Text);
                // drawn from x 255 on the baseline at y 135
                Assert.InRange(first.Left, 254, 256);
                Assert.InRange(first.Bottom, 135, 139);
                Assert.InRange(first.Top, 124, 130);
                Assert.InRange(first.Right, 270, 290);

                // Next (the same text again) finds the second occurrence, a row lower
                panel.RunExtraction();
                RectangleF second = form.SelectionInPoints.Single();
                Assert.Equal(first.Left, second.Left, 1);
                Assert.Equal(first.Top + 20, second.Top, 1);
            }
        }

        [Fact]
        public void SearchKeepsToCaseWholeWordsAndSimilarText()
        {
            using (var engine = new Bytescout.PDFExtractor.TextExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                engine.LoadDocumentFromFile(TablePdf());
                Assert.False(engine.Find(0, "paris", true));
                Assert.True(engine.Find(0, "paris", false));
                // whole words only: "Ali" is part of "Alice"
                Assert.False(engine.Find(0, "Ali", false));
                engine.FindPluralWords = true;
                Assert.True(engine.Find(0, "Ali", false));
                Assert.Equal("Alice", engine.FoundText.Text);
                engine.FindPluralWords = false;
                // one character off is similar text
                engine.FuzzySearch = true;
                Assert.True(engine.Find(0, "Parus", false));
                Assert.Equal("Paris", engine.FoundText.Text);
                engine.FuzzySearch = false;
                // a text across the cells of a row has a region in each
                Assert.True(engine.Find(0, "Alice 30", false));
                Assert.Equal(2, engine.FoundText.bvfr.Count);
                Assert.False(engine.FindNext());
            }
        }

        [Fact]
        public void TextIsWrittenRowByRowAtItsPlaces()
        {
            RegistrationInfo.Licensed = true;
            using (var engine = new Bytescout.PDFExtractor.TextExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                engine.LoadDocumentFromFile(TablePdf());
                string[] lines = engine.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "Name", "Age", "City" }, lines[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.Equal(lines[0].IndexOf("City"), lines[1].IndexOf("Paris"));
                Assert.Equal("Total", lines[3].Trim());
            }
        }

        // the selection editors: their engine calls as each panel makes them, the output read back with PdfPig
        private static string Edit(string source, Action<PdfAreaExtractor> mark)
        {
            string output = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            var extractor = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
            try
            {
                extractor.OpenFile(source);
                mark(extractor);
                extractor.Save(output);
            }
            finally
            {
                extractor.Dispose();
            }
            return output;
        }

        [Theory]
        [InlineData(typeof(ObjectSelectionEditor), "OnPasswordRequired")]
        [InlineData(typeof(ExportControl), "_doc_PasswordRequested")]
        [InlineData(typeof(ExportPanel), "OnPasswordRequested")]
        public void CutAsksForThePasswordOfAnEncryptedFile(Type panelType, string handler)
        {
            string output = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            Type asked;
            using (var panel = (System.Windows.Forms.Control)Activator.CreateInstance(panelType, form))
            using (var extractor = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                // the panel's handler on the event it takes, the prompt answered with the password
                extractor.Progress += (EventHandler)panelType.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(EventHandler), panel);
                asked = PdfMainFormTests.Answer(() =>
                {
                    extractor.OpenFile(PdfTestFiles.Encrypted());
                    extractor.MarkObjectsInArea(0, new RectangleF(0, 0, 100, 100));
                    extractor.Save(output);
                }, dialog =>
                {
                    ((System.Windows.Forms.TextBox)typeof(TextInputDialog).GetField("inputTextBox", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(dialog)).Text = "secret";
                    dialog.DialogResult = System.Windows.Forms.DialogResult.OK;
                });
            }
            Assert.Equal(typeof(TextInputDialog), asked);
            // the blue square is cut
            using (var pdf = PigDocument.Open(output))
                Assert.Empty(pdf.GetPage(1).Paths);
        }

        [Fact]
        public void SelectionEditorsRemoveWhatTheSelectedAreaHolds()
        {
            string source = TablePdf();
            // ExportPanel: the text in the area goes, the rest of the page stays
            using (var pdf = PigDocument.Open(Edit(source, editor => editor.MarkForRemoval(0, new RectangleF(52, 102, 96, 16)))))
            {
                var page = pdf.GetPage(1);
                Assert.DoesNotContain("Name", Words_(page));
                Assert.Contains("Age", Words_(page));
                Assert.Contains("Alice", Words_(page));
                Assert.Equal(8, page.Paths.Count);
            }
            // with Shift (ExtractWordsAsLines off) only the glyphs in the area go: the rest of the word is drawn again
            using (var pdf = PigDocument.Open(Edit(source, editor =>
            {
                editor.ExtractWordsAsLines = false;
                editor.MarkForRemoval(0, new RectangleF(52, 124, 10, 12));
            })))
            {
                var words = Words_(pdf.GetPage(1));
                Assert.DoesNotContain("Alice", words);
                Assert.Contains("ice", words);
            }
            // ExportControl: the paths and images inside the area go, the text stays
            using (var pdf = PigDocument.Open(Edit(source, editor => editor.MarkContentInArea(0, new RectangleF(40, 90, 320, 80)))))
            {
                var page = pdf.GetPage(1);
                Assert.Empty(page.Paths);
                Assert.Equal(10, Words_(page).Length);
            }
            // ObjectSelectionEditor: every object that reaches into the area goes: the cell's text and its four lines
            using (var pdf = PigDocument.Open(Edit(source, editor => editor.MarkObjectsInArea(0, new RectangleF(145, 118, 110, 24)))))
            {
                var page = pdf.GetPage(1);
                Assert.DoesNotContain("30", Words_(page));
                Assert.Contains("41", Words_(page));
                Assert.Equal(4, page.Paths.Count);
            }
            // ClearAllAreas drops the objects and contents marked before it: the document opened again keeps them
            using (var pdf = PigDocument.Open(Edit(source, editor =>
            {
                editor.MarkObjectsInArea(0, new RectangleF(145, 118, 110, 24));
                editor.MarkContentInArea(0, new RectangleF(40, 90, 320, 80));
                editor.ClearAllAreas();
                editor.OpenFile(source);
                editor.MarkForRemoval(0, new RectangleF(52, 102, 96, 16));
            })))
            {
                var page = pdf.GetPage(1);
                Assert.DoesNotContain("Name", Words_(page));
                Assert.Contains("30", Words_(page));
                Assert.Equal(8, page.Paths.Count);
            }
            // a second text search that meets a run the first one took still takes the other runs it finds
            using (var pdf = PigDocument.Open(Edit(source, editor =>
            {
                editor.MarkForRemoval(0, "Al", false);
                editor.MarkForRemoval(0, "e", false);
            })))
            {
                var words = Words_(pdf.GetPage(1));
                Assert.Contains("ic", words);
                Assert.Contains("Nam", words);
                Assert.DoesNotContain("Name", words);
            }
            // the bounds of the text at a point start at that text, not at the page's corner
            using (var editor = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                editor.OpenFile(source);
                Assert.InRange(editor.FindTextBounds(0, new PointF(60, 110)).Left, 50, 60);
            }
        }
    }
}
