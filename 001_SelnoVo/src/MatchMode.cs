// Whether a StyledTextFilter's text must equal an item's text or only occur in it.
internal enum MatchMode
{
    Exact,
    Partial
}
