using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    // 001's OCR engines (PageRenderer3 for Tesseract 4 and later data, ImageRecognizer for Tesseract 3 data) over
    // the data folder beside the program, and the text scaling of the searchable layer.
    public class OcrTests
    {
        private static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(PageRenderer3).Assembly.Location), "tessdata");

        private static readonly string[] Lines =
        {
            "Quarterly report shows steady growth",
            "Revenue increased in every region",
            "The board approved the new budget",
            "Customers praised the faster delivery",
            "Next meeting is planned for March",
        };

        // A scanned page at 150 dpi: the lines in a large font, one every 100 pixels from (100, 150).
        private static Bitmap Page()
        {
            var page = new Bitmap(1240, 1000, PixelFormat.Format24bppRgb);
            page.SetResolution(150, 150);
            using (var graphics = Graphics.FromImage(page))
            using (var font = new Font("DejaVu Sans", 28, GraphicsUnit.Pixel))
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < Lines.Length; i++)
                    graphics.DrawString(Lines[i], font, Brushes.Black, 100, 150 + i * 100);
            }
            return page;
        }

        [Fact]
        public void EngineReadsTheWordsOfAPageWithTheirBoxes()
        {
            using (var engine = new PageRenderer3(DataFolder, false))
            using (var page = Page())
            {
                OcrResultItem[] words = engine.Recognize(page, "eng");

                Assert.Equal(string.Join(" ", Lines), string.Join(" ", words.Select(word => word.Text)));
                Assert.All(words, word => Assert.True(word.Confidence > 80, word.Text + " " + word.Confidence));
                // "Revenue" starts the second line, drawn from (100, 250) with letters 20 to 28 pixels high
                Rectangle box = words.Single(word => word.Text == "Revenue").Bounds;
                Assert.InRange(box.X, 98, 110);
                Assert.InRange(box.Y, 250, 262);
                Assert.InRange(box.Height, 18, 32);
                Assert.InRange(box.Width, 100, 130);
            }
        }

        // Both engines find how the page is turned: Rotated90 for a page turned a quarter clockwise, which
        // the callers turn back a quarter counter-clockwise; Rotated270 (Tesseract's PageLeft) PageRenderer3 checks
        // again against the words; a page turned enough to rotate has a confidence of at least 5.
        [Theory]
        [InlineData(RotateFlipType.Rotate90FlipNone, (int)Orientation2.Rotated90)]
        [InlineData(RotateFlipType.Rotate270FlipNone, (int)Orientation2.Rotated270)]
        public void EnginesFindTheTurnOfThePage(RotateFlipType turn, int expected)
        {
            // (libgdiplus turns only 32-bit ARGB bitmaps)
            using (var upright = Page())
            using (var page = new Bitmap(upright))
            {
                page.RotateFlip(turn);
                foreach (IPageRenderer engine in new IPageRenderer[] { new PageRenderer3(DataFolder, false), new ImageRecognizer(DataFolder) })
                    using (engine)
                    {
                        engine.DetectOrientation(page, DataFolder, "eng", out Orientation2 orientation, out float confidence);
                        Assert.Equal((Orientation2)expected, orientation);
                        Assert.True(confidence >= 5f, engine + " " + confidence);
                    }
            }
        }

        // A blank page has no words and no orientation to find (the engines answer upright, confidence 20);
        // a language with no data file stops the engine.
        [Fact]
        public void EnginesOnABlankPageAndAMissingLanguage()
        {
            using (var page = new Bitmap(800, 600, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(page))
                    graphics.Clear(Color.White);
                foreach (IPageRenderer engine in new IPageRenderer[] { new PageRenderer3(DataFolder, false), new ImageRecognizer(DataFolder) })
                    using (engine)
                    {
                        Assert.Empty(engine.Recognize(page, "eng"));
                        engine.DetectOrientation(page, DataFolder, "eng", out Orientation2 orientation, out float confidence);
                        Assert.Equal(Orientation2.PageUp, orientation);
                        Assert.Equal(20f, confidence);
                    }
                using (var engine = new PageRenderer3(DataFolder, false))
                    Assert.Throws<Tesseract4.TesseractException>(() => engine.Recognize(page, "xyz"));
            }
        }

        // The invisible text of a searchable page is stretched to the width of the word's box.
        [Fact]
        public void TextScalingFitsTheWordToItsBox()
        {
            var font = new PdfFont(Bytescout.PDF.StandardFonts.Helvetica, 20f);
            float width = font.GetTextWidth("growth");
            Assert.InRange(width, 40f, 90f);
            Assert.Equal(150f, TextScaling.GetHorizontalScale(font, width * 1.5f, "growth"), 2);
            Assert.Equal(100f, TextScaling.GetHorizontalScale(font, 30f, ""), 2);
        }
    }
}
