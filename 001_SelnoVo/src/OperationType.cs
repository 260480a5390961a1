// The operation a progress report is about (the root family calls it ProgressStage).
internal enum OperationType
{
    LoadingDocument,
    TextExtraction,
    Processing
}
