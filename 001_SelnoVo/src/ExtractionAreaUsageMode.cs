// Written from its caller (BaseExtractor.ExtractionAreaUsageMode): which objects an extraction area takes.
internal enum ExtractionAreaUsageMode
{
    UseAllIntersectingObjects,
    UseObjectsCompetelyInsideAreaOnly
}
