// Stand-in for the PDF SDK's reader (outside code): a field of the document's form (AcroForm), as PdfPig reads
// it. Name is the full name (the partial names of the field and its parents joined by '.'), Value its value as
// text ("" for none; a check box or radio group gives the name of its state), Bounds its widget's rectangle in
// points from the page's top-left corner (empty where the field has no widget of its own).
using System.Drawing;

internal sealed class FieldEntry
{
    internal string Name = "";
    internal string Kind = "";
    internal string Value = "";
    internal bool Multiline;
    internal int PageIndex = -1;
    internal RectangleF Bounds = RectangleF.Empty;
}
