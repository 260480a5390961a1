// What a line found on a page parts: a line that crosses the page's units (a divider between them), or the outline of a
// unit.
internal enum CaptureState
{
    UnitsLine,
    DivideUnitsLine
}
