using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;

using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using DiffConfig = DiffPlex.Differ;
using SideBySideDiff = DiffPlex.DiffBuilder.Model.SideBySideDiffModel;
using InlineDiff = DiffPlex.DiffBuilder.Model.DiffPaneModel;

/*
 * Main Comparison Class
 * Builds comparison data from data sources and writes the difference reports
 */
internal class DocumentComparer : DiffEngineBase
{
    private const string ReportStyleSheet = ".mainContent{margin:20px 0 0}body{font-family:\"Segoe UI\",\"Microsoft Sans Serif\",Arial,Geneva,Sans-Serif;font-size:.8em}.formField{padding:15px}.newTextInput,.oldTextInput{float:left}.diffBar{width:3%;height:100%;float:left;position:relative;background:#DDD}.diffBarLineLeft,.diffBarLineRight{width:50%;float:left;height:0;cursor:pointer}.inView{background-image:url(../Content/InView.png);background-repeat:repeat}.activeBar{position:absolute;top:0;background-color:#69F;opacity:.5;filter:alpha(opacity='50')}.diffBox{margin-left:auto;margin-right:auto;border:2px solid #000}.leftPane,.rightPane{float:left;width:50%}.diffHeader{font-weight:700;padding:2px 0 2px 10px;background-color:#FFF;text-align:center}.diffPane{margin-right:0;padding:0;overflow:auto;font-family:Courier New;font-size:1em}.diffTable{width:100%;height:100%}.line{padding-left:.2em;white-space:nowrap;width:100%}.lineNumber{padding:0 .3em;background-color:#FFF;text-align:right}.InsertedLine{background-color:#FF0}.ModifiedLine{background-color:#DCDCFF}.DeletedLine{background-color:#FFC864}.UnchangedLine{background-color:#FFF}.ImaginaryLine{background-color:#C8C8C8}.InsertedCharacter{background-color:#FFFF96}.DeletedCharacter{background-color:#C86464}.clear{clear:both}.diffTable{font-size:1em}.diffTable tr {vertical-align: top;height: 16px;}";

    /// <summary>
    /// The diff settings (public access)
    /// </summary>
    internal DiffSettings Options { get { return options; } }

    public event PasswordRequestHandler Changed;

    public string LeftName
    {
        get { return Options.Name; }
        set { Options.Name = value; }
    }

    public string RightName
    {
        get { return Options.Key; }
        set { Options.Key = value; }
    }

    /// <summary>
    /// Ignore whitespace
    /// </summary>
    public bool IgnoreWhitespace
    {
        get { return ignoreWhitespace; }
        set { ignoreWhitespace = value; }
    }

    /// <summary>
    /// Name of the old file
    /// </summary>
    public string LeftFileName { get; private set; }

    /// <summary>
    /// Name of the second file
    /// </summary>
    public string RightFileName { get; private set; }

    /// <summary>
    /// Difference in percentage terms
    /// </summary>
    public decimal Percentage { get; private set; }

    /// <summary>
    /// Returns true if no differences are found
    /// </summary>
    public bool AreIdentical
    {
        get {
            return ModifiedCount == 0
                && InsertedCount == 0
                && DeletedCount == 0;
        }
    }

    /// <summary>
    /// Number of inserted lines of difference
    /// </summary>
    public int InsertedCount { get; private set; }
    
    /// <summary>
    /// Number of deleted lines of difference
    /// </summary>
    public int DeletedCount { get; private set; }

    /// <summary>
    /// Number of modified lines of difference
    /// </summary>
    public int ModifiedCount { get; private set; }

    public long ByteCount { get; private set; }

    #region Inner data members
    /// <summary>
    /// Side by side differences per page
    /// </summary>
    private List<KeyValuePair<int, SideBySideDiff>> sideBySideDiffs;

    /// <summary>
    /// Inline differences per page
    /// </summary>
    private List<KeyValuePair<int, InlineDiff>> inlineDiffs;

    /// <summary>
    /// The diff settings
    /// </summary>
    private readonly DiffSettings options = new DiffSettings();

    /// <summary>
    /// Ignore whitespace
    /// </summary>
    private bool ignoreWhitespace = true;
    #endregion

    /// <summary>
    /// Default constructor
    /// </summary>
    public DocumentComparer() { Reset(); }

    /// <summary>
    /// Sets the names of both sides
    /// </summary>
    /// <param name="oldText">The name of the first side</param>
    /// <param name="newText">The name of the second side</param>
    public DocumentComparer(string oldText, string newText) : this() 
    {
        LeftName = oldText;
        RightName = newText;
    }

    /// <summary>
    /// Resets the data members
    /// </summary>
    private void Reset()
    {
        LeftFileName = null;
        RightFileName = null;
        sideBySideDiffs = new List<KeyValuePair<int, SideBySideDiff>>();
        inlineDiffs = new List<KeyValuePair<int, InlineDiff>>();
        InsertedCount = 0;
        DeletedCount = 0;
        ModifiedCount = 0;
        Percentage = 0.0M;
        ByteCount = 0;
    }

    /// <summary>
    /// Compares two files
    /// </summary>
    /// <param name="oldFile">full path to the old path</param>
    /// <param name="newFile">full path to the new path</param>
    /// <returns>difference percentage (at most 100)</returns>
    public decimal ComparePaths(string oldFile, string newFile) 
    {
        return ComparePathsInRange(oldFile, newFile, 0, -1);
    }

    /// <summary>
    /// Compares two files
    /// </summary>
    /// <param name="oldFile">full path to the old path</param>
    /// <param name="newFile">full path to the new path</param>
    /// <param name="firstPage">first page to compare</param>
    /// <param name="lastPage">last page to compare</param>
    /// <returns>difference percentage (at most 100)</returns>
    public decimal ComparePathsInRange(string oldFile, string newFile, int firstPage, int lastPage) 
    {
        if (Options.IsRestricted && !Options.IsUnlocked) {
            throw new ExtractionException("");
        }
        if (string.IsNullOrEmpty(oldFile)) {
            throw new ArgumentException("", "oldFile");
        }
        if (!File.Exists(oldFile)) {
            throw new System.ArgumentException("", "oldFile");
        }
        if (string.IsNullOrEmpty(newFile) || !File.Exists(newFile)) {
            throw new System.ArgumentException("", "newFile");
        }
        LeftFileName = Path.GetFileName(oldFile);
        RightFileName = Path.GetFileName(newFile);

        using (ExtractorEngine oldContent = new ExtractorEngine(LeftName, RightName))
        {
            using (ExtractorEngine newContent = new ExtractorEngine(LeftName, RightName))
            {
                oldContent.TrimSpaces = IgnoreWhitespace;
                newContent.TrimSpaces = IgnoreWhitespace;
                oldContent.LoadDocumentFromFile(oldFile);
                newContent.LoadDocumentFromFile(newFile);
                return CompareDocumentsInRange(oldContent, newContent, firstPage, lastPage);
            }
        }
    }

    /// <summary>
    /// Compare two streams
    /// </summary>
    /// <param name="oldStream">the old stream</param>
    /// <param name="newStream">the new stream</param>
    /// <returns>difference percentage (at most 100)</returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public decimal CompareStreams(System.IO.Stream oldStream, System.IO.Stream newStream) 
    {
        return CompareStreamsInRange(oldStream, newStream, 0, -1);
    }

    /// <summary>
    /// Compare two streams
    /// </summary>
    /// <param name="oldStream">the old stream</param>
    /// <param name="newStream">the new stream</param>
    /// <param name="firstPage">first page to compare</param>
    /// <param name="lastPage">last page to compare</param>
    /// <returns>difference percentage (at most 100)</returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public decimal CompareStreamsInRange(System.IO.Stream oldStream, System.IO.Stream newStream, int firstPage, int lastPage) 
    {
        if (Options.IsRestricted && !Options.IsUnlocked) {
            throw new ExtractionException("");
        }
        if (oldStream == null) {
            throw new System.ArgumentException("", "oldStream");
        }
        if (newStream == null) {
            throw new System.ArgumentException("", "newStream");
        }
        LeftFileName = "Unavailable";
        RightFileName = "Unavailable";

        using (ExtractorEngine oldContent = new ExtractorEngine(LeftName, RightName))
        {
            using (ExtractorEngine newContent = new ExtractorEngine(LeftName, RightName))
            {
                oldContent.TrimSpaces = IgnoreWhitespace;
                newContent.TrimSpaces = IgnoreWhitespace;
                oldContent.LoadDocumentFromStream(oldStream);
                newContent.LoadDocumentFromStream(newStream);
                return CompareDocumentsInRange(oldContent, newContent, firstPage, lastPage);
            }
        }
    }


    /// <summary>
    /// Compares two extractor objects
    /// </summary>
    /// <param name="oldObject">The object storing the first file</param>
    /// <param name="newObject">The object storing the second file</param>
    /// <returns>difference percentage (at most 100)</returns>
    public decimal CompareDocuments(TableExtractorBase oldObject, TableExtractorBase newObject) 
    {
        return CompareDocumentsInRange(oldObject, newObject, 0, -1);
    }

    /// <summary>
    /// Compares two extractor objects
    /// </summary>
    /// <param name="oldObject">The object storing the first file</param>
    /// <param name="newObject">The object storing the second file</param>
    /// <param name="firstPage">first page to compare</param>
    /// <param name="lastPage">last page to compare</param>
    /// <returns>difference percentage (at most 100)</returns>
    public decimal CompareDocumentsInRange(TableExtractorBase oldObject, TableExtractorBase newObject, int firstPage, int lastPage) 
    {
        if (Options.IsRestricted && !Options.IsUnlocked) {
            throw new ExtractionException("");
        }
        if (oldObject == null) {
            throw new ArgumentException();
        }
        if (newObject == null) {
            throw new ArgumentException();
        }
        Type oldCompareType = oldObject.GetType();
        var newObjectType = newObject.GetType();
        if (oldCompareType != newObjectType) {
            throw new ExtractionException("");
        }
        if (oldCompareType != typeof(ExtractorEngine) && oldCompareType != typeof(CsvTextExtractor) && oldCompareType != typeof(XmlExtractor) && oldCompareType != typeof(ListDocument) && oldCompareType != typeof(XmlReportExporter)) {
            throw new ExtractionException("" + oldCompareType.Name);
        }
        if (newObjectType != typeof(ExtractorEngine) && newObjectType != typeof(CsvTextExtractor) && newObjectType != typeof(XmlExtractor) && newObjectType != typeof(ListDocument) && newObjectType != typeof(XmlReportExporter)) {
            throw new ExtractionException("" + newObjectType.Name);
        }
        if (lastPage < 0) {
            lastPage = oldObject.GetPageCount() - 1;
        }
        if (lastPage < firstPage) {
            throw new ArgumentException("");
        }
        Reset();
        if (string.IsNullOrEmpty(LeftFileName)) {
            LeftFileName = oldObject.Document.bquk;
        }
        if (string.IsNullOrEmpty(LeftFileName)) {
            LeftFileName = "Unavailable";
        }
        if (string.IsNullOrEmpty(RightFileName)) {
            RightFileName = newObject.Document.bquk;
        }
        if (string.IsNullOrEmpty(RightFileName)) {
            RightFileName = "Unavailable";
        }

        decimal accumulatedPercents = 0.0M;
        int insCounter = 0, delCounter = 0, modCounter = 0;
        for (int i = firstPage; i <= lastPage; i++) {
            int pageIns, pageDel, pageMod;
            SideBySideDiff diff;
            InlineDiff sxsDiff;
            accumulatedPercents += Compare(GetContentByPage(oldObject, i), GetContentByPage(newObject, i), out diff, out sxsDiff, out pageDel, out pageIns, out pageMod);
            sideBySideDiffs.Add(new KeyValuePair<int, SideBySideDiff>(i, diff));
            inlineDiffs.Add(new KeyValuePair<int, InlineDiff>(i, sxsDiff));
            insCounter += pageIns;
            delCounter += pageDel;
            modCounter += pageMod;
        }
        InsertedCount = insCounter;
        DeletedCount = delCounter;
        ModifiedCount = modCounter;
        Percentage = Math.Min(accumulatedPercents / (lastPage - firstPage + 1), 100.0M);
        return Percentage;
    }

    /// <summary>
    /// Gets text by page number out of an extractor
    /// </summary>
    /// <param name="extractor"></param>
    /// <param name="pageNumber"></param>
    /// <returns></returns>
    private string GetContentByPage(ExtractorBase extractor, int pageNumber) {
        if (extractor is ExtractorEngine) {
            return ((ExtractorEngine)extractor).GetTextFromPage(pageNumber);
        } else if (extractor is CsvTextExtractor) {
            return ((CsvTextExtractor)extractor).GetCSVFromPage(pageNumber);
        } else if (extractor is XmlExtractor) {
            return ((XmlExtractor)extractor).GetPageXmlString(pageNumber);
        } else if (extractor is ListDocument) {
            return ((ListDocument)extractor).GetJSONData(pageNumber);
        } else if (extractor is XmlReportExporter) {
            return ((XmlReportExporter)extractor).GetXmlString(pageNumber, pageNumber);
        }
        throw new ExtractionException("" + extractor.GetType().Name);
    }

    /// <summary>
    /// Performs the comparison of two page texts
    /// </summary>
    /// <param name="strOld">the first string</param>
    /// <param name="strNew">the second string</param>
    /// <param name="diffBase">the object holding the whole diff</param>
    /// <param name="diffSxs">the object holding the inline diff</param>
    /// <param name="oldCharDifference">number of deleted lines</param>
    /// <param name="newCharDifference">number of inserted lines</param>
    /// <param name="modCharDifference">number of modified lines</param>
    /// <returns>difference percentage of the page</returns>
    private decimal Compare(string strOld, string strNew, out SideBySideDiff diffBase, out InlineDiff diffSxs, out int oldCharDifference, out int newCharDifference, out int modCharDifference) {
        var differ = new SideBySideDiffBuilder(new DiffConfig());
        diffBase = differ.BuildDiffModel(strOld, strNew);
        var inlineBuilder = new InlineDiffBuilder(new DiffConfig());
        diffSxs = inlineBuilder.BuildDiffModel(strOld, strNew);
        int count = diffBase.OldText.Lines.Count(item => item.Type == ChangeType.Deleted)
            + diffBase.NewText.Lines.Count(item => item.Type == ChangeType.Deleted);
        oldCharDifference = count;
        newCharDifference = diffBase.OldText.Lines.Count(item => item.Type == ChangeType.Inserted)
            + diffBase.NewText.Lines.Count(item => item.Type == ChangeType.Inserted);
        modCharDifference = diffBase.OldText.Lines.Count(item => item.Type == ChangeType.Modified)
            + diffBase.NewText.Lines.Count(item => item.Type == ChangeType.Modified);
        if (diffBase.OldText.Lines.Count == 0) {
            return 100;
        }
        return ((decimal)oldCharDifference + newCharDifference + modCharDifference) * 100 / diffBase.OldText.Lines.Count;
    }


    /// <summary>
    /// Builds HTML Report
    /// </summary>
    /// <returns>HTML Report</returns>
    private string BuildReport() 
    {
       var sb = new StringBuilder();
        sb.AppendLine("<html>");
        sb.AppendLine("<Head>");
        sb.AppendLine("<Link rel='Stylesheet' type='text/css' href='diff.css' />");
        sb.AppendLine("</Head>");
        sb.AppendLine("<Body>");
        
        sb.AppendLine("<div class=\"mainContent group\">");
        sb.AppendLine("<div class=\"formField group\">");
        sb.AppendLine("<div class=\"oldTextInput\">");

        foreach (var item in sideBySideDiffs) {
            var pageNumber = item.Key;
            var oldDiffComp = PrepareContent(item.Value.OldText.Lines);
            var newDiffComp = PrepareContent(item.Value.NewText.Lines);
            sb.AppendLine("<div class=\"LineText\">");
            sb.AppendLine("<div class=\"diffHeader\">");
            sb.AppendLine("<strong>" + HttpUtility.HtmlEncode(LeftFileName) + ": Page " + (pageNumber + 1) +"</strong>");
            sb.AppendLine("</div>");
            sb.AppendLine("<pre>" + oldDiffComp + "</pre>");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("<div class=\"LineText\">");
            sb.AppendLine("<strong>" + HttpUtility.HtmlEncode(RightFileName) + ": Page " + (pageNumber + 1) + "</strong>");
            sb.AppendLine("</div>");
            sb.AppendLine("<pre>" + newDiffComp + "</pre>");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("<HR>");
            sb.AppendLine("");
        }

        sb.AppendLine("");
        sb.AppendLine("</body>");
        sb.AppendLine("</html>");
        return sb.ToString();
    }
    
    /// <summary>
    /// Prepares each data line in a report to be serialized for the 'File compare results' report
    /// </summary>
    /// <param name="dataList"></param>
    /// <returns></returns>
    private string PrepareContent(List<DiffPiece> dataList) {
        string strOldContent = "";
        foreach (var line in dataList) {
            var lineNumber = (line.Position.HasValue) ? line.Position.ToString() : "#";
            var changeType = line.Type.ToString() + ": ";
            var diff = PrepareLine(line);
            strOldContent += "<div class=\"lineNumber\">" + lineNumber + "</div><div class=\"diffType\">" + changeType + "</div><div class=\"diff\">" + diff + "</div>";
        }
        return strOldContent;
    }

    /// <summary>
    /// Encodes the diff text of a line before it is written to an HTML file
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private string PrepareLine(DiffPiece item) {
        string strOldContent = "";
        if (string.IsNullOrEmpty(item.Text)) {
            return strOldContent;
        }
        var spaceText = " ";
        var spanText = "</span>";
        switch (item.Type) {
            case ChangeType.Deleted:
            case ChangeType.Inserted:
            case ChangeType.Unchanged:
                {
                    strOldContent += HttpUtility.HtmlEncode(item.Text).Replace(" ", spaceText)
                        .Replace("", spanText);
                    break;
                }
            case ChangeType.Modified:
                foreach (var character in item.SubPieces) {
                    //Imaginary sub pieces are not shown
                    if (character.Type != ChangeType.Imaginary) {
                        strOldContent += "<span class='" + character.Type.ToString() + "Char'>" + HttpUtility.HtmlEncode(character.Text).Replace(" ", spaceText) + "</span>";
                    }
                }
                break;
        }
        return strOldContent;
    }

    /// <summary>
    /// Generates an HTML file with all the differences found.
    /// </summary>
    /// <param name="pathFileName"></param>
    /// <returns>true on success</returns>
    public bool SaveHtmlReport(string pathFileName) {
        string strDiff = BuildReport();
        File.WriteAllText(pathFileName, strDiff);
        return true;
    }

    /// <summary>
    /// Writes the HTML report with all the differences found into a stream
    /// </summary>
    /// <param name="output">The output stream</param>
    /// <returns>true on success</returns>
	[System.Runtime.InteropServices.ComVisible(false)]
    public bool WriteHtmlReport(System.IO.Stream output) {
        string strDiff = BuildReport();
        var bytes = Encoding.UTF8.GetBytes(strDiff);
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
        return true;
    }
    
    /// <summary>
    /// Generates a diff text file by comparing the text of each page.
    /// </summary>
    /// <returns>the text of the diff</returns>
    private string GeneratePerLineDifferenceReport() {
        var sb = new StringBuilder();
        foreach (var item in inlineDiffs) {
            foreach (var change in item.Value.Lines) {
                switch (change.Type) {
                    case ChangeType.Inserted: {
                            sb.Append("+ ");
                            break;
                        }
                    case ChangeType.Deleted: {
                            sb.Append("- ");
                            break;
                        }
                    default: {
                            sb.Append("  ");

                            break;
                        }
                }
                sb.AppendLine(change.Text);
            }
            sb.AppendLine();
        }
        return sb.ToString();
    }

    /// <summary>
    /// Generates a file with all the differences found, made by comparing the lines in each page.
    /// </summary>
    /// <param name="pathFileName"></param>
    /// <returns>true on success</returns>
    public bool SaveTextReport(string pathFileName) {
        string strDiff = GeneratePerLineDifferenceReport();
        File.WriteAllText(pathFileName, strDiff);
        return true;
    }

    /// <summary>
    /// Writes the diff text made by comparing the text of each page into a stream
    /// </summary>
    /// <param name="output">The output stream</param>
    /// <returns>true on success</returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public bool WriteTextReport(System.IO.Stream output) {
        string strDiff = GeneratePerLineDifferenceReport();
        var bytes = Encoding.UTF8.GetBytes(strDiff);
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
        return true;
    }

    [System.Flags]
    public enum LineKinds
    {
        Unchanged = 0x01,
        Deleted = 0x02,
        Inserted = 0x04,
        Modified = 0x08,
        All = Unchanged|Deleted|Inserted|Modified
    };

    public class DiffOutputLine {
        public int Index { get; set; }
        public int Position { get; set; }
        public string Text { get; set; }
        public LineKinds Kind { get; set; }

        public DiffOutputLine(int pageNumber, int lineNumber, string text, LineKinds type) {
            Index = pageNumber;
            Position = lineNumber;
            Text = text;
            Kind = type;
        }
    }

	[System.Runtime.InteropServices.ComVisible(false)]
    public List<DiffOutputLine> CollectOutputLines(LineKinds renderingType) 
    {
        var backList = new List<DiffOutputLine>();
        foreach (var item in inlineDiffs) 
        {
            var pageNumber = item.Key;
            var diffComparison = item.Value;
            List<DiffPiece> dataList = diffComparison.Lines;
            foreach (var change in dataList) {
                int? lineInPage = change.Position;
                switch (change.Type) {
                    case ChangeType.Unchanged: {
                        if ((renderingType & LineKinds.Unchanged) > 0) {
                            backList.Add(new DiffOutputLine(pageNumber, (lineInPage == null) ? -1 : lineInPage.Value, change.Text, LineKinds.Unchanged));
                        }
                        break;
                    }
                    case ChangeType.Deleted: {
                            if ((renderingType & LineKinds.Deleted) > 0) {
                                backList.Add(new DiffOutputLine(pageNumber, (lineInPage == null) ? -1 : lineInPage.Value, change.Text, LineKinds.Deleted));
                            }
                            break;
                        }
                    case ChangeType.Inserted: {
                            if ((renderingType & LineKinds.Inserted) > 0) {
                                backList.Add(new DiffOutputLine(pageNumber, (lineInPage == null) ? -1 : lineInPage.Value, change.Text, LineKinds.Inserted));
                            }
                            break;
                        }
                    case ChangeType.Modified: {
                        if ((renderingType & LineKinds.Modified) > 0) {
                            backList.Add(new DiffOutputLine(pageNumber, (lineInPage == null) ? -1 : lineInPage.Value, change.Text, LineKinds.Modified));
                        }
                        break;
                    }
                }
            }
        }
        return backList;
    }

}
