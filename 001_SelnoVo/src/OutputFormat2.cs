// What an extractor makes of the page's layout; TableExtractorBase hands it to the page (LayoutEngine.Format).
internal enum OutputFormat2
{
    Text,
    Csv,
    Xml,
    XmlExtraction,
    Spreadsheet,
    JSON,
    PageTable,
    RegionTable
}
