// Whether a page's extraction area takes the items that reach into it or only those inside it
// (BaseExtractor.ApplyExtractionArea names it RegionMode). Its values follow ExtractionAreaUsageMode.
internal enum AreaUsageMode
{
    Intersecting,
    Inside
}
