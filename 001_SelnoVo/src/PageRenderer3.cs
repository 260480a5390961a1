/// <summary>
/// Does the same work as ImageRecognizer on the Tesseract4 bindings, with a choice of native
/// library set made at construction. The constructor checks for a file in the system folder and
/// reads the useSystemLibraries flag. With both present, it unpacks one set of resources into one
/// temp folder, otherwise it uses another folder. Each set is unpacked at most once per process,
/// and LibraryLoader is then pointed at the chosen folder. DetectOrientation runs a sparse-text
/// orientation pass and double-checks a PageLeft answer against the word boxes. Recognize picks its
/// segmentation mode from Enabled, and RecognizeWords walks the results word by word as
/// ImageRecognizer does.
/// </summary>
internal class PageRenderer3 : IPageRenderer, System.IDisposable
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
    /// File names unpacked under either choice; in the system-library branch, the second name also
    /// decides which resource folder is read.
    /// </summary>
    private readonly string[] libraryFiles = new string[] { StringDecoder.Lookup("ÇÛÏÞÛÁÈÔÒÜÑ", 59281), StringDecoder.Lookup("ÄïìïÀÃìèîìíençáì", 61324) };
    private static readonly object syncRoot = new object();
    // the renderers made with each library choice: the first of each unpacks that choice's libraries
    private static int instanceCount;
    /// <summary>
    /// Counts only the system-library branch, so the first instance of the other branch still
    /// extracts its own set.
    /// </summary>
    private static int systemInstanceCount;
    /// <summary>
    /// dataPath is the tessdata folder used by RecognizeWords.
    /// </summary>
    public PageRenderer3(string path, bool useSystemLibraries)
    {
        dataPath = path;
        // A 4-byte IntPtr means a 32-bit process and selects one folder name, otherwise the other;
        // the name is used both on disk and in resource names.
        string platformFolder = (System.IntPtr.Size == 4) ? StringDecoder.Lookup("ÅôÎÞ÷Ô÷Ô÷ÔÎÒþü", 57755) : StringDecoder.Lookup("Äëïæèçþöéó", 63056);
        bool systemFileFound = false;
        // A missing file and an exception from the lookup both count as not found, which sends
        // construction to the second branch.
        try
        {
            systemFileFound = System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), StringDecoder.Lookup("ßîđÆĕ÷ĸøĦ", 60115)));
        }
        catch
        {
        }

        if (systemFileFound && useSystemLibraries)
        {
            OcrLog.AppendLog(StringDecoder.Lookup("Ņõ÷ðÜÎÙÒØÆøġùÍÓðÑóĿÔÑêÌôöÎÚñû", 59184));
            string baseFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringDecoder.Lookup("ÈÙÑðÍÏÙôéØÚ", 60205));
            string libraryFolder = System.IO.Path.Combine(baseFolder, platformFolder);
            lock (syncRoot)
            {
                if (System.Threading.Interlocked.Increment(ref systemInstanceCount) == 1)
                {
                    // The file matching the second library name is read from platformFolder plus a
                    // looked-up suffix. Any other file uses an empty resource folder, so its
                    // resource name has the separator twice with nothing between.
                    foreach (string fileName in libraryFiles)
                        ExtractResource(libraryFolder, platformFolder + ((fileName == StringDecoder.Lookup("ÄïìïÀÃìèîìíençáì", 61324)) ? StringDecoder.Lookup("ûļïăùûī", 58747) : ""), fileName);
                }
            }

            // LibraryLoader.Instance is shared, so the folder of the most recently constructed
            // renderer is the one in effect, whichever branch it took.
            InteropDotNet.LibraryLoader.Instance.CustomSearchPath = baseFolder;
        }
        else
        {
            // The log line tells the two reasons for this branch apart: the system file was
            // missing, or it was found but useSystemLibraries was false.
            OcrLog.AppendLog((!systemFileFound) ? StringDecoder.Lookup("ğƿƼƭƿƾƪƬƻƽƿƩ", 62726) : StringDecoder.Lookup("î÷ðÿîÿîÿîÿíċù", 62102));
            // This branch uses a different temp folder from the other branch, so the two library
            // sets never overwrite each other.
            string baseFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringDecoder.Lookup("ÆÕÍôĿÛÖÔÍĸűóøäåôÒ", 60539));
            string libraryFolder = System.IO.Path.Combine(baseFolder, platformFolder);
            lock (syncRoot)
            {
                if (System.Threading.Interlocked.Increment(ref instanceCount) == 1)
                {
                    foreach (string fileName in libraryFiles)
                        ExtractResource(libraryFolder, platformFolder, fileName);
                }
            }

            InteropDotNet.LibraryLoader.Instance.CustomSearchPath = baseFolder;
        }
    }

    /// <summary>
    /// Creates the folder when needed, then copies the resource named assembly name, separator,
    /// resourceFolder, separator, fileName into it.
    /// </summary>
    private static void ExtractResource(string folder, string resourceFolder, string fileName)
    {
        if (!System.IO.Directory.Exists(folder))
        {
            System.IO.Directory.CreateDirectory(folder);
        }

        string filePath = System.IO.Path.Combine(folder, fileName);
        using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + StringDecoder.Lookup("ìïäïåÜÏÖÝßØì", 59829) + resourceFolder + StringDecoder.Lookup("ìïäïåÜÏÖÝßØì", 59829) + fileName))
        {
            // no library of its own in the resources: the system's is loaded
            if (stream == null)
                return;
            // The whole resource is read into one buffer sized from the stream length.
            byte[] data = new byte[(int)stream.Length];
            stream.Read(data, 0, data.Length);
            try
            {
                // FileMode.Create overwrites an earlier copy; a write failure is ignored and the
                // existing file stays.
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

    public void Dispose()
    {
    }

    public void DetectOrientation(System.Drawing.Image image, string tessDataPath, string language, out Orientation2 orientation, out float confidence)
    {
        {
            // The engine is built from tessDataPath, not from the constructor's path.
            using (TesseractEngine4 engine = new TesseractEngine4(tessDataPath, language, EngineMode.Default))
            {
                {
                    using (Tesseract4.Pix pix = ToPix(image))
                    {
                        // Only this block is guarded: exceptions from creating the engine or
                        // converting the image reach the caller.
                        try
                        {
                            using (PageProcessor4 page = engine.ansq(pix, Tesseract4.PageSegMode.SparseTextOsd))
                            {
                                // The OrientationResult from anob().anox() supplies the
                                // orientation in bubz. Its confidence is not read, so a kept
                                // answer always reports 100.
                                OrientationResult result = page.anob().anox();
                                orientation = (Orientation2)result.bubz;
                                confidence = 100;
                                // A PageLeft answer is checked against word shapes before it is
                                // trusted.
                                if (result.bubz == Tesseract4.Orientation.PageLeft)
                                {
                                    using (ResultIterator4 iterator = page.anoc())
                                    {
                                        int wordCount = 0;
                                        int tallWordCount = 0;

                                        // The walk stops once 21 words have been counted or the
                                        // iterator runs out.
                                        do
                                        {
                                            string word = iterator.anrd(Tesseract4.PageIteratorLevel.Word);
                                            // Only words of three or more non-space characters
                                            // count. A word whose box equals the whole image is
                                            // skipped, but a word whose box lookup fails is still
                                            // counted, with box as the call left it.
                                            if (word != null && word.Trim().Length >= 3)
                                            {
                                                BoundingBox4 box;
                                                if (!(iterator.anov(Tesseract4.PageIteratorLevel.Word, out box) && box.bucz == 0 && box.buda == 0 && box.budd == image.Width && box.bude == image.Height))
                                                {
                                                    wordCount++;
                                                    // A box whose bude exceeds its budd counts as tall;
                                                    // RecognizeWords passes these two to Rectangle as
                                                    // height and width.
                                                    if (box.bude > box.budd)
                                                        tallWordCount++;
                                                }
                                            }
                                        }
                                        while (wordCount <= 20 && iterator.anoo(Tesseract4.PageIteratorLevel.Word));

                                        // This uses an integer percentage of tall words. With 21
                                        // words and 2 tall, 200 / 21 is 9, under 10, so the page
                                        // is called upright at confidence 20. With 3 tall, 300 /
                                        // 21 is 14 and PageLeft stands. With no qualifying words,
                                        // PageLeft stays at 100.
                                        if (wordCount > 0 && (100 * tallWordCount) / wordCount < 10)
                                        {
                                            orientation = Orientation2.PageUp;
                                            confidence = 20;
                                        }
                                    }
                                }
                            }

                            return;
                        }
                        catch (Tesseract4.TesseractException)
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
        // Enabled switches from automatic page segmentation to sparse text; either way, results
        // are per word.
        return RecognizeWords(image, language, Enabled ? Tesseract4.PageSegMode.SparseText : Tesseract4.PageSegMode.Auto, Tesseract4.PageIteratorLevel.Word);
    }

    public OcrResultItem[] RecognizeWords(System.Drawing.Image image, string language, Tesseract4.PageSegMode segMode, Tesseract4.PageIteratorLevel level)
    {
        System.Collections.Generic.List<OcrResultItem> results = new System.Collections.Generic.List<OcrResultItem>();
        using (TesseractEngine4 engine = new TesseractEngine4(dataPath, language, EngineMode.Default))
        {
            // The config file, then the variables file, are applied through antd before
            // processing, each only when set.
            if (!string.IsNullOrEmpty(ConfigFile))
                engine.antd(StringDecoder.Lookup("ûùķŶľŠķĿśŵŸŴ", 59173), ConfigFile);

            if (!string.IsNullOrEmpty(VariablesFile))
                engine.antd(StringDecoder.Lookup("ŠŝņşŘţśŤŝŽ", 63669), VariablesFile);

            // The pix is disposed in the finally below, even when processing throws.
            Tesseract4.Pix pix = ToPix(image);
            try
            {
                using (PageProcessor4 page = engine.ansq(pix, segMode))
                {
                    using (ResultIterator4 iterator = page.anoc())
                    {
                        // In this do-while, the first element is read before anoo is asked to
                        // move; the loop ends when anoo returns false.
                        do
                        {
                            string word = iterator.anrd(level);
                            if (word != null && word.Trim().Length > 0)
                            {
                                OcrResultItem item = new OcrResultItem();
                                item.Confidence = iterator.anrc(level);
                                item.Text = word;
                                BoundingBox4 box;
                                // Bounds stays Rectangle.Empty when anov returns false.
                                if (iterator.anov(level, out box))
                                    item.Bounds = new System.Drawing.Rectangle(box.bucz, box.buda, box.budd, box.bude);

                                // As in ImageRecognizer, a box at 0,0 with exactly the image's
                                // width and height is taken as the whole page and dropped.
                                if (box.bucz != 0 || box.buda != 0 || box.budd != image.Width || box.bude != image.Height)
                                    results.Add(item);
                            }
                        }
                        while (iterator.anoo(level));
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
    /// The direct conversion needs a Bitmap; if the cast or the conversion throws, the image goes
    /// through a PNG file instead.
    /// </summary>
    private static Tesseract4.Pix ToPix(System.Drawing.Image image)
    {
        {
            try
            {
                return PixConverter.anqe((System.Drawing.Bitmap)image);
            }
            catch
            {
                return ToPixViaTempFile(image);
            }
        }
    }

    private static Tesseract4.Pix ToPixViaTempFile(System.Drawing.Image image)
    {
        {
            // GetTempPath ends with a separator, so concatenation gives a file in the temp folder;
            // the Guid keeps concurrent calls apart.
            string tempFile = System.IO.Path.GetTempPath() + System.Guid.NewGuid() + StringDecoder.Lookup("ÍŰâæöÈÊãêę", 62184);
            image.Save(tempFile, System.Drawing.Imaging.ImageFormat.Png);
            {
                Tesseract4.Pix pix = Tesseract4.Pix.LoadFromFile(tempFile);
                // The temp file is deleted as soon as it has been loaded.
                System.IO.File.Delete(tempFile);
                return pix;
            }
        }
    }
}
