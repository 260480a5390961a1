// Which occurrences after the first a search takes by their font size: the same size (None), the same or larger, or any
// size.
internal enum ExtractionMode2
{
    None,
    LargerSize,
    AnySize
}
