using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SharpDocument = PdfSharp.Pdf.PdfDocument;
using SelnoVo;
using Xunit;

namespace Tests
{
    // 001's document tools: document info (PdfInfoView), merge (FileListControl over PdfMerger) and XFA
    // export (XfaExportPanel over XfaContentIndex).
    [Collection("PdfMainForm")]
    public class PdfDocumentToolsTests : IDisposable
    {
        private readonly MainForm form;

        public PdfDocumentToolsTests()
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
            ExportSettings.FileNames.Clear();
            ExportSettings.BookmarkTitles.Clear();
            ExportSettings.KeepBookmarks = false;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        private static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void InfoPanelShowsTheOpenDocumentsInformation()
        {
            string path = PdfToolFiles.Make("Quarterly report", "Report Writer 7", "one", "two");
            form.OpenDocument(path);

            using (var panel = new PdfInfoView(form))
            {
                string text = Get<RichTextBox>(panel, "info").Text;
                Assert.Contains("Quarterly report", text);
                Assert.Contains("Report Writer 7", text);
                Assert.Contains(new FileInfo(path).Length.ToString(), text);
            }
        }

        [Fact]
        public void MergeJoinsThePagesInOrderWithABookmarkPerFile()
        {
            string first = PdfToolFiles.Make("First", "p", "A1", "A2");
            string second = PdfToolFiles.Make("Second", "p", "B1");
            string output = Path.Combine(PdfTestFiles.Folder, "merged.pdf");
            ExportSettings.FileNames.AddRange(new[] { first, second });
            ExportSettings.KeepBookmarks = true;

            using (var panel = new FileListControl(form))
            using (var merger = new PdfMerger(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                typeof(FileListControl).GetMethod("ConfigureMerger", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { merger });
                merger.MergeFiles(ExportSettings.FileNames.ToArray(), output);
            }

            using (var merged = UglyToad.PdfPig.PdfDocument.Open(output))
            {
                Assert.Equal(new[] { "A1", "A2", "B1" }, merged.GetPages().Select(page => page.Text).ToArray());
                Assert.True(merged.TryGetBookmarks(out var bookmarks));
                Assert.Equal(new[] { Path.GetFileNameWithoutExtension(first), Path.GetFileNameWithoutExtension(second) },
                    bookmarks.Roots.Select(node => node.Title).ToArray());
                Assert.Equal(new[] { 1, 3 }, bookmarks.Roots.Select(node => ((UglyToad.PdfPig.Outline.DocumentBookmarkNode)node).PageNumber).ToArray());
            }
        }

        [Fact]
        public void MergeAsksForThePasswordOfAnEncryptedFile()
        {
            string output = Path.Combine(PdfTestFiles.Folder, "merged.pdf");
            using (var merger = new PdfMerger(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                var asked = new List<string>();
                merger.PasswordRequested += (object sender, string fileName, ref string password) => { asked.Add(fileName); password = "secret"; };
                string encrypted = PdfTestFiles.Encrypted();
                merger.MergeFiles(new[] { PdfToolFiles.Make("t", "p", "A1"), encrypted }, output);
                Assert.Equal(new[] { encrypted }, asked);
            }
            using (var merged = UglyToad.PdfPig.PdfDocument.Open(output))
            {
                Assert.Equal(2, merged.NumberOfPages);
            }
        }

        [Fact]
        public void MergeRefusesBookmarkTitlesThatDoNotMatchTheFiles()
        {
            using (var merger = new PdfMerger(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel) { KeepBookmarks = true, BookmarkTitles = new[] { "only one" } })
            {
                Assert.Throws<ExtractionException>(() => merger.MergeFiles(new[] { PdfToolFiles.Make("t", "p", "A1"), PdfToolFiles.Make("t", "p", "B1") },
                    Path.Combine(PdfTestFiles.Folder, "merged.pdf")));
            }
        }

        [Fact]
        public void XfaExportWritesEachPacketOfTheForm()
        {
            RegistrationInfo.Licensed = true;
            // a section of a kind that has no name of its own is counted and not saved
            string path = PdfToolFiles.MakeXfa(("preamble", "<xdp:xdp>"), ("template", "<template/>"), ("sourceSet", "<sourceSet/>"), ("datasets", "<xfa:datasets/>"), ("postamble", "</xdp:xdp>"));
            form.OpenDocument(path);
            string folder = Path.Combine(PdfTestFiles.Folder, "xfa");
            Directory.CreateDirectory(folder);

            using (var panel = new XfaExportPanel(form))
            {
                Assert.StartsWith("Found: 5 ", Get<Label>(panel, "infoLabel").Text);
            }
            // the save button's loop, after the folder is picked
            using (var extractor = new XfaContentIndex(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                extractor.LoadDocumentFromFile(path);
                foreach (XFAFormContentType type in Enum.GetValues(typeof(XFAFormContentType)))
                    for (int i = 0; i < extractor.CountFields(type); i++)
                        extractor.MatchesText(type, i, Path.Combine(folder, type + i.ToString() + ".xsl"));
            }

            Assert.Equal(new[] { "Datasets0.xsl", "Postamble0.xsl", "Preamble0.xsl", "Template0.xsl" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray());
            Assert.Equal("<template/>", File.ReadAllText(Path.Combine(folder, "Template0.xsl")));
        }

        [Fact]
        public void EvaluationCopyRefusesTheXfaExport()
        {
            string path = PdfToolFiles.MakeXfa(("template", "<template/>"));
            using (var extractor = new XfaContentIndex(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                var refused = Assert.Throws<DocumentLoadingException>(() => extractor.LoadDocumentFromFile(path));
                Assert.IsType<ExtractionException>(refused.InnerException);
            }
        }
    }

    // PDFs made with PDFsharp: text pages with a title and producer, and an XFA form.
    internal static class PdfToolFiles
    {
        internal static string Make(string title, string producer, params string[] pages)
        {
            FontResolver.Install();
            var document = new SharpDocument();
            document.Info.Title = title;
            foreach (string text in pages)
            {
                using (XGraphics graphics = XGraphics.FromPdfPage(document.AddPage()))
                    graphics.DrawString(text, new XFont("Arial", 20), XBrushes.Black, 50, 100);
            }
            return Save(document, producer);
        }

        internal static string MakeXfa(params (string Name, string Xml)[] packets)
        {
            var document = new SharpDocument();
            document.AddPage();
            var xfa = new PdfArray(document);
            foreach (var packet in packets)
            {
                var stream = new PdfDictionary(document);
                stream.CreateStream(Encoding.UTF8.GetBytes(packet.Xml));
                document.Internals.AddObject(stream);
                xfa.Elements.Add(new PdfString(packet.Name));
                xfa.Elements.Add(stream.Reference);
            }
            var acroForm = new PdfDictionary(document);
            acroForm.Elements["/Fields"] = new PdfArray(document);
            acroForm.Elements["/XFA"] = xfa;
            document.Internals.Catalog.Elements["/AcroForm"] = acroForm;
            return Save(document, "p");
        }

        private static string Save(SharpDocument document, string producer)
        {
            Directory.CreateDirectory(PdfTestFiles.Folder);
            string path = Path.Combine(PdfTestFiles.Folder, Guid.NewGuid().ToString("N") + ".pdf");
            document.Info.Elements.SetString("/Producer", producer);
            document.Save(path);
            return path;
        }
    }
}
