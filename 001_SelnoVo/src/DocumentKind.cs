// Written from its callers (WidgetState.State, which the table extractor sets from the length of a page's
// text): the kind of a scanned page.
internal enum DocumentKind
{
    Short,
    Long
}
