// Written from its callers (BaseExtractor.ProgressChanged; the root family calls it ProgressStage): the operation a progress report is about.
internal enum OperationType
{
    LoadingDocument,
    Processing
}
