// Which objects an extraction area takes.
internal enum ExtractionAreaUsageMode
{
    UseAllIntersectingObjects,
    UseObjectsCompetelyInsideAreaOnly
}
