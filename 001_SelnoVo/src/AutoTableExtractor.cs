// Finds the tables of a page, or of its extraction area, with no settings: first the grids of ruling lines (bordered
// tables); where there are none, the blocks of rows that hold three cells or more. Like RegionTableExtractor, the
// evaluation copy refuses it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Bytescout.PDFExtractor;

internal class AutoTableExtractor : TableExtractorBase
{
    internal override OutputFormat2 Layout
    {
        get { return OutputFormat2.RegionTable; }
    }

    public AutoTableExtractor(string registrationName, string registrationKey) : base(registrationName, registrationKey)
    {
    }

    public AutoDetectionResult DetectTables(int pageIndex)
    {
        if (RegInfo.IsRestricted && !RegInfo.IsUnlocked)
            throw new ExtractionException("The table detection is not available in the evaluation copy.");
        if (Document == null)
            throw new ExtractionException("No document loaded.");
        if (!ByteConverter.IsValidIndex(Document.PageEntries, pageIndex))
            throw new IndexOutOfRangeException("Page index is out of range.");
        ProcessDeferredProfiles();
        AutoDetectionResult result = new AutoDetectionResult();
        LayoutEngine page = Pages[pageIndex];
        foreach (ColumnDetectionMode mode in new[] { ColumnDetectionMode.BorderedTables, ColumnDetectionMode.ContentGroupsAndBorders })
        {
            ColumnDetectionMode = mode;
            SetupExtractor(page);
            if (ApplyExtractionArea(page, ExtractionAreaInternal))
                page.rah();
            page.MinItems = 3;
            page.ColumnCount = 3;
            page.GridSpacing = 0;
            page.Tolerance = 0;
            page.IsNested = true;
            for (ColumnGroup group = page.RestartSegments(false); group != null; group = page.NextSegment(false))
                result.Add(new DetectedTable(group.Bounds, ColumnEdges(group, page)));
            if (result.Count > 0)
                break;
        }
        result.Sort((a, b) => a.Bounds.Top.CompareTo(b.Bounds.Top));
        return result;
    }

    // a bordered table's column edges come from its cells, another's from the page's column starts within it
    private static float[] ColumnEdges(ColumnGroup group, LayoutEngine page)
    {
        List<float> edges = group.CellRegions != null && group.CellRegions.Length > 0
            ? group.CellRegions.Where(column => column.Length > 0).Select(column => column.Min(cell => cell.Left)).ToList()
            : page.ColumnStarts.Select(x => (float)x).Where(x => x >= group.Bounds.Left - 1f && x < group.Bounds.Right).ToList();
        edges.Add(group.Bounds.Right);
        return edges.Distinct().OrderBy(x => x).ToArray();
    }
}
