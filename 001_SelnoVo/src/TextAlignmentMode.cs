// The edge of the text that columns are aligned by (the extractor's ColumnDetectionByTextAlignment).
internal enum TextAlignmentMode
{
    Left
}
