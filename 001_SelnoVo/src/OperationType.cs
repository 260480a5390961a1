// Written from its callers (BaseExtractor.ProgressChanged, TextExtractor, XmlReportExporter): the operation a
// progress report is about.
internal enum OperationType
{
    LoadingDocument,
    TextExtraction,
    Processing
}
