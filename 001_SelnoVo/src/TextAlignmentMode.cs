// Written from its callers (TableExtractorBase.SetupExtractor): the edge of the text that columns are aligned by
// (the extractor's ColumnDetectionByTextAlignment).
internal enum TextAlignmentMode
{
    Left
}
