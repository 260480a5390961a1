using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Bytescout.PDFExtractor;
using PdfSharp.Drawing;
using PDFCore.Converter;
using SelnoVo;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PigDocument = UglyToad.PdfPig.PdfDocument;

    // 001's OCR tools on a scanned page made here (printed words in a bitmap, the page an image only): make
    // searchable (node 18, SelnoVo.OcrSettingsControl over SearchablePdfMaker), make unsearchable (node 19,
    // SelnoVo.PropertiesMakeUnsearchable over PageRenderer2), find text with OCR on (ExtractorEngine as ExtractorPanel
    // sets it) and the filter preview (ExtractorEngine, the SDK family's TextExtractor, as MainForm.PreviewPreprocessedImage sets it).
    [Collection("PdfMainForm")]
    public class OcrToolsTests : IDisposable
    {
        private static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(PageRenderer3).Assembly.Location), "tessdata");

        private static readonly string[] Lines = { "Quarterly report shows steady growth", "Revenue increased in every region", "The board approved the new budget" };

        private readonly MainForm form;

        public OcrToolsTests()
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
            ExportSettings.OcrSettingsDescription = null;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static string Save(byte[] pdf)
        {
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, pdf);
            return path;
        }

        // A letter page scanned at 150 dpi: the lines in a 28-pixel font from (150, 150), one every 100 pixels, so
        // "Revenue" stands from (72, 120) in points; the page holds that image only (turned as asked).
        private static string ScannedPdf(RotateFlipType turn = RotateFlipType.RotateNoneFlipNone)
        {
            using (var scan = new Bitmap(1275, 1650, PixelFormat.Format32bppArgb))
            using (var png = new MemoryStream())
            {
                scan.SetResolution(150, 150);
                using (var graphics = Graphics.FromImage(scan))
                using (var font = new Font("DejaVu Sans", 28, GraphicsUnit.Pixel))
                {
                    graphics.Clear(Color.White);
                    for (int i = 0; i < Lines.Length; i++)
                        graphics.DrawString(Lines[i], font, Brushes.Black, 150, 150 + i * 100);
                }
                scan.RotateFlip(turn);
                scan.Save(png, ImageFormat.Png);
                png.Position = 0;
                var document = new PdfDocument();
                var page = document.AddPage();
                page.Width = XUnit.FromPoint(612);
                page.Height = XUnit.FromPoint(792);
                using (XGraphics graphics = XGraphics.FromPdfPage(page))
                using (XImage image = XImage.FromStream(png))
                    graphics.DrawImage(image, 0, 0, 612, 792);
                using (var pdf = new MemoryStream())
                {
                    document.Save(pdf, false);
                    return Save(pdf.ToArray());
                }
            }
        }

        private static string[] Words(string pdf)
        {
            using (var document = PigDocument.Open(pdf))
                return document.GetPages().SelectMany(page => page.GetWords()).Select(word => word.Text).ToArray();
        }

        // the first page drawn by PDFium at 72 dpi
        private static Bitmap Render(string pdf)
        {
            using (var document = new Document(new MemoryStream(File.ReadAllBytes(pdf)), false, false))
            {
                SizeF size = document.Raster.GetPageSize(0);
                var image = new Bitmap((int)size.Width, (int)size.Height, PixelFormat.Format32bppArgb);
                using (var graphics = Graphics.FromImage(image))
                    graphics.Clear(Color.White);
                document.Raster.Render(0, image, RectangleF.Empty, PageObjects.All, -1, 0);
                return image;
            }
        }

        // the mean difference of the two images' grey levels (0 to 255)
        private static double Difference(Bitmap a, Bitmap b)
        {
            Assert.Equal(a.Size, b.Size);
            double total = 0;
            for (int y = 0; y < a.Height; y += 2)
                for (int x = 0; x < a.Width; x += 2)
                    total += Math.Abs(a.GetPixel(x, y).GetBrightness() - b.GetPixel(x, y).GetBrightness()) * 255;
            return total / ((a.Height + 1) / 2 * ((a.Width + 1) / 2));
        }

        [Fact]
        public void MakeSearchableShowsTheWordsAndSavesThemAsAnInvisibleLayer()
        {
            string scan = ScannedPdf();
            form.OpenDocument(scan);
            Assert.Empty(Words(scan));
            using (var panel = new OcrSettingsControl(form))
            {
                // the panel's maker, with the program's data folder and the language picked in the panel
                var maker = (SearchablePdfMaker)panel.GetOcrProcessor();
                maker.OutputFolder = DataFolder;
                maker.OCRLanguage = "eng";

                // Execute: the page's recognized words, shown on the page in points from its top-left corner
                typeof(OcrSettingsControl).GetMethod("OnExecuteClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { panel, EventArgs.Empty });
                OcrWord revenue = form.TextBlocks.Single(word => word.Text == "Revenue");
                Assert.InRange(revenue.Left, 70, 76);
                Assert.InRange(revenue.Top, 118, 126);
                Assert.Equal(string.Join(" ", Lines), string.Join(" ", form.TextBlocks.Select(word => word.Text)));

                // Save, as its button does after the save dialog
                string output = Path.Combine(PdfTestFiles.Folder, "searchable.pdf");
                maker.Password = form.DocumentPassword;
                maker.LoadDocumentFromFile(form.DocumentPath);
                maker.Save(output, form.CurrentPageIndex);

                Assert.Equal(string.Join(" ", Lines).Split(' ').OrderBy(word => word), Words(output).OrderBy(word => word));
                using (var document = PigDocument.Open(output))
                {
                    var letter = document.GetPage(1).Letters.First(l => l.Value == "R");
                    Assert.InRange(letter.GlyphRectangle.Left, 66, 80);
                    Assert.InRange(792 - letter.GlyphRectangle.Top, 110, 132);
                }
                // the text is not drawn: the page looks as it did
                using (Bitmap before = Render(scan))
                using (Bitmap after = Render(output))
                    Assert.InRange(Difference(before, after), 0, 0.5);
                maker.OCRImagePreprocessingFilters.AddGammaCorrection(1.4);
            }
            // the panel keeps its settings (filters included) when its tool window closes, for the next time it opens
            using (var panel = new OcrSettingsControl(form))
                Assert.Equal(ImageProcessingFilterType.Gamma, ((SearchablePdfMaker)panel.GetOcrProcessor()).OCRImagePreprocessingFilters.Single().Type);
        }

        // A page scanned upside down: with rotation detection the page image is turned upright before OCR (libgdiplus
        // turns only 32-bit ARGB bitmaps, and OCR reads 24-bit ones), the words are placed on the upright page and
        // the saved page is turned to show it upright.
        [Fact]
        public void MakeSearchableTurnsAPageScannedUpsideDown()
        {
            form.OpenDocument(ScannedPdf(RotateFlipType.Rotate180FlipNone));
            using (var panel = new OcrSettingsControl(form))
            {
                var maker = (SearchablePdfMaker)panel.GetOcrProcessor();
                maker.OutputFolder = DataFolder;
                maker.OCRLanguage = "eng";
                maker.OCRDetectPageRotation = true;
                maker.LoadDocumentFromFile(form.DocumentPath);
                List<OcrWord> words = maker.RecognizeWords(0, out int rotation);
                Assert.Equal(180, rotation);
                Assert.Equal(string.Join(" ", Lines), string.Join(" ", words.Select(word => word.Text)));
                Assert.InRange(words.Single(word => word.Text == "Revenue").Top, 118, 126);

                string output = Path.Combine(PdfTestFiles.Folder, "turned.pdf");
                maker.Save(output, 0);
                Assert.Equal(string.Join(" ", Lines).Split(' ').OrderBy(word => word), Words(output).OrderBy(word => word));
                using (var document = PigDocument.Open(output))
                    Assert.Equal(180, document.GetPage(1).Rotation.Value);
            }
        }

        [Fact]
        public void MakeUnsearchableSavesThePagesAsImagesOnly()
        {
            string text = Save(LayoutEngineTests.MakePdf(graphics =>
            {
                XFont font = new XFont("DejaVu Sans", 24);
                graphics.DrawString("Confidential figures", font, XBrushes.Black, 72, 120);
                graphics.DrawRectangle(XBrushes.SteelBlue, 72, 200, 300, 100);
            }, null));
            form.OpenDocument(text);
            Assert.Equal(new[] { "Confidential", "figures" }, Words(text));
            string output = Path.Combine(PdfTestFiles.Folder, "unsearchable.pdf");
            // a start page stored in an earlier session gives way to the page 1 that the panel shows
            AppStartup.MainConfig.UnsearchablePDFPageFrom = 3;
            using (var panel = new PropertiesMakeUnsearchable(form))
            {
                Assert.Equal(0, AppStartup.MainConfig.UnsearchablePDFPageFrom);
                // the JPEG quality chosen is the one used
                var quality = PdfMainFormTests.Get<System.Windows.Forms.NumericUpDown>(panel, "nudImageQuality");
                quality.Value = 40;
                Assert.Equal(40, AppStartup.MainConfig.UnsearchablePDFJPEGQuality);
                quality.Value = 90;
                // a resolution typed over or cleared is not taken until it is a number
                var resolution = PdfMainFormTests.Get<System.Windows.Forms.ComboBox>(panel, "cbImageResolution");
                resolution.Text = "";
                Assert.Equal(300, AppStartup.MainConfig.UnsearchablePDFRenderingResolution);
                // the engine as the panel's button sets it (its settings' defaults: 300 dpi, PNG)
                Action makeUnsearchable = () =>
                {
                    using (var maker = new PageRenderer2(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
                    {
                        maker.Password = form.DocumentPassword;
                        maker.RenderingResolution = AppStartup.MainConfig.UnsearchablePDFRenderingResolution;
                        maker.ImageFormat = AppStartup.MainConfig.UnsearchablePDFImageFormat;
                        maker.JPEGQuality = AppStartup.MainConfig.UnsearchablePDFJPEGQuality;
                        maker.LoadDocumentFromFile(form.DocumentPath);
                        maker.Save(output, form.CurrentPageIndex);
                    }
                };
                // the evaluation copy refuses it
                Assert.Throws<ExtractionException>(makeUnsearchable);

                RegistrationInfo.Licensed = true;
                makeUnsearchable();
            }
            Assert.Empty(Words(output));
            using (var document = PigDocument.Open(output))
                Assert.Single(document.GetPage(1).GetImages());
            using (Bitmap before = Render(text))
            using (Bitmap after = Render(output))
                Assert.InRange(Difference(before, after), 0, 3);
        }

        [Fact]
        public void FindTextWithOcrFindsAWordOfTheScannedPage()
        {
            form.OpenDocument(ScannedPdf());
            // The data folder holds the language file also under the name that the extractor's check asks for: the
            // language's code with an extension that is a hidden string ("" without its key).
            string data = Path.Combine(PdfTestFiles.Folder, "tessdata");
            Directory.CreateDirectory(data);
            File.Copy(Path.Combine(DataFolder, "eng.traineddata"), Path.Combine(data, "eng.traineddata"));
            File.Copy(Path.Combine(DataFolder, "eng.traineddata"), Path.Combine(data, "eng"));
            using (var extractor = new TextExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                // as ExtractorPanel sets it for its search
                extractor.LoadDocumentFromFile(form.DocumentPath);
                extractor.ExtractInvisibleText = true;
                extractor.ExtractShadowLikeText = false;
                extractor.OCRLanguage = "eng";
                extractor.OCRResolution = 300;
                extractor.UseOcrDataFolder = true;
                extractor.TessdataPath = data;

                // with OCR off the page has no text
                Assert.False(extractor.Find(0, "budget", false));

                extractor.OCRMode = OCRMode.Auto;
                Assert.True(extractor.Find(0, "budget", false));
                RectangleF found = extractor.FoundText.Bounds;
                // "budget" ends the third line, drawn from y 168 points down to about 182
                Assert.InRange(found.Top, 164, 178);
                Assert.InRange(found.Bottom, 176, 192);
                Assert.InRange(found.Left, 230, 320);
            }
        }

        [Fact]
        public void FilterPreviewGivesThePageAfterTheFilters()
        {
            form.OpenDocument(ScannedPdf());
            using (var extractor = new TextExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                // as MainForm.PreviewPreprocessedImage sets it, with the filters of the filter editor: invert, then a
                // gamma of 2 (which darkens)
                extractor.Password = form.DocumentPassword;
                extractor.ReportProgress = false;
                extractor.ExtractImages = true;
                extractor.LoadDocumentFromFile(form.DocumentPath);
                extractor.OCRMode = ExportSettings.OcrMode;
                extractor.OCRResolution = 100;
                extractor.OCRImagePreprocessingFilters.AddRange(new List<ImageFilter>
                {
                    new ImageFilter(ImageProcessingFilterType.Invert, null),
                    new ImageFilter(ImageProcessingFilterType.Gamma, new GammaParams(2))
                });
                RegistrationInfo.Licensed = true;
                using (Bitmap image = extractor.RenderWatermarkedPage(form.CurrentPageIndex))
                {
                    // the page at 100 dpi: a black ground, the letters grey-white (inverted, then darkened)
                    Assert.Equal(new Size(850, 1100), image.Size);
                    Assert.Equal(Color.FromArgb(0, 0, 0), image.GetPixel(20, 20));
                    Assert.InRange(Enumerable.Range(100, 500).Max(x => image.GetPixel(x, 110).R), 150, 255);
                }
            }
        }
    }
}
