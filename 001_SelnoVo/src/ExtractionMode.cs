// How an extractor keeps the pages it has read. Standard (the default) keeps every page; Normal disposes of a page when
// another is read.
internal enum ExtractionMode
{
    Standard,
    Normal,
    Default = Standard
}
