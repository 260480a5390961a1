// Written from its callers (BaseExtractor.ProgressChanged): the operation a progress report is about.
internal enum OperationType
{
    LoadingDocument
}
