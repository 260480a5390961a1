// Which edge of the text the columns are aligned by; cast to the layout's TextAlignmentMode.
namespace Bytescout.PDFExtractor
{
    internal enum ColumnDetectionByTextAlignment
    {
        Left
    }
}
