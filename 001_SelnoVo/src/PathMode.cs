// Which lines ExtractPaths finds: the lines that cross the page's units (vertical: across the text lines), the units'
// outlines (horizontal), or both.
internal enum PathMode
{
    CrossUnitsOutlines,
    UnitsOutlines,
    All
}
