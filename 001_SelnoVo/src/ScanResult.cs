/// <summary>
/// Holds the outcome of one SensitiveDataDetector.Scan call. PageCount is the whole document's page
/// count, and PagesScanned is the size of the clamped page range. PagePercents has one entry per
/// scanned page, in page order. AveragePercent is the plain mean of those entries, not a ratio over
/// all pages. Matches lists the hits grouped by page, then by policy and pattern order in the
/// configuration. BuildReport renders this object as text or JSON.
/// </summary>
internal class ScanResult
{
    private string documentName;

    private int pageCount;

    private int pagesScanned;

    private double averagePercent;

    private double[] pagePercents;

    private SensitiveMatch[] matches;

    public string DocumentName
    {
        get
        {
            return this.documentName;
        }
        internal set
        {
            this.documentName = value;
        }
    }

    public int PageCount
    {
        get
        {
            return this.pageCount;
        }
        internal set
        {
            this.pageCount = value;
        }
    }

    public int PagesScanned
    {
        get
        {
            return this.pagesScanned;
        }
        internal set
        {
            this.pagesScanned = value;
        }
    }

    public double AveragePercent
    {
        get
        {
            return this.averagePercent;
        }
        internal set
        {
            this.averagePercent = value;
        }
    }

    public double[] PagePercents
    {
        get
        {
            return this.pagePercents;
        }
        internal set
        {
            this.pagePercents = value;
        }
    }

    public SensitiveMatch[] Matches
    {
        get
        {
            return this.matches;
        }
        internal set
        {
            this.matches = value;
        }
    }
}
