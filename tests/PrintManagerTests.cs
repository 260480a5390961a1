using System;
using System.Drawing.Printing;
using System.IO;
using Xunit;

namespace Tests
{
    // 001's PrintManager: prints a PDF's pages through the renderer (PdfImageExporter) on a named printer with the
    // settings it names. Mono prints only on a printer that CUPS knows and there is none here: a page list that
    // passes the range rules ends at the printer check ("Printer is not found.", parameter printerName).
    [Collection("PdfMainForm")]
    public class PrintManagerTests : IDisposable
    {
        public void Dispose()
        {
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        [Fact]
        public void PageListsThatPassTheRangeRulesGoToThePrinter()
        {
            using (var manager = new PrintManager())
            {
                manager.LoadFile(PdfTestFiles.Plain(3));
                foreach (Action print in new Action[]
                {
                    () => manager.PrintAllPages(""), () => manager.PrintPageRanges("", "1, 2-3"),
                    () => manager.PrintPageRanges("", "2-"), () => manager.PrintPageRange("", 1, -1)
                })
                    Assert.Equal("printerName", Assert.Throws<ArgumentException>(print).ParamName);
            }
        }

        [Fact]
        public void WrongRangesAndAMissingDocumentAreRefused()
        {
            using (var manager = new PrintManager())
            {
                Assert.Throws<ExtractionException>(() => manager.PrintAllPages(""));
                Assert.Throws<ExtractionException>(() => manager.PrintPageRanges("", "1"));
                Assert.Throws<ExtractionException>(() => manager.PrintPageRange("", 0, 0));
                manager.LoadStream(new MemoryStream(File.ReadAllBytes(PdfTestFiles.Plain(3))));
                Assert.Null(Assert.Throws<ArgumentException>(() => manager.PrintPageRange("", 2, 1)).ParamName);
                Assert.Equal("firstPageIndex", Assert.Throws<ArgumentOutOfRangeException>(() => manager.PrintPageRange("", -1, 1)).ParamName);
                Assert.Equal("lastPageIndex", Assert.Throws<ArgumentOutOfRangeException>(() => manager.PrintPageRange("", 0, 3)).ParamName);
                Assert.Null(Assert.Throws<ArgumentException>(() => manager.PrintPageRanges("", "1-2-3")).ParamName);
                Assert.Throws<FormatException>(() => manager.PrintPageRanges("", "one"));
            }
        }

        [Fact]
        public void SettingsAreTakenByNameAndWrongNamesRefused()
        {
            using (var manager = new PrintManager())
            {
                manager.SetPaperKind("A4");
                Assert.Equal(new[] { 826, 1169, (int)PaperKind.A4 }, new[] { manager.PaperSize.Width, manager.PaperSize.Height, manager.PaperSize.RawKind });
                manager.SetMargins(1, 2, 3, 4);
                Assert.Equal(new Margins(1, 3, 2, 4), manager.Margins);
                manager.SetPrinterResolution("Draft");
                Assert.Equal(PrinterResolutionKind.Draft, manager.Resolution.Kind);
                Assert.Throws<ExtractionException>(() => manager.SetPaperKind("A44"));
                Assert.Throws<ExtractionException>(() => manager.SetDuplex("Sideways"));
                Assert.Throws<ExtractionException>(() => manager.SetPaperSource("Roof"));
                Assert.Throws<ExtractionException>(() => manager.SetPrinterResolution("Best"));
            }
        }
    }
}
