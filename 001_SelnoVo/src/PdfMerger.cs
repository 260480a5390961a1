using System;
using System.Runtime.InteropServices;

internal class PdfMerger : MergerBase, IDisposable, IMergeOptions {

    internal DiffSettings settings = new DiffSettings();
    private bool rejectEncrypted = true;

    public event PasswordRequestHandler PasswordRequested;

    [System.ComponentModel.Browsable(false)]
    public string MetadataTitle {
        get { return settings.Name; }
        set { settings.Name = value; }
    }

    [System.ComponentModel.Browsable(false)]
    public string MetadataAuthor {
        get { return settings.Key; }
        set { settings.Key = value; }
    }

    public bool RejectEncrypted { get { return rejectEncrypted; } set { rejectEncrypted = value; } }

    /// <summary>
    /// Gets the .NET library version number.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string LibraryVersion {
        get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    }

    [System.ComponentModel.Browsable(false)]
    public DocumentInfo2 Info {
        get { return settings.GetLicenseInfo(); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to add bookmarks to the output file.
    /// </summary>
    public bool KeepBookmarks { get { return keepBookmarks; } set { keepBookmarks = value; } }

    /// <summary>
    /// Gets or sets the bookmarks to add to the output PDF file if the property KeepBookmarks is set to true.
    /// </summary>
    public string[] BookmarkTitles { get { return bookmarkTitles; } set { bookmarkTitles = value; } }

    [System.ComponentModel.Browsable(false)]
    public string Description { get { return description; } set { description = value; } }

    public bool ReuseResources {
        get { return reuseResources; }
        set { reuseResources = value; }
    }

    public string Creator {
        get { return creator; }
        set { creator = value; }
    }

    private bool keepBookmarks;
    private string[] bookmarkTitles;
    private string description;
    private bool reuseResources = true;
    private string creator;

    /// <summary>
    /// Initializes a new instance of the PdfMerger class.
    /// </summary>
    public PdfMerger() {
    }

    /// <summary>
    /// Initializes a new instance of the PdfMerger class.
    /// </summary>
    public PdfMerger(string userPassword, string ownerPassword)
        : this() {
        MetadataTitle = userPassword;
        MetadataAuthor = ownerPassword;

    }

    public void Dispose() {
    }

    /// <summary>
    /// Merges two local files into a new document.
    /// </summary>
    /// <param name="firstPdfDocumentPath">The path to the existing PDF document used for the first merge.</param>
    /// <param name="secondPdfDocumentPath">The path to the existing PDF document used for the second merge.</param>
    /// <param name="mergedPdfDocumentPath">The path to the new PDF document to create in the merge.</param>
    public void MergeFilePair(string firstPdfDocumentPath, string secondPdfDocumentPath, string mergedPdfDocumentPath) {
        MergeFiles(new[] { firstPdfDocumentPath, secondPdfDocumentPath }, mergedPdfDocumentPath);
    }

    /// <summary>
    /// Merges two streams into a new document.
    /// </summary>
    /// <param name="firstPdfDocumentStream">The stream of the existing PDF document used for the first merge. </param>
    /// <param name="secondPdfDocumentStream">The stream of the existing PDF document used for the second merge.</param>
    /// <param name="mergedPdfDocumentStream">The stream of the new PDF document to create in the merge.</param>
    [ComVisible(false)]
    public void MergeStreamPair(System.IO.Stream firstPdfDocumentStream, System.IO.Stream secondPdfDocumentStream, System.IO.Stream mergedPdfDocumentStream) {
        MergeStreams(new[] { firstPdfDocumentStream, secondPdfDocumentStream }, mergedPdfDocumentStream);
    }

    /// <summary>
    /// Merges local files into a new document.
    /// </summary>
    /// <param name="pdfDocumentPaths">The paths to the existing PDF documents to merge.</param>
    /// <param name="mergedPdfDocumentPath">The path to the new PDF document to create in the merge.</param>
    [ComVisible(false)]
    public void MergeFiles(string[] pdfDocumentPaths, string mergedPdfDocumentPath) {
        if (pdfDocumentPaths == null) {
            throw new ArgumentException(StringDecoder.Lookup("", 63395), StringDecoder.Lookup("", 61553));
        }
        if (pdfDocumentPaths.Length == 0) {
            throw new ArgumentException(StringDecoder.Lookup("", 63395), StringDecoder.Lookup("", 61553));
        }
        if (KeepBookmarks) {
            if (BookmarkTitles == null || BookmarkTitles.Length != pdfDocumentPaths.Length) {
                throw new ExtractionException(StringDecoder.Lookup("", 61994));
            }
        }
        foreach (var item in pdfDocumentPaths) {
            if (!System.IO.File.Exists(item)) {
                throw new ArgumentException(StringDecoder.Lookup("", 58875), StringDecoder.Lookup("", 61553));
            }
        }
        PdfDocument3[] inputDocs = new PdfDocument3[pdfDocumentPaths.Length];
        PdfDocument3 mergedDoc = null;
        int i = 0;
        do {
            try {
                inputDocs[i] = new PdfDocument3(pdfDocumentPaths[i]);
            }
            catch (EncryptedStreamException) {
                string newPassword = string.Empty;
                if (PasswordRequested != null) {
                    PasswordRequested(this, pdfDocumentPaths[i], ref newPassword);
                    inputDocs[i] = new PdfDocument3(pdfDocumentPaths[i], newPassword);
                }
            }
            catch (InvalidFormatException) {
                throw new PdfParseException(StringDecoder.Lookup("", 61812));
            }
            if (inputDocs[i] == null) {
                throw new NullDocumentException(StringDecoder.Lookup("", 61898));
            }
            // 1024 - PDF file was encrypted and is decrypted now
            bool wasEncrypted = (((int)inputDocs[i].bzkp.bjpt()) & 1024) == 1024;
            if (inputDocs[i].bzkp.capd != EncryptionLevel.None && RejectEncrypted && !wasEncrypted) {
                throw new EncryptedDocumentException(StringDecoder.Lookup("", 60353));
            }
            int tocLength = 0;
            if (i == 0) {
                mergedDoc = inputDocs[i];
                mergedDoc.bzlm = ReuseResources;
            }
            else {
                tocLength = mergedDoc.bzkq.Count;
                inputDocs[i].bfeq();
                mergedDoc.bfga(inputDocs[i]);
            }
            if (KeepBookmarks) {
                var pageReference = new PdfPageReference(mergedDoc.bzkq[tocLength]);
                var bookmark = new BookmarkEntry(BookmarkTitles[i], pageReference);
                mergedDoc.bzkv.Add(bookmark);
            }
        }
        while (++i < pdfDocumentPaths.Length);
        if (KeepBookmarks) {
            mergedDoc.bzla = PageMode.cayz;
        }
        if (Creator != null) {
            mergedDoc.bzko.camw = Creator;
        }
        mergedDoc.bzko.cane = DateTime.Now;
        mergedDoc.bfeh(mergedPdfDocumentPath);
        foreach (var doc in inputDocs) {
            doc.Dispose();
        }
    }

    /// <summary>
    /// Merges many documents into a new document.
    /// </summary>
    /// <param name="mergedDocumentPaths">The array of paths to the existing PDF documents used in the merge.</param>
    /// <param name="mergedPdfDocumentPath">The path to the new PDF document to create in the merge.</param>
    public void MergeObjects(object[] mergedDocumentPaths, string mergedPdfDocumentPath) {
        if (mergedDocumentPaths == null) {
            throw new ArgumentException(StringDecoder.Lookup("", 59141), StringDecoder.Lookup("", 57964));
        }
        if (mergedDocumentPaths.Length == 0) {
            throw new ArgumentException(StringDecoder.Lookup("", 59141), StringDecoder.Lookup("", 57964));
        }
        var pdfDocumentPaths = new System.Collections.Generic.List<string>();
        foreach (var item in mergedDocumentPaths) {
            var itemString = Convert.ToString(item);
            if (!string.IsNullOrEmpty(itemString)) {
                pdfDocumentPaths.Add(itemString);
            }
        }
        MergeFiles(pdfDocumentPaths.ToArray(), mergedPdfDocumentPath);
    }

    /// <summary>
    /// Merges many streams into a new document.
    /// </summary>
    /// <param name="mergedDocumentStreams">The array of streams of the existing PDF documents used in the merge.</param>
    /// <param name="resultStream">The stream of the new PDF document to create in the merge.</param>
    [ComVisible(false)]
    public void MergeStreams(System.IO.Stream[] mergedDocumentStreams, System.IO.Stream resultStream) {
        if (mergedDocumentStreams == null) {
            throw new ArgumentException(StringDecoder.Lookup("", 59867), StringDecoder.Lookup("", 60144));
        }
        foreach (System.IO.Stream item in mergedDocumentStreams) {
            if (item == null || !item.CanRead || !item.CanSeek) {
                throw new ArgumentException(StringDecoder.Lookup("", 60780), StringDecoder.Lookup("", 60144));
            }
        }
        if (resultStream == null || !resultStream.CanWrite || !resultStream.CanSeek) {
            throw new ArgumentException(StringDecoder.Lookup("", 60780), StringDecoder.Lookup("", 62000));
        }
        if (KeepBookmarks) {
            if (BookmarkTitles == null || BookmarkTitles.Length != mergedDocumentStreams.Length) {
                throw new ExtractionException(StringDecoder.Lookup("", 59297));
            }
        }
        PdfDocument3[] inputDocs = new PdfDocument3[mergedDocumentStreams.Length];
        PdfDocument3 mergedDoc = null;
        int i = 0;
        do {
            try {
                inputDocs[i] = new PdfDocument3(mergedDocumentStreams[i]);
            }
            catch (EncryptedStreamException) {
                string newPassword = string.Empty;
                if (PasswordRequested != null) {
                    PasswordRequested(this, String.Format(StringDecoder.Lookup("", 59698), i), ref newPassword);
                    inputDocs[i] = new PdfDocument3(mergedDocumentStreams[i], newPassword);
                }
            }
            catch (InvalidFormatException) {
                throw new PdfParseException(StringDecoder.Lookup("", 63468));
            }
            if (inputDocs[i] == null) {
                throw new NullDocumentException(StringDecoder.Lookup("", 59691));
            }
            // 1024 - PDF file was encrypted and is decrypted now
            bool wasEncrypted = (((int)inputDocs[i].bzkp.bjpt()) & 1024) == 1024;
            if (inputDocs[i].bzkp.capd != EncryptionLevel.None && RejectEncrypted && !wasEncrypted) {
                throw new EncryptedDocumentException(StringDecoder.Lookup("", 57983));
            }
            int tocLength = 0;
            if (i == 0) {
                mergedDoc = inputDocs[i];
                mergedDoc.bzlm = ReuseResources;
            }
            else {
                tocLength = mergedDoc.bzkq.Count;
                inputDocs[i].bfeq();
                mergedDoc.bfga(inputDocs[i]);
            }
            if (KeepBookmarks) {
                var pageReference = new PdfPageReference(mergedDoc.bzkq[tocLength]);
                var bookmark = new BookmarkEntry(BookmarkTitles[i], pageReference);
                mergedDoc.bzkv.Add(bookmark);
            }
        }
        while (++i < mergedDocumentStreams.Length);
        if (KeepBookmarks) {
            mergedDoc.bzla = PageMode.cayz;
        }
        if (Creator != null) {
            mergedDoc.bzko.camw = Creator;
        }
        mergedDoc.bzko.cane = DateTime.Now;
        mergedDoc.bfei(resultStream);
        foreach (var doc in inputDocs) {
            doc.Dispose();
        }
        resultStream.Flush();
    }

    /// <summary>
    /// Merges many documents given as byte arrays into a new document.
    /// </summary>
    /// <param name="mergedDocumentStreamsObjs">The array of byte array objects of the existing PDF documents used in the merge.</param>
    /// <returns>The new PDF document created in the merge.</returns>
    public object MergeBlobs(object mergedDocumentStreamsObjs) {
        if (mergedDocumentStreamsObjs == null) {
            throw new ArgumentException(StringDecoder.Lookup("", 61758), StringDecoder.Lookup("", 61227));
        }
        var array = mergedDocumentStreamsObjs as Array;
        if (array == null || array.Length == 0) {
            throw new ArgumentException(StringDecoder.Lookup("", 62072), StringDecoder.Lookup("", 61227));
        }
        var streamArray = new System.Collections.Generic.List<System.IO.Stream>();
        try {
            foreach (object item in array) {
                streamArray.Add(new System.IO.MemoryStream(ByteConverter.aqja(item)));
            }
            using (var outputStream = new System.IO.MemoryStream()) {
                MergeStreams(streamArray.ToArray(), outputStream);
                return ByteConverter.aqjb(outputStream.ToArray());
            }
        }
        finally {
            foreach (var item in streamArray) {
                item.Dispose();
            }
        }
    }

    /// <summary>
    /// Merges two documents given as byte arrays into a new document.
    /// </summary>
    /// <param name="firstPdfDocumentStreamObj">The byte array object of the existing PDF document used for the first merge. </param>
    /// <param name="secondPdfDocumentStreamObj">The byte array object of the existing PDF document used for the second merge.</param>
    /// <returns>The new PDF document created in the merge.</returns>
    public object MergeBlobPair(object firstPdfDocumentStreamObj, object secondPdfDocumentStreamObj) {
        using (var firstStream = new System.IO.MemoryStream(ByteConverter.aqja(firstPdfDocumentStreamObj)))
        using (var secondStream = new System.IO.MemoryStream(ByteConverter.aqja(secondPdfDocumentStreamObj))) {
            using (var outputStream = new System.IO.MemoryStream()) {
                MergeStreamPair(firstStream, secondStream, outputStream);
                return ByteConverter.aqjb(outputStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Merges all files from the folder.
    /// </summary>
    /// <param name="inputFolder">The path to the folder containing all PDF files to merge.</param>
    /// <param name="resultFile">The file path to write as result of the merging.</param>
    /// <param name="recursive">Specify if the method must include files from nested folders recursively.</param>
    public void MergeDirectory(string inputFolder, string resultFile, bool recursive) {
        if (string.IsNullOrEmpty(inputFolder)) {
            throw new ArgumentException(StringDecoder.Lookup("", 61426), StringDecoder.Lookup("", 61455));
        }
        if (string.IsNullOrEmpty(resultFile)) {
            throw new ArgumentException(StringDecoder.Lookup("", 61426), StringDecoder.Lookup("", 57887));
        }
        var files = System.IO.Directory.GetFiles(inputFolder, StringDecoder.Lookup("", 63609), recursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
        if (files.Length == 0) {
            throw new ExtractionException(StringDecoder.Lookup("", 63730));
        }
        Array.Sort(files);
        MergeFiles(files, resultFile);
    }

    /// <summary>
    /// Gets the number of pages in a PDF file.
    /// </summary>
    /// <param name="pdfFilePath">The file path to the PDF file to count the pages of.</param>
    /// <returns>The number of pages in the file.</returns>
    public int CountPages(string pdfFilePath) {
        if (!System.IO.File.Exists(pdfFilePath)) {
            throw new ArgumentException(StringDecoder.Lookup("", 59111), StringDecoder.Lookup("", 59030));
        }
        using (var pdfStream = System.IO.File.OpenRead(pdfFilePath)) {
            return CountPagesInStream(pdfStream);
        }
    }

    /// <summary>
    /// Gets the number of pages in a PDF file.
    /// </summary>
    /// <param name="pdfDocumentStream">The stream of the PDF file to count the pages of.</param>
    /// <returns>The number of pages in the file.</returns>
    [ComVisible(false)]
    public int CountPagesInStream(System.IO.Stream pdfDocumentStream) {
        if (pdfDocumentStream == null) {
            throw new ArgumentException(StringDecoder.Lookup("", 63327), StringDecoder.Lookup("", 60493));
        }
        PdfDocument3 document = null;
        try {
            try {
                document = new PdfDocument3(pdfDocumentStream);
            }
            catch (EncryptedStreamException) {
                string newPassword = string.Empty;
                if (PasswordRequested != null) {
                    PasswordRequested(this, StringDecoder.Lookup("", 62154), ref newPassword);
                    document = new PdfDocument3(pdfDocumentStream, newPassword);
                }
            }
            catch (InvalidFormatException) {
                throw new PdfParseException(StringDecoder.Lookup("", 63163));
            }
            if (document == null) {
                throw new NullDocumentException(StringDecoder.Lookup("", 62089));
            }
            return document.bzkq.Count;
        }
        finally {
            if (document != null) {
                document.Dispose();
            }
        }
    }

    /// <summary>
    /// Checks that the given file exists.
    /// </summary>
    /// <param name="filePath">The path of the file to check.</param>
    public void EnsureFileExists(string filePath) {
        if (!System.IO.File.Exists(filePath)) {
            throw new ArgumentException(StringDecoder.Lookup("", 61775), StringDecoder.Lookup("", 60186));
        }
    }

    public void Reset(string fileExtended) {
    }

    public void Release(string defaultDictProviderNode) {
    }

    /// <summary>
    /// Saves the merger settings as a JSON file.
    /// </summary>
    /// <param name="sectionName">Name of the property that holds the settings.</param>
    /// <param name="settingsFile">File path for the settings file to be saved.</param>
    /// <param name="indented">Write indented JSON.</param>
    /// <param name="singleQuotes">Enclose the strings in single quotes in the output JSON.</param>
    /// <param name="noRootProperty">Do not embed the settings in a root JSON property.</param>
    public void SaveJson(string sectionName, string settingsFile, bool indented = false, bool singleQuotes = false, bool noRootProperty = false) {
        System.IO.File.WriteAllText(settingsFile, ToJson(sectionName, indented, singleQuotes, noRootProperty));
    }

    public string ToJson(string sectionName, bool indented = false, bool singleQuotes = false, bool noRootProperty = false) {
        var out_ = BuildSettingsJson();
        if (!noRootProperty) {
            out_ = new JsonObject ( ) { new JsonProperty(StringDecoder.Lookup("", 59697), new JsonArray ( ) { new JsonObject ( ) { new JsonProperty ( sectionName, out_ ) } }) };
        }
        var sb = new System.Text.StringBuilder();
        using (var sw = new System.IO.StringWriter(sb))
        using (var jsonWriter = new JsonTextWriter(sw)) {
            jsonWriter.Formatting = indented ? FieldFormat.Indented : FieldFormat.None;
            jsonWriter.Culture = System.Globalization.CultureInfo.InvariantCulture;
            if (singleQuotes) {
                jsonWriter.QuoteChar = '\'';
            }
            var ser = new JsonSerializer();
            ser.Serialize(jsonWriter, out_);
            return sb.ToString();
        }
    }

    internal JsonObject BuildSettingsJson() {
        var out_ = new JsonObject();
        if (!RejectEncrypted) {
            out_.Add(StringDecoder.Lookup("", 57948), RejectEncrypted);
        }
        if (KeepBookmarks) {
            out_.Add(StringDecoder.Lookup("", 59601), KeepBookmarks);
        }
        if (BookmarkTitles != null) {
            out_.Add(StringDecoder.Lookup("", 63383), new JsonArray(BookmarkTitles));
        }
        return out_;
    }
}
