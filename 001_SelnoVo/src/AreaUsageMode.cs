// Written from its callers (TableExtractorBase.SetupExtractor, BaseExtractor.ApplyExtractionArea, which names it
// RegionMode): whether a page's extraction area takes the items that reach into it or only those inside it.
// Its values follow ExtractionAreaUsageMode.
internal enum AreaUsageMode
{
    Intersecting,
    Inside
}
