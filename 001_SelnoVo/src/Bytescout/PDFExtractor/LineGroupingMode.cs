// How lines are grouped; cast to the layout's LayoutMode2.
namespace Bytescout.PDFExtractor
{
    internal enum LineGroupingMode
    {
        None,
        GroupByRows,
        GroupByColumns,
        JoinOrphanedRows
    }
}
