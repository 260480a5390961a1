using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PdfPage = PdfSharp.Pdf.PdfPage;

    // 001's engines that come in with the HTML page renderer: DocumentComparer (the text diff of two documents),
    // MultiFrameImage (the pages' images as frames) and the rules of PageRenderer4 that the HTML panel's job rests on.
    [Collection("PdfMainForm")]
    public class PdfEngines3Tests : IDisposable
    {
        public void Dispose()
        {
            RegistrationInfo.Licensed = false;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static string Pdf(Action<XGraphics> draw, Action<PdfDocument, PdfPage> edit = null, string rawContent = null)
        {
            PdfDocument document = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(LayoutEngineTests.MakePdf(draw, rawContent)), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
            edit?.Invoke(document, document.Pages[0]);
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            document.Save(path);
            return path;
        }

        private static Action<XGraphics> Lines(params string[] lines)
        {
            return graphics =>
            {
                XFont font = new XFont("DejaVu Sans", 12);
                for (int i = 0; i < lines.Length; i++)
                    graphics.DrawString(lines[i], font, XBrushes.Black, 50, 100 + 20 * i);
            };
        }

        // an image of one colour, as PDFsharp draws it from a PNG
        private static XImage Block(int width, int height, System.Drawing.Color color)
        {
            var bitmap = new System.Drawing.Bitmap(width, height);
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                graphics.Clear(color);
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        // an object of the document: a dictionary of the entries, with a stream when one is given
        private static PdfDictionary Add(PdfDocument document, string stream, params object[] entries)
        {
            var dictionary = new PdfDictionary(document);
            for (int i = 0; i < entries.Length; i += 2)
                dictionary.Elements[(string)entries[i]] = entries[i + 1] as PdfItem ?? new PdfName((string)entries[i + 1]);
            if (stream != null)
                dictionary.CreateStream(System.Text.Encoding.ASCII.GetBytes(stream));
            document.Internals.AddObject(dictionary);
            return dictionary;
        }

        private static PdfArray Numbers(PdfDocument document, params double[] values)
        {
            return new PdfArray(document, values.Select(value => (PdfItem)new PdfReal(value)).ToArray());
        }

        private static string Html(string pdf, Action<HtmlExtractor> setup)
        {
            string output = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".htm");
            using (var engine = new HtmlExtractor("", ""))
            {
                engine.ExtractionMode = Bytescout.PDF2HTML.HTMLExtractionMode.PlainHTML;
                setup(engine);
                engine.LoadDocumentFromFile(pdf);
                engine.SavePageToFile(0, output);
            }
            return File.ReadAllText(output);
        }

        [Fact]
        public void ComparerFindsTheChangedLine()
        {
            string old = Pdf(Lines("The first line stays", "The second line changes", "The third line stays"));
            string changed = Pdf(Lines("The first line stays", "The second line is new", "The third line stays"));
            var comparer = new DocumentComparer();
            // the evaluation copy refuses the comparison
            Assert.Throws<ExtractionException>(() => comparer.ComparePaths(old, changed));
            RegistrationInfo.Licensed = true;

            Assert.Equal(0m, comparer.ComparePaths(old, old));
            Assert.True(comparer.AreIdentical);

            Assert.True(comparer.ComparePaths(old, changed) > 0m);
            Assert.False(comparer.AreIdentical);
            var changes = comparer.CollectOutputLines(DocumentComparer.LineKinds.Deleted | DocumentComparer.LineKinds.Inserted);
            Assert.Contains(changes, line => line.Kind == DocumentComparer.LineKinds.Deleted && line.Text.Contains("The second line changes"));
            Assert.Contains(changes, line => line.Kind == DocumentComparer.LineKinds.Inserted && line.Text.Contains("The second line is new"));
            Assert.DoesNotContain(changes, line => line.Text.Contains("stays"));
            string report = Path.Combine(PdfTestFiles.Folder, "diff.txt");
            comparer.SaveTextReport(report);
            string[] lines = File.ReadAllLines(report);
            Assert.Contains(lines, line => line.StartsWith("- ") && line.Contains("The second line changes"));
            Assert.Contains(lines, line => line.StartsWith("+ ") && line.Contains("The second line is new"));
        }

        // the colour in the middle of an image
        private static int Middle(byte[] image)
        {
            using (var bitmap = new System.Drawing.Bitmap(new MemoryStream(image)))
                return bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2).ToArgb();
        }

        [Fact]
        public void FramesAreThePagesImages()
        {
            string pdf = Pdf(graphics =>
            {
                graphics.DrawImage(Block(40, 20, System.Drawing.Color.Red), 100, 100, 80, 40);
                graphics.DrawImage(Block(10, 10, System.Drawing.Color.Blue), 300, 500, 50, 50);
            });
            using (var frames = new MultiFrameImage())
            {
                frames.LoadDocumentFromFile(pdf);
                // the evaluation copy refuses them (its message is a hidden string)
                Assert.Throws<ExtractionException>(() => frames.MoveFirst());
                RegistrationInfo.Licensed = true;

                Assert.True(frames.MoveFirst());
                Assert.Equal(2, frames.GetTotalSize());
                // the first frame: the red image where it stands (points from the page's top-left corner), at its own size
                Assert.Equal(new System.Drawing.RectangleF(100, 100, 80, 40), frames.GetBounds());
                using (var image = new System.Drawing.Bitmap(new MemoryStream(frames.GetBytes(ImageFormat.Png))))
                {
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());
                    Assert.Equal(40, image.Width);
                }
                Assert.True(frames.MoveNext());
                Assert.Equal(300f, frames.GetX());
                Assert.Equal(System.Drawing.Color.Blue.ToArgb(), Middle(frames.GetBytes(ImageFormat.Png)));
                Assert.False(frames.MoveNext());
                // going back to the first frame, by MoveFirst or by SelectFrame, gives the first frame's image again
                Assert.True(frames.MoveFirst());
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), Middle(frames.GetBytes(ImageFormat.Png)));
                Assert.True(frames.MoveNext());
                Assert.Equal(System.Drawing.Color.Blue.ToArgb(), Middle(frames.GetBytes(ImageFormat.Png)));
                Assert.True(frames.SelectFrame(0));
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), Middle(frames.GetBytes(ImageFormat.Png)));

                // an extraction area keeps the images that reach into it
                frames.SetExtractionArea(280f, 480f, 100f, 100f);
                Assert.Equal(1, frames.GetFrameSize(0));
            }
        }

        [Fact]
        public void GlyphsStandWhereThePdfPutsThem()
        {
            string pdf = Pdf(graphics => graphics.DrawString("Hi", new XFont("DejaVu Sans", 20), XBrushes.Black, 100, 200));
            // each glyph on its own (high precision): at its place on the page scaled to the output width
            string html = Html(pdf, engine => { engine.HighPrecisionTextPositioning = true; engine.OutputPageWidth = 1190; });
            MatchCollection glyphs = Regex.Matches(html, @"<span class=""text"" style=""left:([\d.]+)px;top:([\d.]+)px;[^""]*"">(\w)</span>");
            Assert.Equal("Hi", string.Concat(glyphs.Cast<Match>().Select(match => match.Groups[3].Value)));
            double left = double.Parse(glyphs[0].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            double nextLeft = double.Parse(glyphs[1].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            double top = double.Parse(glyphs[0].Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(left, 199d, 201d);
            // the second glyph follows at the first one's advance (DejaVu Sans's H: 0.752 em, 30 px here)
            Assert.InRange(nextLeft - left, 29d, 31d);
            // the top of the text: the baseline (200 pt, 400 px) less the font's ascent
            Assert.InRange(top, 360d, 372d);
            Assert.Contains("font-size:40.0px;", html);
        }

        [Fact]
        public void LinkAnnotationIsALinkArea()
        {
            string pdf = Pdf(Lines("Some text"), (document, page) =>
            {
                page.AddWebLink(new PdfRectangle(new XRect(50, 600, 100, 20)), "http://example.com/a?b");
                page.AddWebLink(new PdfRectangle(new XRect(50, 500, 100, 20)), "javascript:alert(1)");
            });
            string html = Html(pdf, engine => engine.OutputPageWidth = 595);
            // the /Rect [50 600 150 620] at its place (top: 842 - 620) and size; the address as the title and the target
            Assert.Contains("<div class=\"annotation\" style=\"cursor:pointer;left:50.0px;top:222.0px;width:100.0px;height:20.0px;\" title=\"http://example.com/a?b\"", html);
            Assert.Contains("onclick=\"document.location='http\\u003a\\u002f\\u002fexample\\u002ecom\\u002fa\\u003fb';\"", html);
            // a script is no link
            Assert.Single(Regex.Matches(html, "class=\"annotation\"").Cast<Match>());
            Assert.DoesNotContain("alert", html);
            // links are not written when hyperlinks are not detected
            Assert.DoesNotContain("example.com", Html(pdf, engine => engine.DetectHyperLinks = false));
        }

        [Fact]
        public void AnnotationsShowTheirAppearance()
        {
            string pdf = Pdf(Lines("Some text"), (document, page) =>
            {
                PdfDictionary helvetica = Add(document, null, "/Type", "/Font", "/Subtype", "/Type1", "/BaseFont", "/Helvetica");
                PdfDictionary appearance = Add(document, "q 0 0 1 rg 0 0 100 30 re f Q BT /Helv 12 Tf 5 10 Td (Approved) Tj ET",
                    "/Type", "/XObject", "/Subtype", "/Form", "/BBox", Numbers(document, 0, 0, 100, 30),
                    "/Resources", Add(document, null, "/Font", Add(document, null, "/Helv", helvetica.Reference).Reference).Reference);
                PdfDictionary stamp = Add(document, null, "/Type", "/Annot", "/Subtype", "/Stamp", "/Rect", Numbers(document, 50, 600, 150, 630),
                    "/T", new PdfString("Reviewer"), "/Contents", new PdfString("Checked"), "/AP", Add(document, null, "/N", appearance.Reference).Reference);
                page.Elements["/Annots"] = new PdfArray(document, stamp.Reference);
            });
            string html = Html(pdf, engine => engine.OutputPageWidth = 595);
            // a stamp: its area with its title and contents, and the text of its appearance where the appearance puts it
            Assert.Contains("<div class=\"annotation\" style=\"left:50.0px;top:212.0px;width:100.0px;height:30.0px;\" title=\"Reviewer\r\n Checked\">", html);
            Match text = Regex.Match(html, @"<div class=""annotation"" style=""[^""]*left:([\d.]+)px;top:([\d.]+)px;[^""]*"">Approved</div>");
            Assert.True(text.Success, html);
            Assert.Equal("55.0", text.Groups[1].Value);
            Assert.InRange(double.Parse(text.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), 220d, 224d);
        }

        [Fact]
        public void FieldAndAnnotationTextIsEscaped()
        {
            string pdf = Pdf(Lines("Some text"), (document, page) =>
            {
                PdfDictionary field = Add(document, null, "/Type", "/Annot", "/Subtype", "/Widget", "/FT", "/Tx", "/Ff", new PdfInteger(4096), "/Rect", Numbers(document, 50, 700, 250, 720),
                    "/T", new PdfString("a\"b<i>"), "/V", new PdfString("<b>x</b>"), "/P", page.Reference);
                // a field whose widget is its kid
                PdfDictionary kid = Add(document, null, "/Type", "/Annot", "/Subtype", "/Widget", "/Rect", Numbers(document, 50, 640, 250, 690), "/P", page.Reference);
                PdfDictionary parent = Add(document, null, "/FT", "/Tx", "/T", new PdfString("p<q"),
                    "/V", new PdfString("<script>y</script>"), "/Kids", new PdfArray(document, kid.Reference));
                kid.Elements["/Parent"] = parent.Reference;
                PdfDictionary choice = Add(document, null, "/Type", "/Annot", "/Subtype", "/Widget", "/FT", "/Ch", "/Rect", Numbers(document, 50, 600, 250, 620),
                    "/T", new PdfString("c\"d"), "/Opt", new PdfArray(document, new PdfString("<i>one</i>"), new PdfString("two")), "/V", new PdfString("<i>one</i>"), "/P", page.Reference);
                PdfDictionary stamp = Add(document, null, "/Type", "/Annot", "/Subtype", "/Stamp", "/Rect", Numbers(document, 50, 500, 150, 530),
                    "/T", new PdfString("Say \"hi\""), "/Contents", new PdfString("<b>"));
                PdfDictionary check = Add(document, null, "/Type", "/Annot", "/Subtype", "/Widget", "/FT", "/Btn", "/Rect", Numbers(document, 50, 560, 70, 580),
                    "/T", new PdfString("Agree"), "/AS", new PdfName("/Yes"), "/P", page.Reference);
                page.Elements["/Annots"] = new PdfArray(document, field.Reference, kid.Reference, choice.Reference, stamp.Reference, check.Reference);
                document.Internals.Catalog.Elements["/AcroForm"] = Add(document, null, "/Fields", new PdfArray(document, field.Reference, parent.Reference, choice.Reference, check.Reference)).Reference;
            });
            string controls = Html(pdf, engine => engine.OutputPageWidth = 595);
            string texts = Html(pdf, engine => { engine.OutputPageWidth = 595; engine.ControlsAsText = true; });
            // the document's names, values, options and titles are text in the page: none of their markup is the page's
            foreach (string html in new[] { controls, texts })
            {
                Assert.DoesNotContain("<i>", html);
                Assert.DoesNotContain("<b>", html);
                Assert.DoesNotContain("<script>", html);
                Assert.Contains("title=\"Say &quot;hi&quot;\r\n &lt;b&gt;\"", html);
                Assert.Contains(" name=\"c&quot;d\">", html);
                // the chosen option is the one the field's value names
                Assert.Contains(" selected value=\"&lt;i&gt;one&lt;/i&gt;\">&lt;i&gt;one&lt;/i&gt;</option>", html);
            }
            Assert.Contains(" name=\"a&quot;b&lt;i&gt;\">&lt;b&gt;x&lt;/b&gt;</textarea>", controls);
            // a check box is named by its field's name, as the other controls are
            Assert.Contains(" name=\"Agree\" checked=", controls);
            Assert.Contains(" name=\"p&lt;q\">&lt;script&gt;y&lt;/script&gt;</textarea>", controls);
            Assert.Contains("\">&lt;b&gt;x&lt;/b&gt;</span>", texts);
            Assert.Contains("\">&lt;script&gt;y&lt;/script&gt;</span>", texts);
        }

        [Fact]
        public void Type3GlyphsAreTheirProceduresDrawings()
        {
            string pdf = Pdf(Lines("."), (document, page) =>
            {
                PdfDictionary square = Add(document, "1000 0 0 0 750 750 d1 0 0 750 750 re f");
                PdfDictionary font = Add(document, null, "/Type", "/Font", "/Subtype", "/Type3", "/FontBBox", Numbers(document, 0, 0, 750, 750),
                    "/FontMatrix", Numbers(document, 0.001, 0, 0, 0.001, 0, 0), "/CharProcs", Add(document, null, "/square", square.Reference).Reference,
                    "/Encoding", Add(document, null, "/Differences", new PdfArray(document, new PdfInteger(65), new PdfName("/square"))).Reference,
                    "/FirstChar", new PdfInteger(65), "/LastChar", new PdfInteger(65), "/Widths", Numbers(document, 1000), "/Resources", new PdfDictionary(document));
                page.Resources.Elements.GetDictionary("/Font").Elements["/T3"] = font.Reference;
                page.Contents.AppendContent().CreateStream(System.Text.Encoding.ASCII.GetBytes("BT /T3 20 Tf 100 500 Td (AA) Tj ET"));
            });
            string html = Html(pdf, engine => { engine.SaveImages = Bytescout.PDF2HTML.ImageHandling.Embed; engine.OutputPageWidth = 595; });
            // each glyph is its procedure's square (0.75 em of 20 pt) drawn as a vector image, one advance (20 pt) apart
            MatchCollection squares = Regex.Matches(html, @"<div class=""vector"" style=""left:([\d.]+)px;top:([\d.]+)px;[^""]*""><img width=""(\d+)"" height=""(\d+)""");
            Assert.Equal(new[] { "100.0", "120.0" }, squares.Cast<Match>().Select(match => match.Groups[1].Value).ToArray());
            Assert.All(squares.Cast<Match>(), match => Assert.Equal("327.0", match.Groups[2].Value));
            Assert.All(squares.Cast<Match>(), match => Assert.InRange(int.Parse(match.Groups[3].Value), 15, 16));
        }

        [Fact]
        public void ImagesAreEmbeddedOrSavedBesideTheHtml()
        {
            string pdf = Pdf(graphics => graphics.DrawImage(Block(40, 20, System.Drawing.Color.Red), 100, 100, 80, 40));
            string embedded = Html(pdf, engine => { engine.SaveImages = Bytescout.PDF2HTML.ImageHandling.Embed; engine.OutputPageWidth = 595; });
            Match data = Regex.Match(embedded, @"<img width=""80"" height=""40"" src=""data:image/png;base64,([^""]+)""");
            Assert.True(data.Success, embedded);
            using (var image = new System.Drawing.Bitmap(new MemoryStream(Convert.FromBase64String(data.Groups[1].Value))))
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());

            // as files: in a folder named after the document, beside the HTML
            string files = Html(pdf, engine => engine.SaveImages = Bytescout.PDF2HTML.ImageHandling.OuterFile);
            string folder = Path.Combine(PdfTestFiles.Folder, Path.GetFileNameWithoutExtension(pdf) + ".images");
            Assert.Single(Directory.GetFiles(folder, "0i*.png"));
            Assert.Contains("src=\"file:///" + Path.Combine(folder, "0i"), files);

            Assert.DoesNotContain("<img width", Html(pdf, engine => engine.SaveImages = Bytescout.PDF2HTML.ImageHandling.None));
        }

        [Fact]
        public void TextClipCutsTheImageAfterIt()
        {
            // "HI" drawn as a clip (render mode 7) in a standard font, then an image across it
            string content = "BT 7 Tr /FH 48 Tf 100 600 Td (HI) Tj ET q 200 0 0 100 100 560 cm BI /W 20 /H 10 /BPC 8 /CS /G ID "
                + new string('A', 200) + " EI Q";
            string pdf = Pdf(graphics => graphics.DrawString(".", new XFont("DejaVu Sans", 5), XBrushes.Black, 1, 1), rawContent: content);
            var document = new Document();
            document.Load(File.OpenRead(pdf), false);
            Func<bool, string> image = drawText =>
            {
                PageRenderer4 page = PageRenderer4.CreatePageRenderer(0, document, ImageUtils.ImageType.png);
                page.ImportImages = page.InlineImages = true;
                page.RenderTextObjects = drawText;
                return Regex.Match(page.RenderPageHtml(0), @"<img width=""(\d+)"" height=""(\d+)""").Value;
            };
            Assert.Equal("<img width=\"200\" height=\"100\"", image(false));
            // drawn with its glyphs (FreeType), the text's outline limits the image: a glyph high (the cap height of
            // 48 pt, 35 pt) and about as wide as "HI"
            Match clipped = Regex.Match(image(true), @"(\d+)"" height=""(\d+)");
            Assert.InRange(int.Parse(clipped.Groups[1].Value), 30, 60);
            Assert.InRange(int.Parse(clipped.Groups[2].Value), 30, 40);
            document.Dispose();
        }
    }
}
