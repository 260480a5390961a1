using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using XGraphics = PdfSharp.Drawing.XGraphics;
    using XPen = PdfSharp.Drawing.XPen;
    using XColors = PdfSharp.Drawing.XColors;

    // 001's line extractor (SelnoVo.LineExtractor, an engine with no tool): the ruling lines of a rendered page.
    public class LineExtractorTests : IDisposable
    {
        public void Dispose()
        {
            RegistrationInfo.Licensed = false;
        }

        // one page with two horizontal rulings (y 100 and 200, x 50 to 450) and two vertical ones (x 100 and 300,
        // y 50 to 250), 2 points thick
        private static MemoryStream Pdf()
        {
            PdfDocument document = new PdfDocument();
            using (XGraphics graphics = XGraphics.FromPdfPage(document.AddPage()))
            {
                XPen pen = new XPen(XColors.Black, 2);
                graphics.DrawLine(pen, 50, 100, 450, 100);
                graphics.DrawLine(pen, 50, 200, 450, 200);
                graphics.DrawLine(pen, 100, 50, 100, 250);
                graphics.DrawLine(pen, 300, 50, 300, 250);
            }
            MemoryStream stream = new MemoryStream();
            document.Save(stream, false);
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void FindsTheRulingLinesOfThePage()
        {
            using (var extractor = new SelnoVo.LineExtractor())
            {
                extractor.LoadDocumentFromStream(Pdf());
                Assert.Throws<ExtractionException>(() => extractor.ExtractPaths(0, PathMode.All));

                RegistrationInfo.Licensed = true;
                Placement[] lines = extractor.ExtractPaths(0, PathMode.All).Cast<Placement>().OrderBy(line => line.Source)
                    .ThenBy(line => line.Start.X + line.Start.Y).ToArray();
                Assert.Equal(new[] { CaptureState.UnitsLine, CaptureState.UnitsLine, CaptureState.DivideUnitsLine, CaptureState.DivideUnitsLine },
                    lines.Select(line => line.Source).ToArray());
                float[][] expected = { new float[] { 50, 100, 450, 100 }, new float[] { 50, 200, 450, 200 }, new float[] { 100, 50, 100, 250 }, new float[] { 300, 50, 300, 250 } };
                for (int i = 0; i < 4; i++)
                {
                    Assert.InRange(lines[i].Start.X, expected[i][0] - 1.5f, expected[i][0] + 1.5f);
                    Assert.InRange(lines[i].Start.Y, expected[i][1] - 1.5f, expected[i][1] + 1.5f);
                    Assert.InRange(lines[i].End.X, expected[i][2] - 1.5f, expected[i][2] + 1.5f);
                    Assert.InRange(lines[i].End.Y, expected[i][3] - 1.5f, expected[i][3] + 1.5f);
                    // the thickness
                    Assert.InRange(lines[i].Angle, 1.5f, 2.5f);
                }
                Assert.All(extractor.ExtractPaths(0, PathMode.CrossUnitsOutlines).Cast<Placement>(), line => Assert.Equal(CaptureState.DivideUnitsLine, line.Source));
            }
        }

        [Fact]
        public void RefusesAMissingDocumentAndAPageOutside()
        {
            RegistrationInfo.Licensed = true;
            using (var extractor = new SelnoVo.LineExtractor())
            {
                Assert.Throws<ExtractionException>(() => extractor.ExtractPaths(0, PathMode.All));
                extractor.LoadDocumentFromStream(Pdf());
                Assert.Throws<IndexOutOfRangeException>(() => extractor.ExtractPaths(1, PathMode.All));
            }
        }
    }
}
