// Written from its callers (BaseExtractor.ProgressChanged, TextExtractor, XmlReportExporter; the root family
// calls it ProgressStage): the operation a progress report is about.
internal enum OperationType
{
    LoadingDocument,
    TextExtraction,
    Processing
}
