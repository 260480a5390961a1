using System;
using System.Diagnostics;
using System.IO;
using Bytescout.PDFExtractor;
using PDFCore.Converter;
using Xunit;

namespace Tests
{
    // 001's start: the checks AppStartup.Main makes before it opens the main window.
    public class PdfStartupTests
    {
        [Fact]
        public void HostIsBlockedOnlyInsideAWebHost()
        {
            Assert.False(RuntimeFlags.IsHostBlocked);
            AppDomain.CurrentDomain.SetData(".appPath", "/srv/site/");
            try
            {
                Assert.True(RuntimeFlags.IsHostBlocked);
            }
            finally
            {
                AppDomain.CurrentDomain.SetData(".appPath", null);
            }
        }

        [Fact]
        public void SecondStartFindsTheCopyThatRuns()
        {
            // a host running a file named like this program, as "mono Program.exe" does
            string program = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), Path.GetFileName(Environment.GetCommandLineArgs()[0]));
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            File.WriteAllText(program, "sleep 30\n");
            using (Process other = Process.Start(new ProcessStartInfo("/bin/sh", program) { UseShellExecute = false }))
            {
                try
                {
                    Assert.Equal(other.Id, ProcessMatcher.FindProcessId());
                }
                finally
                {
                    other.Kill();
                }
            }
        }

        [Fact]
        public void FilterPresetReadsBackWhatWasSaved()
        {
            var filters = new ImagePreprocessingFiltersCollection(new[]
            {
                new ImageFilter(ImageProcessingFilterType.Deskew, new FilterParams()),
                new ImageFilter(ImageProcessingFilterType.Gamma, new GammaParams(1.4)),
                new ImageFilter(ImageProcessingFilterType.Invert, null)
            });
            JsonObject json = new JsonObject();
            filters.SerializeForProfile(ref json, true);

            var loaded = new ImagePreprocessingFiltersCollection();
            using (var loader = new ConfigLoader(loaded))
            {
                loader.Reload(ConfigDeserializer.tuy(json, Newtonsoft.Json.Formatting.None));
            }

            Assert.Equal(new[] { ImageProcessingFilterType.Deskew, ImageProcessingFilterType.Gamma, ImageProcessingFilterType.Invert },
                loaded.GetCollection().ConvertAll(filter => filter.Type).ToArray());
            Assert.Equal(1.4, ((GammaParams)loaded.GetCollection()[1].brih).bria);
        }
    }
}
