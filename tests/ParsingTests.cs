extern alias DocumentParsingAssembly;
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.X509;
using Xunit;

namespace Tests
{
    public class ParsingBitmapTests
    {
        [Fact]
        public void CleanBitmapBinarizesDarkAndLightHalves()
        {
            var bitmap = new Bitmap(20, 10);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(40, 40, 40)), 0, 0, 10, 10);
                g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), 10, 0, 10, 10);
            }
            BitmapFilters.CleanBitmap(ref bitmap);
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bitmap.GetPixel(3, 5).ToArgb());
            Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), bitmap.GetPixel(16, 5).ToArgb());
        }

        [Fact]
        public void BinarizeMakesAValueEqualToTheThresholdBlack()
        {
            var bitmap = new Bitmap(2, 1, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bitmap.SetPixel(0, 0, Color.FromArgb(100, 100, 100));
            bitmap.SetPixel(1, 0, Color.FromArgb(101, 101, 101));
            BitmapFilters.Binarize(ref bitmap, 100);
            Assert.Equal(0, bitmap.GetPixel(0, 0).B);
            Assert.Equal(255, bitmap.GetPixel(1, 0).B);
        }

        [Fact]
        public void LockedBitmapWritesChannelsBackOnDispose()
        {
            var bitmap = new Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var locked = new Argb32Bitmap(bitmap))
            {
                locked[1, 1, ColorChannel.Red] = 200;
                locked[1, 1, ColorChannel.Alpha] = 255;
                locked.SetPixel(2, 0);
                locked.Blue = 50;
                locked.Alpha = 255;
            }
            Assert.Equal(Color.FromArgb(255, 200, 0, 0), bitmap.GetPixel(1, 1));
            Assert.Equal(Color.FromArgb(255, 0, 0, 50), bitmap.GetPixel(2, 0));
        }
    }

    public class ParsingCellRangeTests
    {
        [Fact]
        public void ParsesAbsoluteRangeAndWritesItBack()
        {
            var range = new CellRange("$b$3:AA10");
            Assert.Equal(new[] { 2, 9, 1, 26 }, new[] { range.FirstRow, range.LastRow, range.FirstColumn, range.LastColumn });
            Assert.False(range.IsFirstRowRelative);
            Assert.False(range.IsFirstColumnRelative);
            Assert.True(range.IsLastRowRelative);
            Assert.Equal("B3:AA10", range.ToString());
        }

        [Fact]
        public void ColumnOnlyAndRowOnlyRangesSpanTheWholeSheet()
        {
            var range = new CellRange("A:C");
            Assert.Equal(new[] { 0, 1048575, 0, 2 }, new[] { range.FirstRow, range.LastRow, range.FirstColumn, range.LastColumn });
            range = new CellRange("3:5");
            Assert.Equal(new[] { 2, 4, 0, 16383 }, new[] { range.FirstRow, range.LastRow, range.FirstColumn, range.LastColumn });
        }

        [Theory]
        [InlineData("A1-B2")]
        [InlineData("A$B")]
        [InlineData("A:3")]
        public void BadReferenceThrows(string reference)
        {
            Assert.Throws<Bytescout.Spreadsheet.SpreadsheetReferenceException>(() => new CellRange(reference));
        }
    }

    public class ParsingRuleTests
    {
        [Fact]
        public void ExportsRulesAsJson()
        {
            var rules = new DocumentParsingAssembly::RuleCollection();
            rules.Add("a", "b");
            rules.Add("x+", "y", true, RegexOptions.IgnoreCase);
            var document = new JObject();
            rules.ExportTo(ref document);
            var values = new System.Collections.Generic.List<JProperty>(document.Properties());
            Assert.Equal(2, values.Count);
            Assert.Equal("[\"a\",\"b\",false]", values[0].Value.ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("[\"x+\",\"y\",true,1]", values[1].Value.ToString(Newtonsoft.Json.Formatting.None));
            Assert.EndsWith("2", values[1].Name);
        }
    }

    public class ParsingDiagnosticsTests
    {
        [Fact]
        public void DiagnosticsLogAppendsAndOverwritesItsFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "parsing-log-" + Guid.NewGuid().ToString("N"), "diag.log");
            DiagnosticsLog.StartLogging(path);
            DiagnosticsLog.AppendLog("page {0} parsed", 3);
            string text = File.ReadAllText(path);
            Assert.Contains("page 3 parsed", text);
            Assert.Contains("DocumentParsing", text);
            DiagnosticsLog.WriteLog("only {0}", "this");
            Assert.DoesNotContain("page 3 parsed", File.ReadAllText(path));
            Assert.Contains("only this", File.ReadAllText(path));
        }
    }

    public class ParsingCertificateStatusTests
    {
        private static DataRecord Response(CertStatus status)
        {
            var id = new CertID(new AlgorithmIdentifier(new DerObjectIdentifier("1.3.14.3.2.26")), new DerOctetString(new byte[20]), new DerOctetString(new byte[20]), new DerInteger(7));
            var now = new DerGeneralizedTime(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc));
            return new DataRecord(new SingleResponse(id, status, now, null, null));
        }

        [Fact]
        public void ReadsRevokedStatus()
        {
            var revoked = new RevokedInfo(new DerGeneralizedTime(new DateTime(2019, 5, 6, 7, 8, 9, DateTimeKind.Utc)), new CrlReason(CrlReason.KeyCompromise));
            var entry = Assert.IsType<TimedCounter>(Response(new CertStatus(revoked)).ReadEntry());
            Assert.Equal(new DateTime(2019, 5, 6, 7, 8, 9), entry.Stamp);
            Assert.True(entry.HasCounter);
            Assert.Equal(CrlReason.KeyCompromise, entry.Counter);
        }

        [Fact]
        public void GoodIsNullUnknownIsEmptyAndNoReasonThrows()
        {
            Assert.Null(Response(new CertStatus()).ReadEntry());
            Assert.IsType<EmptyValue>(Response(new CertStatus(2, DerNull.Instance)).ReadEntry());
            var noReason = new TimedCounter(new RevokedInfo(new DerGeneralizedTime(DateTime.UtcNow)));
            Assert.False(noReason.HasCounter);
            Assert.Throws<InvalidOperationException>(() => noReason.Counter);
            Assert.Null(Response(new CertStatus()).Token);
        }
    }
}
