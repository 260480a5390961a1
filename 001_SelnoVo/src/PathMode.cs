// Written from its callers (SelnoVo/LineExtractor): which lines ExtractPaths finds: the lines that cross the
// page's units, the units' outlines, or both.
internal enum PathMode
{
    CrossUnitsOutlines,
    UnitsOutlines,
    All
}
