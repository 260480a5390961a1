// How the table structure finds its columns. TableExtractorBase casts it to the layout's DetectionMode, whose first
// five values follow these (BorderedTables is the layout's LineBreaking: the grids of ruling lines).
namespace Bytescout.PDFExtractor
{
    internal enum ColumnDetectionMode
    {
        ContentGroupsAndBorders,
        ContentGroups,
        Borders,
        BorderedTables,
        ContentGroupsAI
    }
}
