// The kind of a scanned page (WidgetState.State, which the table extractor sets from the length of a page's text).
internal enum DocumentKind
{
    Short,
    Long
}
