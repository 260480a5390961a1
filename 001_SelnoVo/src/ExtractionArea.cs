// Written from its callers (MainForm.DrawOverlays, ExtractionHelper.cs): the current search/extraction
// result, a list of found elements (bvfr) each with its bounds in points (bvfj).
using System.Collections.Generic;
using System.Drawing;

internal class ExtractionArea
{
    internal List<ExtractionElement> bvfr = new List<ExtractionElement>();
}

internal class ExtractionElement
{
    internal RectangleF bvfj;
}
