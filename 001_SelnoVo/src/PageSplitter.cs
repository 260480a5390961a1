using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

internal class PageSplitter : SplitterBase, IDisposable
{
    private PasswordRequestHandler passwordRequested;

    /// <summary>
    /// Occurs when PDF file to be split turns out to be password-protected. 
    /// Handler to the event should return the password to open the file.
    /// </summary>
    public event PasswordRequestHandler PasswordRequested
    {
        add
        {
            PasswordRequestHandler previous;
            PasswordRequestHandler current = passwordRequested;
            do
            {
                previous = current;
                var combined = (PasswordRequestHandler)System.Delegate.Combine(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref passwordRequested, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            PasswordRequestHandler previous;
            PasswordRequestHandler current = passwordRequested;
            do
            {
                previous = current;
                var combined = (PasswordRequestHandler)System.Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref passwordRequested, combined, previous);
            }
            while (current != previous);
        }
    }


    public delegate void ProgressCallback(object sender, double percent, ref bool cancel);

    private ProgressCallback progressChanged;
    private double progressPercent;

    /// <summary>
    /// Occurs when PDF file splitting progresses
    /// </summary>
    public event ProgressCallback ProgressChanged
    {
        add
        {
            ProgressCallback previous;
            ProgressCallback current = progressChanged;
            do
            {
                previous = current;
                var combined = (ProgressCallback)System.Delegate.Combine(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref progressChanged, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            ProgressCallback previous;
            ProgressCallback current = progressChanged;
            do
            {
                previous = current;
                var combined = (ProgressCallback)System.Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref progressChanged, combined, previous);
            }
            while (current != previous);
        }
    }

    private class NullSink : StreamAdapter
    {
        public override void CloseStream(object stream)
        {
        }
    }

    internal DiffSettings Info = new DiffSettings();

    /// <summary>
    /// Gets or sets the user password to open encrypted PDF document
    /// </summary>
    public string Title
    {
        get
        {
            return Info.Name;
        }
        set
        {
            Info.Name = value;
        }
    }

    /// <summary>
    /// Gets or sets the owner password to open encrypted PDF document
    /// </summary>
    public string Subject
    {
        get
        {
            return Info.Key;
        }
        set
        {
            Info.Key = value;
        }
    }

    private bool compress = false;

    /// <summary>
    /// Gets or sets whether the contents of every output file should be compressed.
    /// The default value is False.
    /// </summary>
    public bool Compress
    {
        get
        {
            return compress;
        }
        set
        {
            compress = value;
        }
    }

    private bool throwOnEncrypted = true;

    /// <summary>
    /// Indicates whether an encrypted input document is rejected.
    /// The default value is <see langword="true" />. 
    /// </summary>
    public bool ThrowOnEncrypted
    {
        get
        {
            return throwOnEncrypted;
        }
        set
        {
            throwOnEncrypted = value;
        }
    }

    /// <summary>
    /// Returns the version of the SDK
    /// </summary>
    public string LibraryVersion
    {
        get
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }

    /// <summary>
    /// Gets the document information
    /// </summary>
    public DocumentInfo2 Metadata
    {
        get
        {
            return Info.GetLicenseInfo();
        }
    }

    public PageSplitter()
    {
    }

    /// <summary>
    /// Creates an instance of the splitter
    /// </summary>
    /// <param name="userPassword">user password to use with encrypted PDF input files</param>
    /// <param name="ownerPassword">owner password to use with encrypted PDF input files</param>
    public PageSplitter(string userPassword, string ownerPassword)
    {
        this.Title = userPassword;
        this.Subject = ownerPassword;
    }

    /// <summary>
    /// Not used.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Returns the number of pages in the input PDF file.
    /// </summary>
    /// <param name="inputPath">Path pointing to the file to be computed.</param>
    /// <returns>The number of pages in the input file.</returns>
    public int CountPagesInFile(string inputPath)
    {
        if (!File.Exists(inputPath))
        {
            throw new ArgumentException("File does not exist", "inputPath");
        }
        using (Stream inputStream = File.OpenRead(inputPath))
        {
            return CountPages(inputStream);
        }
    }

    /// <summary>
    /// Returns the number of pages in the input PDF stream.
    /// </summary>
    /// <param name="inputStream">Input stream with PDF data to be computed. Stream should be opened for reading and seeking.</param>
    /// <returns>The number of pages in the input stream.</returns>
    [ComVisible(false)]
    public int CountPages(Stream inputStream)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException("Stream should be opened for reading and seeking", "inputStream");
        }
        long position = inputStream.Position;
        byte[] buffer = new byte[4];
        inputStream.Read(buffer, 0, 4);
        inputStream.Position = position;
        string header = Encoding.ASCII.GetString(buffer);
        if (header == StringDecoder.Lookup("", 59358) || header == StringDecoder.Lookup("", 60789))
        {
            try
            {
                using (PdfPageSource pdfReader = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 58941), StringDecoder.Lookup("", 61752), inputStream, new NullSink()))
                {
                    return pdfReader.NumberOfDirectories();
                }
            }
            finally
            {
                inputStream.Position = position;
            }
        }
        else
        {
            PdfDocument3 pdffile = null;
            try
            {
                try
                {
                    pdffile = new PdfDocument3(inputStream);
                }
                catch (EncryptedStreamException)
                {
                    string password = string.Empty;
                    if (passwordRequested != null)
                    {
                        this.passwordRequested(this, "", ref password);
                        pdffile = new PdfDocument3(inputStream, password);
                    }
                }
                catch (InvalidFormatException)
                {
                    throw new PdfParseException(StringDecoder.Lookup("", 60014));
                }
                if (pdffile == null)
                {
                    throw new NullDocumentException(StringDecoder.Lookup("", 57349));
                }
                return pdffile.bzkq.Count;
            }
            finally
            {
                if (pdffile != null)
                {
                    pdffile.Dispose();
                }
                inputStream.Position = position;
            }
        }
    }

    #region Helper methods
    private string[] GetPageRanges(string pages, int pagesCount)
    {
        string trimmedPages = pages.Trim();
        if (trimmedPages == "*")
        {
            string[] arrayToReturn = new string[pagesCount];
            for (int i = 0; i < pagesCount; i++)
            {
                arrayToReturn[i] = (i + 1).ToString();
            }
            return arrayToReturn;
        }
        if (trimmedPages == StringDecoder.Lookup("", 58070))
        {
            string[] arrayToReturn = new string[(pagesCount + 1) / 2];
            for (int i = 0; i < pagesCount; i += 2)
            {
                arrayToReturn[i / 2] = i < pagesCount - 1 ? string.Format(StringDecoder.Lookup("", 58574), i + 1, i + 2) : string.Format(StringDecoder.Lookup("", 62243), i + 1);
            }
            return arrayToReturn;
        }
        return pages.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }

    private int GetPageIndex(string pageName, int pagesCount)
    {
        pageName = pageName.Trim();
        if (pageName == StringDecoder.Lookup("", 63611) || pageName == StringDecoder.Lookup("", 60856))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 62389));
        }
        bool isFromEnd = pageName.StartsWith(StringDecoder.Lookup("", 63002), StringComparison.Ordinal);
        if (isFromEnd)
        {
            pageName = pageName.Substring(1);
        }
        int pageNumber = 0;
        /// Page number can be in format "5.0";
        if (!int.TryParse(pageName, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out pageNumber))
        {
            float floatPageNumber = 0;
            if (float.TryParse(pageName, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatPageNumber))
            {
                pageNumber = (int)floatPageNumber;
            }
        }
        return isFromEnd ? pagesCount - pageNumber : pageNumber - 1;
    }

    private void GetPageRangeIndices(string[] pageRange, int pagesCount, out int fromPageIndex, out int toPageIndex)
    {
        switch (pageRange.Length)
        {
            case 1:
                fromPageIndex = toPageIndex = GetPageIndex(pageRange[0], pagesCount);
                break;
            case 2:
                fromPageIndex = GetPageIndex(pageRange[0], pagesCount);
                if (pageRange[1].Trim().Length > 0)
                {
                    toPageIndex = GetPageIndex(pageRange[1], pagesCount);
                }
                else
                {
                    toPageIndex = pagesCount - 1;
                }
                if (fromPageIndex > toPageIndex)
                {
                    int swap = fromPageIndex;
                    fromPageIndex = toPageIndex;
                    toPageIndex = swap;
                }
                break;
            default:
                throw new ArgumentException(StringDecoder.Lookup("", 60533));
        }
    }
    #endregion

    /// <summary>
    /// Splits the PDF document into several files page by page and optionally
    /// groups multiple pages into each file.
    /// </summary>
    /// <param name="inputPath">The input PDF file to be split.</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups. 
    /// E.g. 
    /// "1-5,8,10-12", "*"
    /// </param>
    public string[] SplitFile(string inputPath, string pageGroupsPattern)
    {
        return SplitFileToDirectory(inputPath, pageGroupsPattern, null);
    }

    /// <summary>
    /// Splits the PDF document into several files page by page and optionally
    /// groups multiple pages into each file.
    /// </summary>
    /// <param name="inputPath">The input PDF file to be split.</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups. 
    /// E.g. 
    /// "1-5,8,10-12", "*"
    /// </param>
    /// <param name="outputFolder">The path to output PDF files</param>
    public string[] SplitFileToDirectory(string inputPath, string pageGroupsPattern, string outputFolder)
    {
        if (!File.Exists(inputPath))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 62065), StringDecoder.Lookup("", 58027));
        }
        if (outputFolder == null)
        {
            // using the temporary folder
            outputFolder = Path.GetTempPath();
        }
        else
        {
            if (!Directory.Exists(outputFolder))
            {
                try
                {
                    Directory.CreateDirectory(outputFolder);
                }
                catch (Exception createError)
                {
                    throw new ArgumentException(StringDecoder.Lookup("", 61846), StringDecoder.Lookup("", 59981), createError);
                }
            }
        }
        inputPath = Path.GetFullPath(inputPath);
        List<string> outputFiles = new List<string>();
        string extension = Path.GetExtension(inputPath);
        if (string.IsNullOrEmpty(extension))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 62065), StringDecoder.Lookup("", 58027));
        }
        extension = extension.ToLower();
        if (extension == StringDecoder.Lookup("", 63654))
        {
            PdfDocument3 pdffile = null;
            try
            {
                this.ReportProgress(1);
                try
                {
                    pdffile = new PdfDocument3(inputPath);
                }
                catch (EncryptedStreamException)
                {
                    string password = string.Empty;
                    if (passwordRequested != null)
                    {
                        this.passwordRequested(this, inputPath, ref password);
                        pdffile = new PdfDocument3(inputPath, password);
                    }
                }
                catch (InvalidFormatException)
                {
                    throw new PdfParseException(StringDecoder.Lookup("", 61964));

                }
                if (pdffile == null)
                {
                    throw new NullDocumentException(StringDecoder.Lookup("", 63342));
                }
                bool allowFreeFormFormFilling = (pdffile.bzkp.bjpt() & 1024) == 1024;
                if ((int)pdffile.bzkp.capd != 0 && throwOnEncrypted && !allowFreeFormFormFilling)
                {
                    throw new EncryptedDocumentException(StringDecoder.Lookup("", 59543));
                }
                this.ReportProgress(2);
                int pagesCount = pdffile.bzkq.Count;
                int pagesCountDigits = pagesCount.ToString().Length;
                string[] ranges = GetPageRanges(pageGroupsPattern, pagesCount);
                for (int i = 0; i < ranges.Length; i++)
                {
                    string[] pageRange = ranges[i].Split(new char[] { '-' });
                    int fromPageIndex;
                    int toPageIndex;
                    GetPageRangeIndices(pageRange, pagesCount, out fromPageIndex, out toPageIndex);
                    if (fromPageIndex < 0 || toPageIndex > pagesCount - 1 || fromPageIndex > toPageIndex)
                    {
                        break;
                    }
                    string outFile = Path.GetFileNameWithoutExtension(inputPath);
                    outFile += StringDecoder.Lookup("", 61224);
                    if (fromPageIndex == toPageIndex)
                    {
                        outFile += string.Format(string.Format(StringDecoder.Lookup("", 59568), pagesCountDigits), fromPageIndex + 1);
                    }
                    else
                    {
                        outFile += string.Format(string.Format(StringDecoder.Lookup("", 59568), pagesCountDigits), fromPageIndex + 1) +
                            StringDecoder.Lookup("", 59847) + string.Format(string.Format(StringDecoder.Lookup("", 59568), pagesCountDigits), toPageIndex + 1);
                    }
                    outFile += Path.GetExtension(inputPath);
                    outFile = Path.Combine(outputFolder, outFile);
                    using (PdfDocument3 newFile = new PdfDocument3())
                    {
                        for (int pageIndex = fromPageIndex; pageIndex <= toPageIndex; pageIndex++)
                        {
                            newFile.bzkq.Add(pdffile.bzkq[pageIndex]);
                        }
                        newFile.bfeh(outFile);
                    }
                    if (compress)
                    {
                        string tempFileName = null;
                        using (FileStream fileReader = File.OpenRead(outFile))
                        {
                            using (Document pdfReader = new Document(fileReader, false, true))
                            {
                                if (!pdfReader.IsEncrypted)
                                {
                                    tempFileName = outFile + StringDecoder.Lookup("", 62856);
                                    using (FileStream fileWriter = File.Create(tempFileName))
                                    {
                                        using (PdfStamper pdfCompressor = new PdfStamper(pdfReader))
                                        {
                                            pdfCompressor.rrh = new PdfStamper.WriterProgress(this.CheckCancelled);
                                            pdfCompressor.rrl();
                                            pdfCompressor.rrm(fileWriter);
                                        }
                                    }
                                }
                            }
                        }
                        if (tempFileName != null)
                        {
                            File.Delete(outFile);
                            File.Move(tempFileName, outFile);
                        }
                    }
                    outputFiles.Add(outFile);
                    this.ReportProgress(2 + (float)(i + 1) / ranges.Length * 98f);
                }
            }
            catch (CancelException)
            {
                throw new OperationCancelledException();
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (ExtractionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new ExtractionException(StringDecoder.Lookup("", 62827) + exc.Message, exc);
            }
            finally
            {
                if (pdffile != null)
                {
                    pdffile.Dispose();
                }
            }
        }
        else if (extension == StringDecoder.Lookup("", 59821) || extension == StringDecoder.Lookup("", 59205))
        {
            PageCopier pdfpcv4r = new PageCopier();
            using (Stream inputStream = File.OpenRead(inputPath))
            {
                using (PdfPageSource pdfReader = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 59991), StringDecoder.Lookup("", 61776), inputStream, new StreamAdapter()))
                {
                    try
                    {
                        this.ReportProgress(2);
                        int pageCount = pdfReader.NumberOfDirectories();
                        string[] ranges = GetPageRanges(pageGroupsPattern, pageCount);
                        for (int i = 0; i < ranges.Length; i++)
                        {
                            string[] pageRange = ranges[i].Split(new char[] { '-' });
                            int fromPageIndex;
                            int toPageIndex;
                            GetPageRangeIndices(pageRange, pageCount, out fromPageIndex, out toPageIndex);
                            if (fromPageIndex < 0 || toPageIndex > pageCount - 1 || fromPageIndex > toPageIndex)
                            {
                                break;
                            }
                            string outputDir = outputFolder;
                            string outFile = Path.GetFileNameWithoutExtension(inputPath);
                            outFile += StringDecoder.Lookup("", 61224) + ranges[i] + extension;
                            outFile = Path.Combine(outputDir, outFile);
                            using (FileStream outputStream = new FileStream(outFile, FileMode.Create))
                            {
                                using (PdfPageSource pdfWriter = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 59991), StringDecoder.Lookup("", 59708), outputStream, new StreamAdapter()))
                                {
                                    for (int pageIndex = fromPageIndex; pageIndex <= toPageIndex; pageIndex++)
                                    {
                                        pdfpcv4r.yos = (CopyState)0;
                                        pdfpcv4r.yot = pdfpcv4r.ypa;
                                        pdfpcv4r.you = pdfpcv4r.ypb;
                                        pdfpcv4r.yov = (CopyFlag)0;
                                        pdfpcv4r.yow = 0;
                                        pdfpcv4r.yoq = -1;
                                        pdfpcv4r.yor = -1;
                                        pdfpcv4r.yox = pdfpcv4r.yoz;
                                        pdfReader.SetDirectory((short)pageIndex);
                                        pdfpcv4r.ypk(pdfReader, pdfWriter);
                                        pdfWriter.WriteDirectory();
                                    }
                                }
                            }
                            outputFiles.Add(outFile);
                            this.ReportProgress(2 + (float)(i + 1) / ranges.Length * 98f);
                        }
                    }
                    catch (CancelException)
                    {
                        throw new OperationCancelledException();
                    }
                    catch (ArgumentException)
                    {
                        throw;
                    }
                    catch (Exception exc)
                    {
                        throw new ExtractionException(StringDecoder.Lookup("", 62827) + exc.Message, exc);
                    }
                }
            }
        }
        return outputFiles.ToArray();
    }

    /// <summary>
    /// Splits the PDF document into several pseudo-files and optionally
    /// groups multiple pages into each file.
    /// </summary>
    /// <param name="inputStream">Input stream to be split</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups</param>
    /// <returns>The list of output documents as byte arrays.</returns>
    [ComVisible(false)]
    public byte[][] SplitStream(Stream inputStream, string pageGroupsPattern)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 61408), StringDecoder.Lookup("", 59888));
        }
        List<byte[]> outputStreams = new List<byte[]>();
        long position = inputStream.Position;
        byte[] buffer = new byte[4];
        inputStream.Read(buffer, 0, 4);
        inputStream.Position = position;
        string header = Encoding.ASCII.GetString(buffer);
        if (header != StringDecoder.Lookup("", 63408) && header != StringDecoder.Lookup("", 58608))
        {
            PdfDocument3 pdffile = null;
            try
            {
                this.ReportProgress(1d);
                try
                {
                    pdffile = new PdfDocument3(inputStream);
                }
                catch (EncryptedStreamException)
                {
                    string password = string.Empty;
                    if (passwordRequested != null)
                    {
                        this.passwordRequested(this, StringDecoder.Lookup("", 59888), ref password);
                        pdffile = new PdfDocument3(inputStream, password);
                    }
                }
                catch (InvalidFormatException)
                {
                    throw new PdfParseException(StringDecoder.Lookup("", 59226));

                }
                if (pdffile == null)
                {
                    throw new NullDocumentException(StringDecoder.Lookup("", 60918));
                }
                bool allowFreeFormFormFilling = (pdffile.bzkp.bjpt() & 1024) == 1024;
                if ((int)pdffile.bzkp.capd != 0 && throwOnEncrypted && !allowFreeFormFormFilling)
                {
                    throw new EncryptedDocumentException(StringDecoder.Lookup("", 58236));
                }
                this.ReportProgress(2d);
                int pagesCount = pdffile.bzkq.Count;
                string[] ranges = GetPageRanges(pageGroupsPattern, pagesCount);
                int fromPageIndex = -1;
                int toPageIndex;
                for (int i = 0; i < ranges.Length; i++)
                {
                    string[] pageRange = ranges[i].Split(new char[] { '-' });
                    GetPageRangeIndices(pageRange, pagesCount, out fromPageIndex, out toPageIndex);
                    if (fromPageIndex < 0 || toPageIndex > pdffile.bzkq.Count - 1 || fromPageIndex > toPageIndex)
                    {
                        throw new ArgumentException(StringDecoder.Lookup("", 61077));
                    }
                    MemoryStream outputStream = new MemoryStream();
                    using (PdfDocument3 newFile = new PdfDocument3())
                    {
                        for (int pageIndex = fromPageIndex; pageIndex <= toPageIndex; pageIndex++)
                        {
                            newFile.bzkq.Add(pdffile.bzkq[pageIndex]);
                        }
                        newFile.bfei(outputStream);
                        outputStream.Flush();
                        outputStream.Position = 0;
                    }
                    if (compress)
                    {
                        MemoryStream compressedOutputStream = new MemoryStream();
                        using (Document pdfReader = new Document(outputStream, false, true))
                        {
                            if (!pdfReader.IsEncrypted)
                            {
                                using (PdfStamper pdfCompressor = new PdfStamper(pdfReader))
                                {
                                    pdfCompressor.rrh = new PdfStamper.WriterProgress(this.CheckCancelled);
                                    pdfCompressor.rrl();
                                    pdfCompressor.rrm(compressedOutputStream);
                                }
                                compressedOutputStream.Flush();
                                compressedOutputStream.Position = 0;
                            }
                            else
                            {
                                outputStream.WriteTo(compressedOutputStream);
                            }
                        }
                        outputStream.Dispose();
                        outputStream = compressedOutputStream;
                    }
                    outputStreams.Add(outputStream.ToArray());
                    outputStream.Dispose();
                    this.ReportProgress(2 + (float)(i + 1) / ranges.Length * 98f);
                }
            }
            catch (CancelException)
            {
                throw new OperationCancelledException();
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (ExtractionException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new ExtractionException(StringDecoder.Lookup("", 61311) + exc.Message, exc);
            }
            finally
            {
                if (pdffile != null)
                {
                    pdffile.Dispose();
                }
            }
        }
        else
        {
            PageCopier pdfpcv4r = new PageCopier();
            using (PdfPageSource pdfReader = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 58211), StringDecoder.Lookup("", 61258), inputStream, new NullSink()))
            {
                try
                {
                    this.ReportProgress(2);
                    int pageCount = pdfReader.NumberOfDirectories();
                    string[] ranges = GetPageRanges(pageGroupsPattern, pageCount);
                    for (int i = 0; i < ranges.Length; i++)
                    {
                        string[] pageRange = ranges[i].Split(new char[] { '-' });
                        int fromPageIndex;
                        int toPageIndex;
                        GetPageRangeIndices(pageRange, pageCount, out fromPageIndex, out toPageIndex);
                        if (fromPageIndex < 0 || toPageIndex > pageCount - 1 || fromPageIndex > toPageIndex)
                        {
                            break;
                        }
                        MemoryStream outputStream = new MemoryStream();
                        using (PdfPageSource newFile = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 58211), StringDecoder.Lookup("", 58468), outputStream, new NullSink()))
                        {
                            for (int pageIndex = fromPageIndex; pageIndex <= toPageIndex; pageIndex++)
                            {
                                pdfpcv4r.yos = (CopyState)0;
                                pdfpcv4r.yot = pdfpcv4r.ypa;
                                pdfpcv4r.you = pdfpcv4r.ypb;
                                pdfpcv4r.yov = (CopyFlag)0;
                                pdfpcv4r.yow = 0;
                                pdfpcv4r.yoq = -1;
                                pdfpcv4r.yor = -1;
                                pdfpcv4r.yox = pdfpcv4r.yoz;
                                pdfReader.SetDirectory((short)pageIndex);
                                pdfpcv4r.ypk(pdfReader, newFile);
                                newFile.WriteDirectory();
                            }
                        }
                        outputStream.Flush();
                        outputStreams.Add(outputStream.ToArray());
                        outputStream.Dispose();
                        this.ReportProgress(2 + (float)(i + 1) / ranges.Length * 98f);
                    }
                }
                catch (CancelException)
                {
                    throw new OperationCancelledException();
                }
                catch (ArgumentException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    throw new ExtractionException(StringDecoder.Lookup("", 61311) + exc.Message, exc);
                }
            }
        }
        return outputStreams.ToArray();
    }

    /// <summary>
    /// Splits the PDF document into two files - one output file consisting of 
    /// the pages starting with firstPageNumber (e.g. for splitting on chapters) or
    /// ending with the page with pageNumber (e.g. for splitting on foreword) for
    /// the second file.
    /// </summary>
    /// <param name="inputPath">The input file to be split. Must be not null.</param>
    /// <param name="outputPathFirst">The first output file.</param>
    /// <param name="outputPathSecond">The second output file.</param>
    /// <param name="pageNumber">The 1-based page index to start the second split file or 
    /// to end the first split file.
    /// 
    /// 1 - split after the first page (page count is at least 2), 
    /// first file will contain one page.
    /// 2 - split after the second page (page count is at least 3)
    /// 3 - split after the third page (page count is at least 4)
    /// etc.
    /// 
    /// -1 - split before the last page, 
    /// -2 - split before the last but one page (page count is at least 3)
    /// -3 - split before the last but two pages (page count is at least 4)
    /// etc.
    /// </param>
    public void SplitIntoTwoFiles(string inputPath, string outputPathFirst, string outputPathSecond, int pageNumber)
    {
        string pageRange = string.Format(StringDecoder.Lookup("", 58809), pageNumber - 1, pageNumber);
        string[] results = SplitFile(inputPath, pageRange);
        switch (results.Length)
        {
            case 2:
                File.Delete(outputPathFirst);
                File.Move(results[0], outputPathFirst);
                File.Delete(outputPathSecond);
                File.Move(results[1], outputPathSecond);
                break;
            default:
                if (results.Length == 1)
                {
                    File.Delete(outputPathFirst);
                    File.Move(results[0], outputPathFirst);
                    return;
                }
                break;
        }
    }

    /// <summary>
    /// Splits the PDF document into two files - one output file consisting of 
    /// the pages starting with firstPageNumber (e.g. for splitting on chapters) or
    /// ending with the page with pageNumber (e.g. for splitting on foreword) for
    /// the second file.
    /// </summary>
    /// <param name="inputStream">The input file to be split. Must be not null and opened for reading and seeking.</param>
    /// <param name="outputStreamFirst">The first output file. Must be not null and opened for writing.</param>
    /// <param name="outputStreamSecond">The second output file. Must be not null and opened for writing.</param>
    /// <param name="pageNumber">The 1-based page index to start the second split file or 
    /// to end the first split file.
    /// 
    /// 1 - split after the first page (page count is at least 2), 
    /// first file will contain one page.
    /// 2 - split after the second page (page count is at least 3)
    /// 3 - split after the third page (page count is at least 4)
    /// etc.
    /// 
    /// -1 - split before the last page, 
    /// -2 - split before the last but one page (page count is at least 3)
    /// -3 - split before the last but two pages (page count is at least 4)
    /// etc.
    /// </param>
    [ComVisible(false)]
    public void SplitIntoTwoStreams(Stream inputStream, Stream outputStreamFirst, Stream outputStreamSecond, int pageNumber)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60086), StringDecoder.Lookup("", 60426));
        }
        if (outputStreamFirst == null || !outputStreamFirst.CanWrite)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60086), StringDecoder.Lookup("", 63168));
        }
        if (outputStreamSecond == null || !outputStreamSecond.CanWrite)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60086), StringDecoder.Lookup("", 62080));
        }
        string pageRange = string.Format(StringDecoder.Lookup("", 59987), pageNumber - 1, pageNumber);
        byte[][] results = SplitStream(inputStream, pageRange);
        outputStreamFirst.Write(results[0], 0, results[0].Length);
        outputStreamFirst.Flush();
        outputStreamSecond.Write(results[1], 0, results[1].Length);
        outputStreamSecond.Flush();
    }

    /// <summary>
    /// Splits the PDF document into several documents by the page groups pattern.
    /// </summary>
    /// <param name="inputStream">The input document to be split.</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups.</param>
    public object SplitToObjects(object inputStream, string pageGroupsPattern)
    {
        using (MemoryStream inputMemoryStream = new MemoryStream(ByteConverter.aqja(inputStream)))
        {
            byte[][] results = this.SplitStream(inputMemoryStream, pageGroupsPattern);
            object[] streams = new object[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                streams[i] = ByteConverter.aqjb(results[i]);
            }
            return streams;
        }
    }

    /// <summary>
    /// Splits the PDF document into two files - one file consisting of 
    /// the pages from the first to pageNumber (e.g. for splitting on foreword) 
    /// - the first output file and the second file with the pages from pageNumber+1 
    /// to the last page.
    /// </summary>
    /// <param name="inputPath">The input file to be split. Must be not null.</param>
    /// <param name="outputPathFirst">The first output file. Must be non-empty.</param>
    /// <param name="pageNumber">The 1-based page index to end the first split file.
    /// In contrast to the SplitIntoTwoFiles method, pageNumber parameter does not support
    /// negative values for counting page from the end of the file.
    /// 
    /// 1 - split after the first page (page count is at least 2), 
    /// first file will contain one page.
    /// 2 - split after the second page (page count is at least 3)
    /// 3 - split after the third page (page count is at least 4)
    /// etc.
    /// </param>
    public void ExtractPage(string inputPath, string outputPathFirst, int pageNumber)
    {
        string[] results = SplitFile(inputPath, pageNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
        if (results.Length > 0)
        {
            File.Delete(outputPathFirst);
            File.Move(results[0], outputPathFirst);
        }
    }

    /// <summary>
    /// Splits the PDF document into two documents - one document consisting of 
    /// the pages from the first to pageNumber (e.g. for splitting on foreword) 
    /// - the first output file and the second document with the pages from pageNumber+1 
    /// to the last page.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="outputStreamFirst">The first output file - a document with pages 
    /// from 1 to pageNumber. Must be non-empty and opened for writing.</param>
    /// <param name="pageNumber">The 1-based page index to end the first split file.
    /// In contrast to the SplitIntoTwoFiles method, pageNumber parameter does not support
    /// negative values for counting page from the end of the file.
    /// 
    /// 1 - split after the first page (page count is at least 2), 
    /// first file will contain one page.
    /// 2 - split after the second page (page count is at least 3)
    /// 3 - split after the third page (page count is at least 4)
    /// etc.
    /// </param>
    [ComVisible(false)]
    public void ExtractPageToStream(Stream inputStream, Stream outputStreamFirst, int pageNumber)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 63100), StringDecoder.Lookup("", 62954));
        }
        if (outputStreamFirst == null || !outputStreamFirst.CanWrite)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 63100), StringDecoder.Lookup("", 60675));
        }
        byte[][] results = SplitStream(inputStream, pageNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
        outputStreamFirst.Write(results[0], 0, results[0].Length);
        outputStreamFirst.Flush();
    }

    /// <summary>
    /// Splits the PDF document into two documents - one document consisting of 
    /// the pages from the first to pageNumber (e.g. for splitting on foreword) 
    /// - the first output file and the second document with the pages from pageNumber+1 
    /// to the last page.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="pageNumber">The 1-based page index to end the first split document.
    /// In contrast to the SplitIntoTwoFiles method, pageNumber parameter does not support
    /// negative values for counting page from the end of the file.
    /// 
    /// 1 - split after the first page (page count is at least 2), 
    /// first file will contain one page.
    /// 2 - split after the second page (page count is at least 3)
    /// 3 - split after the third page (page count is at least 4)
    /// etc.
    /// </param>
    public object ExtractPageObject(object inputStream, int pageNumber)
    {
        using (MemoryStream inputMemoryStream = new MemoryStream(ByteConverter.aqja(inputStream)))
        {
            using (MemoryStream outputMemoryStream = new MemoryStream())
            {
                this.ExtractPageToStream(inputMemoryStream, outputMemoryStream, pageNumber);
                return ByteConverter.aqjb(outputMemoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Splits the PDF document into three pieces - 
    /// pages from 1 to beginPageNumber - the first output document named outputPathFirst,
    /// pages from beginPageNumber to endPageNumber - the second output document named
    /// outputPathSecond and
    /// pages from endPageNumber+1 to the last page - the third output document named 
    /// outputPathThird.
    /// </summary>
    /// <param name="inputPath">The input document to be split. Must be non-null.</param>
    /// <param name="outputPathFirst">The first output document which will contain 
    /// pages from the first to beginPageNumber.</param>
    /// <param name="beginPageNumber">The starting 1-based page number of the 
    /// second output file.</param>
    /// <param name="endPageNumber">The ending 1-based page number of the 
    /// second output file.</param>
    public void ExtractRange(string inputPath, string outputPathFirst, int beginPageNumber, int endPageNumber)
    {
        string[] results = SplitFile(inputPath, string.Format(StringDecoder.Lookup("", 62567), beginPageNumber, endPageNumber));
        if (results.Length > 0)
        {
            File.Delete(outputPathFirst);
            File.Move(results[0], outputPathFirst);
        }
    }

    /// <summary>
    /// Splits the PDF document into three pieces - 
    /// pages from 1 to beginPageNumber - the first output document named outputPathFirst,
    /// pages from beginPageNumber to endPageNumber - the second output document named
    /// outputPathSecond and
    /// pages from endPageNumber+1 to the last page - the third output document named 
    /// outputPathThird.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be non-null and
    /// opened for reading and seeking.</param>
    /// <param name="outputStreamFirst">The first output document which will contain 
    /// pages from the first to beginPageNumber. Must be non-null and opened for writing.</param>
    /// <param name="beginPageNumber">The starting 1-based page number of the 
    /// second output document.</param>
    /// <param name="endPageNumber">The ending 1-based page number of the 
    /// second output document.</param>
    [ComVisible(false)]
    public void ExtractRangeToStream(Stream inputStream, Stream outputStreamFirst, int beginPageNumber, int endPageNumber)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60899), StringDecoder.Lookup("", 59124));
        }
        if (outputStreamFirst == null || !outputStreamFirst.CanWrite)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60899), StringDecoder.Lookup("", 60483));
        }
        byte[][] results = SplitStream(inputStream, string.Format(StringDecoder.Lookup("", 60780), beginPageNumber, endPageNumber));
        outputStreamFirst.Write(results[0], 0, results[0].Length);
        outputStreamFirst.Flush();
    }

    /// <summary>
    /// Splits the PDF document into three pieces - 
    /// pages from 1 to beginPageNumber - the first output document,
    /// pages from beginPageNumber to endPageNumber - the second output document and
    /// pages from endPageNumber+1 to the last page - the third output document.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be non-null and
    /// opened for reading and seeking.</param>
    /// <param name="beginPageNumber">The starting 1-based page number of the 
    /// second output document.</param>
    /// <param name="endPageNumber">The ending 1-based page number of the 
    /// second output document.</param>
    public object ExtractRangeObject(object inputStream, int beginPageNumber, int endPageNumber)
    {
        using (MemoryStream inputMemoryStream = new MemoryStream(ByteConverter.aqja(inputStream)))
        {
            using (MemoryStream outputMemoryStream = new MemoryStream())
            {
                this.ExtractRangeToStream(inputMemoryStream, outputMemoryStream, beginPageNumber, endPageNumber);
                return ByteConverter.aqjb(outputMemoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Splits the PDF document into two documents - the first document which 
    /// consists of the pages from 1 to pageNumber - the first page, 
    /// pages from pageNumber to the last one - the second document.
    /// </summary>
    /// <param name="inputPath">The input document path to be split. Must be not null.</param>
    /// <param name="outputPathFirst">The first output file with the first page to pageNumber. 
    /// Must be non-empty.</param>
    /// <param name="pageNumber">The 1-based page start index for the second document.
    /// Note: pageNumber should be neither the first and nor the last page number. 
    /// In the first case you will get a copy of the input document in the first last, 
    /// in the second case - the second output document will be empty.
    /// 
    /// 1 - not acceptable
    /// 2 - split before the second page (page count is at least 3)
    /// 3 - split before the third page (page count is at least 4)
    /// etc.
    /// </param>
    public void RemovePage(string inputPath, string outputPathFirst, int pageNumber)
    {
        RemovePageRange(inputPath, outputPathFirst, pageNumber, pageNumber);
    }

    /// <summary>
    /// Splits the PDF document into two documents - the first document which 
    /// consists of the pages from 1 to pageNumber - the first page, 
    /// pages from pageNumber to the last one - the second document.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="outputStreamFirst">The first output filewith the first page to pageNumber. 
    /// Must be non-empty and opened for writing.</param>
    /// <param name="pageNumber">The 1-based page start index for the second document.
    /// Note: pageNumber should be neither the first and nor the last page number. 
    /// In the first case you will get a copy of the input document in the first last, 
    /// in the second case - the second output document will be empty.
    /// 
    /// 1 - not acceptable
    /// 2 - split before the second page (page count is at least 3)
    /// 3 - split before the third page (page count is at least 4)
    /// etc.
    /// </param>
    [ComVisible(false)]
    public void RemovePageFromStream(Stream inputStream, Stream outputStreamFirst, int pageNumber)
    {
        RemovePageRangeFromStream(inputStream, outputStreamFirst, pageNumber, pageNumber);
    }

    /// <summary>
    /// Splits the PDF document into two documents - the first document which 
    /// consists of the pages from 1 to pageNumber - the first page, 
    /// pages from pageNumber to the last one - the second document.
    /// </summary>
    /// <param name="inputStream">The input document to be split. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="pageNumber">The 1-based page start index for the second document.
    /// Note: pageNumber should be neither the first and nor the last page number. 
    /// In the first case you will get a copy of the input document in the first last, 
    /// in the second case - the second output document will be empty.
    /// 
    /// 1 - not acceptable
    /// 2 - split before the second page (page count is at least 3)
    /// 3 - split before the third page (page count is at least 4)
    /// etc.
    /// </param>
    public object RemovePageObject(object inputStream, int pageNumber)
    {
        using (MemoryStream inputMemoryStream = new MemoryStream(ByteConverter.aqja(inputStream)))
        {
            using (MemoryStream outputMemoryStream = new MemoryStream())
            {
                this.RemovePageFromStream(inputMemoryStream, outputMemoryStream, pageNumber);
                return ByteConverter.aqjb(outputMemoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Removes a subset of pages from the document - all pages starting from
    /// from the 1-based index beginPageNumber and ending with endPageNumber 
    /// (both boundaries are inclusively deleted).
    /// </summary>
    /// <param name="inputPath">The input PDF document to be changed. Must be non-null.</param>
    /// <param name="outputPath">The output document. Must be non-empty.</param>
    /// <param name="beginPageNumber">The 1-based start index of removed pages.</param>
    /// <param name="endPageNumber">The 1-based end index of removed pages.</param>
    public void RemovePageRange(string inputPath, string outputPath, int beginPageNumber, int endPageNumber)
    {
        if (!File.Exists(inputPath))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60790), StringDecoder.Lookup("", 62126));
        }
        inputPath = Path.GetFullPath(inputPath);
        string extension = Path.GetExtension(inputPath);
        if (string.IsNullOrEmpty(extension))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60790), StringDecoder.Lookup("", 62126));
        }
        this.ReportProgress(1);
        extension = extension.ToLower();
        if (extension == StringDecoder.Lookup("", 58418))
        {
            PdfDocument3 pdffile = null;
            try
            {
                try
                {
                    pdffile = new PdfDocument3(inputPath);
                }
                catch (EncryptedStreamException)
                {
                    string password = string.Empty;
                    if (passwordRequested != null)
                    {
                        this.passwordRequested(this, inputPath, ref password);
                        pdffile = new PdfDocument3(inputPath, password);
                    }
                }
                catch (InvalidFormatException)
                {
                    throw new PdfParseException(StringDecoder.Lookup("", 57896));
                }
                if (pdffile == null)
                {
                    throw new NullDocumentException(StringDecoder.Lookup("", 62231));
                }
                bool allowFreeFormFormFilling = (pdffile.bzkp.bjpt() & 1024) == 1024;
                if ((int)pdffile.bzkp.capd != 0 && throwOnEncrypted && !allowFreeFormFormFilling)
                {
                    throw new EncryptedDocumentException(StringDecoder.Lookup("", 60652));
                }
                int fromPageIndex = beginPageNumber - 1;
                int toPageIndex = endPageNumber - 1;
                if (fromPageIndex < 0 || toPageIndex > pdffile.bzkq.Count - 1 || fromPageIndex > toPageIndex)
                {
                    throw new ArgumentException(StringDecoder.Lookup("", 58341), StringDecoder.Lookup("", 60072));
                }
                this.ReportProgress(2);
                using (PdfDocument3 newFile = new PdfDocument3())
                {
                    for (int pageIndex = 0; pageIndex < pdffile.bzkq.Count; pageIndex++)
                    {
                        if (pageIndex < fromPageIndex || pageIndex > toPageIndex)
                        {
                            newFile.bzkq.Add(pdffile.bzkq[pageIndex]);
                            this.ReportProgress(2 + (float)(pageIndex + 1) / pdffile.bzkq.Count * 98f);
                        }
                    }
                    newFile.bfeh(outputPath);
                }
            }
            catch (CancelException)
            {
                throw new OperationCancelledException();
            }
            finally
            {
                if (pdffile != null)
                {
                    pdffile.Dispose();
                }
            }
            if (compress)
            {
                string tempFileName;
                try
                {
                    tempFileName = null;
                    using (FileStream fileReader = File.OpenRead(outputPath))
                    {
                        using (Document pdfReader = new Document(fileReader, false, true))
                        {
                            if (!pdfReader.IsEncrypted)
                            {
                                tempFileName = Path.ChangeExtension(outputPath, StringDecoder.Lookup("", 60885));
                                using (FileStream fileWriter = File.Create(tempFileName))
                                {
                                    using (PdfStamper pdfCompressor = new PdfStamper(pdfReader))
                                    {
                                        pdfCompressor.rrh = new PdfStamper.WriterProgress(this.CheckCancelled);
                                        pdfCompressor.rrl();
                                        pdfCompressor.rrm(fileWriter);
                                    }
                                }
                            }
                        }
                    }
                    if (tempFileName != null)
                    {
                        File.Delete(outputPath);
                        File.Move(tempFileName, outputPath);
                    }
                }
                catch (CancelException)
                {
                    throw new OperationCancelledException();
                }
                catch (ArgumentException)
                {
                    throw;
                }
                catch (ExtractionException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    throw new ExtractionException(StringDecoder.Lookup("", 57344), exc);
                }
            }
            this.ReportProgress(100);
        }
        else if (extension == StringDecoder.Lookup("", 60536) || extension == StringDecoder.Lookup("", 59328))
        {
            PageCopier pdfpcv4r = new PageCopier();
            using (Stream inputStream = File.OpenRead(inputPath))
            {
                using (PdfPageSource pdfReader = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 60838), StringDecoder.Lookup("", 58812), inputStream, new StreamAdapter()))
                {
                    int pageCount = pdfReader.NumberOfDirectories();
                    int fromPageIndex = beginPageNumber - 1;
                    int toPageIndex = endPageNumber - 1;
                    if (fromPageIndex >= 0 && toPageIndex <= pageCount - 1 && fromPageIndex <= toPageIndex)
                    {
                        this.ReportProgress(1);
                        using (FileStream outputStream = new FileStream(outputPath, FileMode.Create))
                        {
                            using (PdfPageSource pdfWriter = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 60838), StringDecoder.Lookup("", 59003), outputStream, new StreamAdapter()))
                            {
                                for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                                {
                                    if (pageIndex < fromPageIndex || pageIndex > toPageIndex)
                                    {
                                        pdfpcv4r.yos = (CopyState)0;
                                        pdfpcv4r.yot = pdfpcv4r.ypa;
                                        pdfpcv4r.you = pdfpcv4r.ypb;
                                        pdfpcv4r.yov = (CopyFlag)0;
                                        pdfpcv4r.yow = 0;
                                        pdfpcv4r.yoq = -1;
                                        pdfpcv4r.yor = -1;
                                        pdfpcv4r.yox = pdfpcv4r.yoz;
                                        pdfReader.SetDirectory((short)pageIndex);
                                        pdfpcv4r.ypk(pdfReader, pdfWriter);
                                        pdfWriter.WriteDirectory();
                                        this.ReportProgress(1 + (float)(pageIndex + 1) / pageCount * 99f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ReportProgress(100);
        }
    }

    /// <summary>
    /// Removes a subset of pages from the document - all pages starting from
    /// from the 1-based index beginPageNumber and ending with endPageNumber 
    /// </summary>
    /// <param name="inputStream">The input PDF document to be changed. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="outputStream">The output document. Must be non-empty and opened for writing.</param>
    /// <param name="beginPageNumber">The 1-based start index of removed pages.</param>
    /// <param name="endPageNumber">The 1-based end index of removed pages.</param>
    [ComVisible(false)]
    public void RemovePageRangeFromStream(Stream inputStream, Stream outputStream, int beginPageNumber, int endPageNumber)
    {
        if (inputStream == null || !inputStream.CanRead || !inputStream.CanSeek)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 59195), StringDecoder.Lookup("", 62067));
        }
        MemoryStream tempMemoryStream = compress ? new MemoryStream() : null;
        long position = inputStream.Position;
        byte[] buffer = new byte[4];
        inputStream.Read(buffer, 0, 4);
        inputStream.Position = position;
        string header = Encoding.ASCII.GetString(buffer);
        bool saveToPdfPageReader = (header == StringDecoder.Lookup("", 61071) || header == StringDecoder.Lookup("", 58817));
        ReportProgress(1);
        if (!saveToPdfPageReader)
        {
            PdfDocument3 pdffile = null;
            try
            {
                try
                {
                    pdffile = new PdfDocument3(inputStream);
                }
                catch (EncryptedStreamException)
                {
                    string password = string.Empty;
                    if (passwordRequested != null)
                    {
                        this.passwordRequested(this, StringDecoder.Lookup("", 61756), ref password);
                        pdffile = new PdfDocument3(inputStream, password);
                    }
                }
                catch (InvalidFormatException)
                {
                    throw new PdfParseException(StringDecoder.Lookup("", 58578));
                }
                if (pdffile == null)
                {
                    throw new NullDocumentException(StringDecoder.Lookup("", 63040));
                }
                bool allowFreeFormFormFilling = (pdffile.bzkp.bjpt() & 1024) == 1024;
                if ((int)pdffile.bzkp.capd != 0 && throwOnEncrypted && !allowFreeFormFormFilling)
                {
                    throw new EncryptedDocumentException(StringDecoder.Lookup("", 57419));
                }
                int fromPageIndex = beginPageNumber - 1;
                int toPageIndex = endPageNumber - 1;
                if (fromPageIndex < 0 || toPageIndex > pdffile.bzkq.Count - 1 || fromPageIndex > toPageIndex)
                {
                    throw new ArgumentException(StringDecoder.Lookup("", 63466), StringDecoder.Lookup("", 59187));
                }
                this.ReportProgress(2);
                using (PdfDocument3 newFile = new PdfDocument3())
                {
                    for (int pageIndex = 0; pageIndex < pdffile.bzkq.Count; pageIndex++)
                    {
                        if (pageIndex < fromPageIndex || pageIndex > toPageIndex)
                        {
                            newFile.bzkq.Add(pdffile.bzkq[pageIndex]);
                            this.ReportProgress(2 + (float)(pageIndex + 1) / pdffile.bzkq.Count * 98f);
                        }
                    }
                    newFile.bfei(tempMemoryStream ?? outputStream);
                    outputStream.Flush();
                    outputStream.Position = 0;
                }
            }
            catch (CancelException)
            {
                throw new OperationCancelledException();
            }
            finally
            {
                if (pdffile != null)
                {
                    pdffile.Dispose();
                }
            }
            if (compress)
            {
                try
                {
                    tempMemoryStream.Position = 0;
                    using (Document pdfReader = new Document(tempMemoryStream, false, true))
                    {
                        if (!pdfReader.IsEncrypted)
                        {
                            using (PdfStamper pdfCompressor = new PdfStamper(pdfReader))
                            {
                                pdfCompressor.rrh = new PdfStamper.WriterProgress(this.CheckCancelled);
                                pdfCompressor.rrl();
                                pdfCompressor.rrm(outputStream);
                            }
                            outputStream.Flush();
                        }
                        else
                        {
                            tempMemoryStream.WriteTo(outputStream);
                        }
                    }
                }
                catch (CancelException)
                {
                    throw new OperationCancelledException();
                }
                catch (ArgumentException)
                {
                    throw;
                }
                catch (ExtractionException)
                {
                    throw;
                }
                catch (Exception exc)
                {
                    throw new ExtractionException(StringDecoder.Lookup("", 60005), exc);
                }
            }
        }
        else
        {
            PageCopier pdfpcv4r = new PageCopier();
            using (PdfPageSource pdfReader = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 58260), StringDecoder.Lookup("", 58483), inputStream, new NullSink()))
            {
                int pageCount = pdfReader.NumberOfDirectories();
                int fromPageIndex = beginPageNumber - 1;
                int toPageIndex = endPageNumber - 1;
                if (fromPageIndex >= 0 && toPageIndex <= pageCount - 1 && fromPageIndex <= toPageIndex)
                {
                    this.ReportProgress(1);
                    using (PdfPageSource newFile = PdfPageSource.ClientOpen(StringDecoder.Lookup("", 58260), "Page Removal", outputStream, new NullSink()))
                    {
                        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                        {
                            if (pageIndex < fromPageIndex || pageIndex > toPageIndex)
                            {
                                pdfpcv4r.yos = (CopyState)0;
                                pdfpcv4r.yot = pdfpcv4r.ypa;
                                pdfpcv4r.you = pdfpcv4r.ypb;
                                pdfpcv4r.yov = (CopyFlag)0;
                                pdfpcv4r.yow = 0;
                                pdfpcv4r.yoq = -1;
                                pdfpcv4r.yor = -1;
                                pdfpcv4r.yox = pdfpcv4r.yoz;
                                pdfReader.SetDirectory((short)pageIndex);
                                pdfpcv4r.ypk(pdfReader, newFile);
                                newFile.WriteDirectory();
                                this.ReportProgress(1 + (float)(pageIndex + 1) / pageCount * 99f);
                            }
                        }
                    }
                }
            }
        }
        this.ReportProgress(100);
    }

    /// <summary>
    /// Removes a subset of pages from the document - all pages starting from
    /// from the 1-based index beginPageNumber and ending with endPageNumber 
    /// </summary>
    /// <param name="inputStream">The input PDF document to be changed. Must be not null and 
    /// opened for reading and seeking.</param>
    /// <param name="beginPageNumber">The 1-based start index of removed pages.</param>
    /// <param name="endPageNumber">The 1-based end index of removed pages.</param>
    public object RemovePageRangeObject(object inputStream, int beginPageNumber, int endPageNumber)
    {
        using (MemoryStream inputMemoryStream = new MemoryStream(ByteConverter.aqja(inputStream)))
        {
            using (MemoryStream outputMemoryStream = new MemoryStream())
            {
                this.RemovePageRangeFromStream(inputMemoryStream, outputMemoryStream, beginPageNumber, endPageNumber);
                return ByteConverter.aqjb(outputMemoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Splits the PDF file by the page groups pattern and returns the output file paths. 
    /// </summary>
    /// <param name="inputPath">The input file with PDF data</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups</param>
    public object SplitToArray(string inputPath, string pageGroupsPattern)
    {
        return SplitToArrayInDirectory(inputPath, pageGroupsPattern, null);
    }

    /// <summary>
    /// Splits the PDF file by the page groups pattern and returns the output file paths. 
    /// </summary>
    /// <param name="inputPath">The input file with PDF data</param>
    /// <param name="pageGroupsPattern">The pattern specifying page groups</param>
    /// <param name="outputFolder">The path to output PDF files</param>
    public object SplitToArrayInDirectory(string inputPath, string pageGroupsPattern, string outputFolder)
    {
        string[] outputFiles = SplitFileToDirectory(inputPath, pageGroupsPattern, outputFolder);
        Object[] results = new object[outputFiles.Length];
        outputFiles.CopyTo(results, 0);
        return results;
    }

    /// <summary>
    /// Compresses the contents of the PDF file.
    /// </summary>
    /// <param name="inputFile">The input PDF file. It is replaced by the compressed file.</param>
    public void CompressFile(string inputFile)
    {
        if (!File.Exists(inputFile))
        {
            throw new ArgumentException(StringDecoder.Lookup("", 63082), StringDecoder.Lookup("", 58401));
        }
        try
        {
            string tempOutput = null;
            using (FileStream inputStream = File.OpenRead(inputFile))
            {
                tempOutput = Path.ChangeExtension(inputFile, StringDecoder.Lookup("", 60248));
                using (FileStream outputStream = new FileStream(tempOutput, FileMode.Create))
                {
                    CompressStream(inputStream, outputStream);
                }
            }
            if (tempOutput != null)
            {
                File.Delete(inputFile);
                File.Move(tempOutput, inputFile);
            }
        }
        catch (CancelException)
        {
            throw new OperationCancelledException();
        }
        catch (ExtractionException)
        {
            throw;
        }
        catch (Exception exc)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 60204), exc);
        }
    }

    /// <summary>
    /// Compresses the contents of the PDF stream.
    /// </summary>
    /// <param name="inputStream">The input PDF stream. Must be non-null, opened for reading and seeking.</param>
    /// <param name="outputStream">The output PDF stream. Must be non-null, opened for writing.</param>
    public void CompressStream(Stream inputStream, Stream outputStream)
    {
        if (inputStream == null || !inputStream.CanRead)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60906), StringDecoder.Lookup("", 63508));
        }
        if (outputStream == null || !outputStream.CanWrite)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 62815), StringDecoder.Lookup("", 58368));
        }
        inputStream.Position = 0;
        outputStream.Position = 0;
        using (Document pdfReader = new Document(inputStream, false, true))
        {
            using (PdfStamper pdfCompressor = new PdfStamper(pdfReader))
            {
                pdfCompressor.rrh = new PdfStamper.WriterProgress(this.CheckCancelled);
                pdfCompressor.rrl();
                pdfCompressor.rrm(outputStream);
                return;
            }
        }
    }

    #region Helper methods
    internal void ReportProgress(double percent)
    {
        progressPercent = percent;
        ProgressCallback progressHandler = this.progressChanged;
        if (progressHandler != null)
        {
            bool reThrow = false;
            progressHandler(this, progressPercent, ref reThrow);
            if (reThrow)
            {
                throw new CancelException();
            }
        }
    }

    internal void CheckCancelled()
    {
        ProgressCallback progressHandler = this.progressChanged;
        if (progressHandler != null)
        {
            bool reThrow = false;
            progressHandler(this, progressPercent, ref reThrow);
            if (reThrow)
            {
                throw new CancelException();
            }
        }
    }
    #endregion
}
