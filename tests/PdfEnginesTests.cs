using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    using PdfDocument = PdfSharp.Pdf.PdfDocument;
    using PdfReader = PdfSharp.Pdf.IO.PdfReader;
    using PdfDocumentOpenMode = PdfSharp.Pdf.IO.PdfDocumentOpenMode;
    using XGraphics = PdfSharp.Drawing.XGraphics;
    using XImage = PdfSharp.Drawing.XImage;

    // 001's engines with no tool: the page rotator, the decryptor and the image lister (ResourceArchive),
    // and the keyword rule of the extractor's patterns.
    public class PdfEnginesTests : IDisposable
    {
        public void Dispose()
        {
            RegistrationInfo.Licensed = false;
        }

        // A document of pages with the given /Rotate entries, optionally encrypted.
        private static MemoryStream Pages(int[] rotations, Action<PdfDocument> secure = null)
        {
            FontResolver.Install();
            var document = new PdfDocument();
            foreach (int rotation in rotations)
                document.AddPage().Rotate = rotation;
            secure?.Invoke(document);
            var stream = new MemoryStream();
            document.Save(stream, false);
            return stream;
        }

        private static int[] RotationsOf(MemoryStream output)
        {
            using (var document = PdfReader.Open(new MemoryStream(output.ToArray()), PdfDocumentOpenMode.Import))
                return document.Pages.Cast<PdfSharp.Pdf.PdfPage>().Select(page => page.Rotate).ToArray();
        }

        private static void Protect(PdfDocument document, bool permitAssemble)
        {
            document.SecuritySettings.UserPassword = "user";
            document.SecuritySettings.OwnerPassword = "owner";
            document.SecuritySettings.PermitAssembleDocument = permitAssemble;
        }

        [Fact]
        public void RotatorTurnsEveryPageFromItsOwnRotation()
        {
            RegistrationInfo.Licensed = true;
            var output = new MemoryStream();
            using (var rotator = new PdfPageRotator())
                rotator.RotateStream(Pages(new[] { 0, 90, 270 }), output, RotationAngle.Deg90);
            Assert.Equal(new[] { 90, 180, 0 }, RotationsOf(output));
        }

        [Fact]
        public void RotatorTurnsOnlyTheListedPages()
        {
            RegistrationInfo.Licensed = true;
            var output = new MemoryStream();
            using (var rotator = new PdfPageRotator())
                rotator.RotateStream(Pages(new[] { 0, 90, 0 }), output, new List<PdfPageRotator.RotationEntry>
                {
                    new PdfPageRotator.RotationEntry(1, RotationAngle.Deg270),
                    new PdfPageRotator.RotationEntry(2, RotationAngle.Deg180)
                });
            Assert.Equal(new[] { 0, 0, 180 }, RotationsOf(output));
        }

        [Fact]
        public void RotatorChecksTheOwnersPermissionUnlessTold()
        {
            RegistrationInfo.Licensed = true;
            MemoryStream locked = Pages(new[] { 0 }, document => Protect(document, false));
            using (var rotator = new PdfPageRotator())
            {
                rotator.PasswordRequired += (object sender, string name, ref string password) => password = "user";
                Assert.Throws<ExtractionException>(() => rotator.RotateStream(locked, new MemoryStream(), RotationAngle.Deg180));
                rotator.CheckPermissions = false;
                var output = new MemoryStream();
                rotator.RotateStream(locked, output, RotationAngle.Deg180);
                Assert.Equal(new[] { 180 }, RotationsOf(output));
            }
        }

        [Fact]
        public void DecryptorWritesThePlainDocument()
        {
            RegistrationInfo.Licensed = true;
            var output = new MemoryStream();
            using (var decryptor = new PdfDecryptor())
            {
                decryptor.PasswordRequested += (object sender, string name, ref string password) => password = "owner";
                decryptor.Decrypt(Pages(new[] { 0, 90 }, document => Protect(document, true)), output);
            }
            using (var plain = UglyToad.PdfPig.PdfDocument.Open(output.ToArray()))
            {
                Assert.False(plain.IsEncrypted);
                Assert.Equal(2, plain.NumberOfPages);
            }
        }

        [Fact]
        public void DecryptorRefusesWithoutThePasswordOrTheAssemblePermission()
        {
            RegistrationInfo.Licensed = true;
            using (var decryptor = new PdfDecryptor())
            {
                Assert.Throws<ExtractionException>(() => decryptor.Decrypt(Pages(new[] { 0 }, document => Protect(document, true)), new MemoryStream()));
                decryptor.PasswordRequested += (object sender, string name, ref string password) => password = "owner";
                Assert.Throws<ExtractionException>(() => decryptor.Decrypt(Pages(new[] { 0 }, document => Protect(document, false)), new MemoryStream()));
            }
        }

        [Fact]
        public void EvaluationCopyRefusesRotationAndDecryption()
        {
            using (var rotator = new PdfPageRotator())
                Assert.Throws<ExtractionException>(() => rotator.RotateStream(Pages(new[] { 0 }), new MemoryStream(), RotationAngle.Deg90));
            using (var decryptor = new PdfDecryptor())
                Assert.Throws<ExtractionException>(() => decryptor.Decrypt(Pages(new[] { 0 }), new MemoryStream()));
        }

        // One page that draws a 40 x 20 red PNG image and a 30 x 30 JPEG image.
        private static MemoryStream Images()
        {
            var document = new PdfDocument();
            var page = document.AddPage();
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
            {
                graphics.DrawImage(XImage.FromStream(Picture(40, 20, ImageFormat.Png)), 72, 72, 80, 40);
                graphics.DrawImage(XImage.FromStream(Picture(30, 30, ImageFormat.Jpeg)), 200, 300, 30, 30);
            }
            var stream = new MemoryStream();
            document.Save(stream, false);
            return stream;
        }

        private static MemoryStream Picture(int width, int height, ImageFormat format)
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.Red);
                bitmap.Save(stream, format);
            }
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void ResourceArchiveListsAndSavesTheImages()
        {
            RegistrationInfo.Licensed = true;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var archive = new ResourceArchive())
            {
                archive.LoadDocumentFromStream(Images());
                Assert.Equal(2, archive.EntryCount);
                EntryInfo png = archive.GetEntryInfo(0);
                Assert.Equal(new object[] { "png", 40, 20, 0, 72f, 80f }, new object[] { png.format, png.width, png.height, png.pageIndex, png.left, png.scaleX });
                Assert.Equal("I1", archive.GetEntryName(1));
                Assert.True(archive.SaveEntryToFile(0, file));
                var jpeg = new MemoryStream();
                archive.WriteEntryToStream(1, jpeg);
                jpeg.Position = 0;
                using (var image = Image.FromStream(jpeg))
                    Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                Assert.Throws<ExtractionException>(() => archive.GetEntryInfo(2));
            }
            using (var saved = new Bitmap(file))
                Assert.Equal(new Size(40, 20), saved.Size);
            File.Delete(file);
        }

        [Fact]
        public void ResourceArchiveOfTheEvaluationCopyWritesTheTrialImage()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var archive = new ResourceArchive())
            {
                archive.LoadDocumentFromStream(Images());
                archive.SaveEntryToFile(0, file);
            }
            using (var saved = new Bitmap(file))
                Assert.Equal(new Size(500, 100), saved.Size);
            File.Delete(file);
        }

        [Fact]
        public void PatternRuleNeedsAllOrAnyKeyword()
        {
            const string text = "Invoice 2041 from ACME, total due";
            Assert.True(new PatternRule(MatchType.And, new[] { "acme", "/total\\s+due/" }, false).Matches(text, out int first));
            Assert.Equal(text.IndexOf("ACME"), first);
            Assert.False(new PatternRule(MatchType.And, new[] { "acme", "receipt" }, false).Matches(text, out first));
            Assert.Equal(-1, first);
            Assert.True(new PatternRule(MatchType.Or, new[] { "receipt", "/INV\\w+/i" }, true).Matches(text, out first));
            Assert.Equal(0, first);
            Assert.False(new PatternRule(MatchType.Or, new[] { "acme" }, true).Matches(text, out first));
        }
    }
}
