/// <summary>
/// Wraps Tesseract orientation detection and word recognition for System.Drawing images. The
/// constructor unpacks native libraries from the assembly's manifest resources into a folder under
/// the temp path, choosing them by process bitness. It does this once per process. It then points
/// InteropDotNet.LibraryLoader at that folder so the libraries are there for the engines the
/// methods create later. Each recognition call builds a fresh engine, converts the image with
/// ToPix, walks the results and disposes everything before returning, so no engine or image state
/// is kept between calls. Dispose has nothing to release.
/// </summary>
internal class ImageRecognizer : IPageRenderer, System.IDisposable
{
    public string ConfigFile
    {
        get
        {
            return configFile;
        }
        set
        {
            configFile = value;
        }
    }
    string configFile;
    public string VariablesFile
    {
        get
        {
            return variablesFile;
        }
        set
        {
            variablesFile = value;
        }
    }
    string variablesFile;
    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }
    bool enabled;
    private readonly string dataPath;
    /// <summary>
    /// File names of the native libraries to unpack; each is looked up under the resource folder
    /// for the current bitness.
    /// </summary>
    private readonly string[] libraryFiles = new string[] { StringDecoder.Lookup("ŒœĶľÜĿŧƄņĽĴ", 58193), StringDecoder.Lookup("ŞŝōŏōŕŘķĿŠ", 60045) };
    private static readonly object syncRoot = new object();
    private static int instanceCount;

    /// <summary>
    /// The path is kept as the tessdata folder for RecognizeWords; DetectOrientation takes its own
    /// folder from the caller instead.
    /// </summary>
    public ImageRecognizer(string path)
    {
        // A 4-byte IntPtr means a 32-bit process, which gets one folder name; a 64-bit process
        // gets the other. The same name is used both on disk and inside the resource name.
        string platformFolder = (System.IntPtr.Size == 4) ? StringDecoder.Lookup("ŚśŝŧşŚŠŠšţšŜ", 58601) : StringDecoder.Lookup("ŜŧłŬőŘŝŝŜŧř", 63601);
        string baseFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringDecoder.Lookup("śŝŗŝŜšŚņŞš", 61033));
        string libraryFolder = System.IO.Path.Combine(baseFolder, platformFolder);
        dataPath = path;
        lock (syncRoot)
        {
            // The counter is never decremented, so only the first instance in the process
            // extracts; later ones reuse the files on disk. The lock makes any second constructor
            // wait until extraction has finished.
            if (System.Threading.Interlocked.Increment(ref instanceCount) == 1)
            {
                if (!System.IO.Directory.Exists(libraryFolder))
                {
                    System.IO.Directory.CreateDirectory(libraryFolder);
                }

                foreach (string fileName in libraryFiles)
                {
                    string filePath = System.IO.Path.Combine(libraryFolder, fileName);
                    using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + StringDecoder.Lookup("", 61747) + platformFolder + StringDecoder.Lookup("", 61747) + fileName))
                    {
                        // no library of its own in the resources: the system's is loaded
                        if (stream == null)
                            continue;
                        // The whole resource is read into one buffer sized from the stream length.
                        byte[] data = new byte[(int)stream.Length];
                        stream.Read(data, 0, data.Length);
                        try
                        {
                            // FileMode.Create replaces a copy left by an earlier run; a write
                            // failure is ignored and whatever file is already there stays in use.
                            using (System.IO.FileStream file = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
                            {
                                file.Write(data, 0, data.Length);
                                file.Flush();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        // This is set on every construction, after the lock, so native loads made afterwards
        // search baseFolder.
        InteropDotNet.LibraryLoader.Instance.CustomSearchPath = baseFolder;
    }

    public void Dispose()
    {
    }

    public void DetectOrientation(System.Drawing.Image image, string tessDataPath, string language, out Orientation2 orientation, out float confidence)
    {
        {
            // The engine is built from tessDataPath, not from the path given to the constructor.
            using (TesseractEngine engine = new TesseractEngine(tessDataPath, language, LegacyEngineMode.Default))
            {
                {
                    using (Pix2 pix = ToPix(image))
                    {
                        // Only the layout run is guarded: an exception from creating the engine or
                        // converting the image still reaches the caller.
                        try
                        {
                            {
                                Tesseract.Orientation pageOrientation;
                                {
                                    // OsdOnly asks for orientation and script detection only; anaq
                                    // hands back the orientation and its confidence.
                                    using (PageProcessor page = engine.angq(pix, Tesseract.PageSegMode.OsdOnly))
                                    {
                                        page.anaq(out pageOrientation, out confidence);
                                    }
                                }

                                // The cast keeps the numeric value, so Orientation2 must use the
                                // same values as Tesseract.Orientation.
                                orientation = (Orientation2)pageOrientation;
                            }

                            return;
                        }
                        catch (Tesseract.TesseractException)
                        {
                            {
                                // A failed detection is reported as upright with a low confidence
                                // of 20 instead of being thrown.
                                orientation = Orientation2.PageUp;
                                confidence = 20;
                            }
                        }
                    }
                }
            }
        }
    }

    public OcrResultItem[] Recognize(System.Drawing.Image image, string language)
    {
        // Uses automatic page segmentation and returns one result per word.
        return RecognizeWords(image, language, Tesseract.PageSegMode.Auto, Tesseract.PageIteratorLevel.Word);
    }

    public OcrResultItem[] RecognizeWords(System.Drawing.Image image, string language, Tesseract.PageSegMode segMode, Tesseract.PageIteratorLevel level)
    {
        System.Collections.Generic.List<OcrResultItem> results = new System.Collections.Generic.List<OcrResultItem>();
        using (TesseractEngine engine = new TesseractEngine(dataPath, language, LegacyEngineMode.Default))
        {
            // The config file, then the variables file, are applied through anhd before the page
            // is processed, each only when set.
            if (!string.IsNullOrEmpty(ConfigFile))
                engine.anhd(StringDecoder.Lookup("ūŸŗžŗŕśŔ", 59080), ConfigFile);

            if (!string.IsNullOrEmpty(VariablesFile))
                engine.anhd(StringDecoder.Lookup("šŝņşŚšŝŤ", 62040), VariablesFile);

            // The pix is disposed in the finally below, even when processing throws.
            Pix2 pix = ToPix(image);
            try
            {
                using (PageProcessor page = engine.angq(pix, segMode))
                {
                    using (ResultIterator iterator = page.anam())
                    {
                        // In this do-while, the first element is read before anav is asked to
                        // move; the loop ends when anav returns false.
                        do
                        {
                            string word = iterator.anft(level);
                            // Text that is empty or only whitespace is skipped.
                            if (word != null && word.Trim().Length > 0)
                            {
                                OcrResultItem item = new OcrResultItem();
                                item.Confidence = iterator.anfs(level);
                                item.Text = word;
                                // Bounds stays Rectangle.Empty on the item when anbc returns
                                // false.
                                BoundingBox box;
                                if (iterator.anbc(level, out box))
                                    item.Bounds = new System.Drawing.Rectangle(box.bubg, box.bubh, box.bubk, box.bubl);

                                // A box at 0,0 with exactly the image's width and height is taken
                                // as the whole page and dropped. For an 800 by 600 image, a word
                                // boxed 0,0,800,600 is left out, while 0,0,800,599 is kept.
                                if (box.bubg != 0 || box.bubh != 0 || box.bubk != image.Width || box.bubl != image.Height)
                                    results.Add(item);
                            }
                        }
                        while (iterator.anav(level));
                    }

                    return results.ToArray();
                }
            }
            finally
            {
                if (pix != null)
                    ((System.IDisposable)(pix)).Dispose();
            }
        }
    }

    /// <summary>
    /// The direct conversion needs a Bitmap; if the cast or the conversion throws for any reason,
    /// the image goes through a PNG file instead.
    /// </summary>
    private static Pix2 ToPix(System.Drawing.Image image)
    {
        {
            try
            {
                return LegacyPixConverter.aneb((System.Drawing.Bitmap)image);
            }
            catch
            {
                return ToPixViaTempFile(image);
            }
        }
    }

    private static Pix2 ToPixViaTempFile(System.Drawing.Image image)
    {
        {
            // GetTempPath ends with a directory separator, so plain concatenation gives a file
            // inside the temp folder; the Guid keeps concurrent calls from colliding.
            string tempFile = System.IO.Path.GetTempPath() + System.Guid.NewGuid() + StringDecoder.Lookup("ÓŢÝßäÖÜÒáŇ", 63460);
            image.Save(tempFile, System.Drawing.Imaging.ImageFormat.Png);
            {
                Pix2 pix = Pix2.anbp(tempFile);
                // The temp file is deleted as soon as it has been loaded.
                System.IO.File.Delete(tempFile);
                return pix;
            }
        }
    }
}
