using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using Bytescout.PDFRenderer;
using PdfSharp.Drawing;
using SelnoVo;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;

    // 001's page rendering tools: print, raster and TIFF export (PdfExportOptionsControl over PdfImageExporter),
    // vector export (ExportPanel2 over PageRenderer), image extraction (ExtractionOptionsPanel over
    // PageRenderer2), split (ExportPanel3 over PageSplitter) and stamp (PropertiesUtilityStamper over
    // MultiPageImageWriter).
    [Collection("PdfMainForm")]
    public class PdfRenderingToolsTests : IDisposable
    {
        private readonly MainForm form;

        public PdfRenderingToolsTests()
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
            ExportSettings.Resolution = 300;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static object Call(object target, string name, params object[] arguments)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
        }

        // Runs the action and answers the first modal window it shows.
        private static void Answer(Action action, Action<Form> answer)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Modal);
                if (shown != null)
                {
                    timer.Stop();
                    answer(shown);
                }
            };
            timer.Start();
            action();
            timer.Dispose();
        }

        private static string Output(string name)
        {
            return Path.Combine(PdfTestFiles.Folder, name);
        }

        // Two pages of 300 x 200 points: a black text line at the top, a blue bar (20..280 x 120..180) under it;
        // on the first page two images (red 40 x 20 px at 20,20 drawn 80 x 40 pt; green at 150,20), one on the
        // second.
        private static string TwoPages()
        {
            FontResolver.Install();
            var document = new PdfDocument();
            for (int i = 0; i < 2; i++)
            {
                var page = document.AddPage();
                page.Width = XUnit.FromPoint(300);
                page.Height = XUnit.FromPoint(200);
                using (XGraphics graphics = XGraphics.FromPdfPage(page))
                {
                    graphics.DrawString("Page " + (i + 1) + " MMMMMMMM", new XFont("Arial", 24), XBrushes.Black, 20, 60);
                    graphics.DrawRectangle(XBrushes.Blue, 20, 120, 260, 60);
                    graphics.DrawImage(Picture(Color.Red), 20, 20, 80, 40);
                    if (i == 0)
                        graphics.DrawImage(Picture(Color.Green), 150, 20, 80, 40);
                }
            }
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Output(Guid.NewGuid().ToString("N") + ".pdf");
            document.Save(path);
            return path;
        }

        private static XImage Picture(Color color)
        {
            using (var bitmap = new Bitmap(40, 20))
            using (var stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                return XImage.FromStream(new MemoryStream(stream.ToArray()));
            }
        }

        private static PdfImageExporter OpenExporter(string path)
        {
            var exporter = new PdfImageExporter(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel);
            exporter.OpenFile(path);
            return exporter;
        }

        private static bool IsBlank(Bitmap image)
        {
            for (int y = 0; y < image.Height; y += 2)
                for (int x = 0; x < image.Width; x += 2)
                    if (image.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                        return false;
            return true;
        }

        [Fact]
        public void PrintShowsTheRenderedPageOnlyWhenLicensed()
        {
            form.OpenDocument(TwoPages());
            Bitmap[] printed = new Bitmap[2];
            for (int i = 0; i < 2; i++)
            {
                RegistrationInfo.Licensed = i == 1;
                printed[i] = new Bitmap(300, 200);
                using (Graphics graphics = Graphics.FromImage(printed[i]))
                {
                    graphics.Clear(Color.White);
                    var page = new PrintPageEventArgs(graphics, new Rectangle(0, 0, 300, 200), new Rectangle(0, 0, 300, 200), null);
                    typeof(MainForm).GetField("printPageIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 0);
                    Call(form, "OnPrintPage", form, page);
                    Assert.True(page.HasMorePages);
                }
            }

            Assert.True(IsBlank(printed[0]));
            Assert.False(IsBlank(printed[1]));
            Assert.Equal(Color.Blue.ToArgb(), printed[1].GetPixel(150, 150).ToArgb());
        }

        [Fact]
        public void RasterPanelSavesAPageAsPngAndThePagesAsOneTiff()
        {
            string path = TwoPages(), png = Output("page.png"), tiff = Output("pages.tif");
            RegistrationInfo.Licensed = true;
            var options = new RenderingOptions();
            using (var exporter = OpenExporter(path))
            {
                exporter.Export(png, OutputFormat.PNG, 0, 144f, options);
                exporter.ExportPages(tiff, 0, 1, 72f, options);
            }

            using (var image = new Bitmap(png))
            {
                Assert.Equal(new Size(600, 400), image.Size);
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(300, 300).ToArgb());
            }
            using (Tiff pages = Tiff.Open(tiff, "r"))
            {
                Assert.Equal(2, pages.NumberOfDirectories());
                for (short i = 0; i < 2; i++)
                {
                    pages.SetDirectory(i);
                    Assert.Equal(300, pages.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                    Assert.Equal(200, pages.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                    Assert.Equal(Compression.LZW, (Compression)pages.GetField(TiffTag.COMPRESSION)[0].ToInt());
                    int[] raster = new int[300 * 200];
                    pages.ReadRGBAImageOriented(300, 200, raster, BitMiracle.LibTiff.Classic.Orientation.TOPLEFT);
                    Assert.Equal(255, Tiff.GetB(raster[150 * 300 + 150]));
                    Assert.Equal(0, Tiff.GetR(raster[150 * 300 + 150]));
                }
            }
        }

        [Fact]
        public void RasterPanelCopiesThePageAndPreviewsIt()
        {
            RegistrationInfo.Licensed = true;
            form.OpenDocument(TwoPages());
            ExportSettings.Resolution = 72;
            using (var panel = new PdfExportOptionsControl(form))
            {
                // Mono's clipboard says it holds an image but gives none back (Clipboard.GetImage is null)
                Clipboard.Clear();
                Assert.False(Clipboard.ContainsImage());
                Call(panel, "RunExport", ExportAction.CopyToClipboard);
                Assert.True(Clipboard.ContainsImage());

                Image shown = null;
                Answer(() => Call(panel, "RunExport", ExportAction.Preview), dialog =>
                {
                    shown = ((ImagePreviewForm)dialog).PreviewImage;
                    Assert.Equal(new Size(300, 200), shown.Size);
                    dialog.DialogResult = DialogResult.Cancel;
                });
                Assert.NotNull(shown);
            }
        }

        [Fact]
        public void RenderOptionsLeaveOutTextCurvesAndKeepTheSelectedArea()
        {
            string path = TwoPages();
            RegistrationInfo.Licensed = true;
            using (var exporter = OpenExporter(path))
            {
                var options = new RenderingOptions { RenderTextObjects = false, RenderImageObjects = false };
                using (var image = (Bitmap)exporter.RenderImage(0, 72f, options))
                {
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(30, 50).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(40, 30).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(150, 150).ToArgb());
                }
                options = new RenderingOptions { NightMode = true };
                using (var image = (Bitmap)exporter.RenderImage(0, 72f, options))
                {
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(290, 110).ToArgb());
                    Assert.Equal(Color.Yellow.ToArgb(), image.GetPixel(150, 150).ToArgb());
                }
                exporter.SetPageBounds(new RectangleF(20, 120, 100, 50));
                using (var image = (Bitmap)exporter.RenderImage(0, 144f))
                {
                    Assert.Equal(new Size(200, 100), image.Size);
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(5, 5).ToArgb());
                }
            }
        }

        [Fact]
        public void BlackAndWhiteOutputHasOnlyTwoColoursAndCcittTiffOneBit()
        {
            string path = TwoPages(), tiff = Output("fax.tif");
            RegistrationInfo.Licensed = true;
            using (var exporter = OpenExporter(path))
            {
                using (var image = (Bitmap)exporter.RenderImage(0, 72f, new RenderingOptions { ImageBitsPerPixel = ImageBitsPerPixel.BPP1 }))
                {
                    var colours = Enumerable.Range(0, image.Width * image.Height).Select(i => image.GetPixel(i % image.Width, i / image.Width).ToArgb()).Distinct().ToArray();
                    Assert.Equal(2, colours.Length);
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(150, 150).ToArgb());
                }
                exporter.ExportPages(tiff, 0, -1, 72f, new RenderingOptions { TIFFCompression = TIFFCompression.CCITT4 });
            }
            using (Tiff pages = Tiff.Open(tiff, "r"))
            {
                Assert.Equal(2, pages.NumberOfDirectories());
                Assert.Equal(1, pages.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt());
                Assert.Equal(Compression.CCITTFAX4, (Compression)pages.GetField(TiffTag.COMPRESSION)[0].ToInt());
            }
        }

        [Fact]
        public void RasterPanelKeepsItsRenderOptions()
        {
            using (var panel = new PdfExportOptionsControl(form))
            {
                var options = (RenderingOptions)panel.GetRenderOptions();
                options.TIFFCompression = TIFFCompression.CCITT3;
                options.RenderTextObjects = false;
                options.JPEGQuality = 55;
                panel.SaveSettingsToStore();
            }
            using (var panel = new PdfExportOptionsControl(form))
            {
                var options = (RenderingOptions)panel.GetRenderOptions();
                Assert.Equal(TIFFCompression.CCITT3, options.TIFFCompression);
                Assert.False(options.RenderTextObjects);
                Assert.Equal(55, options.JPEGQuality);
                panel.ResetRenderOptions();
            }
        }

        [Fact]
        public void VectorPanelWritesTheRenderedPageAsAMetafile()
        {
            string path = TwoPages();
            byte[][] written = new byte[2][];
            for (int i = 0; i < 2; i++)
            {
                RegistrationInfo.Licensed = i == 1;
                using (var renderer = new PageRenderer(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel))
                {
                    renderer.OpenFile(path);
                    renderer.RenderPageToFile(Output("page.emf"), 1, 72f);
                }
                written[i] = File.ReadAllBytes(Output("page.emf"));
            }

            foreach (byte[] metafile in written)
            {
                Assert.Equal(1, BitConverter.ToInt32(metafile, 0));
                Assert.Equal(0x464D4520, BitConverter.ToInt32(metafile, 40));
                Assert.Equal(metafile.Length, BitConverter.ToInt32(metafile, 48));
                Assert.Equal(81, BitConverter.ToInt32(metafile, 88));
                Assert.Equal(300, BitConverter.ToInt32(metafile, 88 + 40));
            }
            // the bits of the picture: the trial's are all white, the licensed page's are not
            Assert.All(written[0].Skip(88 + 120).Take(300 * 3 * 200), b => Assert.Equal(255, b));
            Assert.Contains(written[1].Skip(88 + 120).Take(300 * 3 * 200), b => b != 255);
        }

        [Fact]
        public void ImagesPanelWritesEachPagesImagesIntoAnArchive()
        {
            string path = TwoPages(), zip = Output("images.zip");
            using (var extractor = new PageRenderer2(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel) { RenderingResolution = 144 })
            {
                extractor.LoadDocumentFromFile(path);
                extractor.ExtractImagesAsZip(zip, 0, 1);
            }

            using (var archive = new ZipArchive(File.OpenRead(zip)))
            {
                Assert.Equal(new[] { "page1_image1.png", "page1_image2.png", "page2_image1.png" }, archive.Entries.Select(entry => entry.FullName).OrderBy(name => name).ToArray());
                using (Stream entry = archive.GetEntry("page1_image2.png").Open())
                using (var image = new Bitmap(entry))
                {
                    Assert.Equal(new Size(160, 80), image.Size);
                    Assert.Equal(Color.Green.ToArgb(), image.GetPixel(80, 40).ToArgb());
                }
            }
        }

        [Fact]
        public void SplitPanelCountsThePagesOfTheFileChosen()
        {
            using (var splitter = new PageSplitter(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
                Assert.Equal(2, splitter.CountPagesInFile(TwoPages()));
        }

        [Fact]
        public void SplitPanelReopensWithTheStoredEndPages()
        {
            ExportSettings.SplitPageCount = 5;
            ExportSettings.ExtractToPage = 4;
            ExportSettings.RemoveToPage = 3;
            try
            {
                using (var panel = new ExportPanel3(form))
                {
                    var field = (Func<string, NumericUpDown>)(name => (NumericUpDown)typeof(ExportPanel3).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel));
                    Assert.Equal(4, field("extractToNumeric").Value);
                    Assert.Equal(3, field("removeToNumeric").Value);
                }
            }
            finally
            {
                ExportSettings.SplitPageCount = ExportSettings.ExtractToPage = ExportSettings.RemoveToPage = 1;
            }
        }

        [Fact]
        public void StampOptionsDoWhatTheirLabelsSay()
        {
            bool stored = ExportSettings.StampCurrentPageOnly;
            try
            {
                using (var panel = new PropertiesUtilityStamper(form))
                {
                    RadioButton[] options = panel.Controls.Find("optAllPages", true).Concat(panel.Controls.Find("optSpecificPages", true)).Cast<RadioButton>().ToArray();
                    options.Single(option => option.Text == "Stamp only current page").PerformClick();
                    Assert.True(ExportSettings.StampCurrentPageOnly);
                    options.Single(option => option.Text == "Stamp from page(s):").PerformClick();
                    Assert.False(ExportSettings.StampCurrentPageOnly);
                }
            }
            finally
            {
                ExportSettings.StampCurrentPageOnly = stored;
            }
        }

        [Fact]
        public void StampPlacesTheImageOnTheChosenPagesOnlyWhenLicensed()
        {
            string path = TwoPages(), stamp = Output("stamp.png"), stamped = Output("stamped.pdf");
            using (var image = new Bitmap(20, 20))
                image.Save(stamp, ImageFormat.Png);
            using (var stamper = new MultiPageImageWriter("demo", "demo"))
            {
                Assert.Throws<ExtractionException>(() => stamper.PlaceImages(path, stamped, stamp, new RectangleF(200, 150, 50, 30), 1, 1));
                RegistrationInfo.Licensed = true;
                stamper.PlaceImages(path, stamped, stamp, new RectangleF(200, 150, 50, 30), 1, 1);
            }

            using (var result = UglyToad.PdfPig.PdfDocument.Open(stamped))
            {
                Assert.Equal(new[] { 2, 2 }, result.GetPages().Select(page => page.GetImages().Count()).ToArray());
                var placed = result.GetPage(2).GetImages().Select(image => image.Bounds).Single(bounds => bounds.Width == 50);
                Assert.Equal(200, placed.Left, 1);
                Assert.Equal(200 - 150 - 30, placed.Bottom, 1);
            }
        }
    }
}
