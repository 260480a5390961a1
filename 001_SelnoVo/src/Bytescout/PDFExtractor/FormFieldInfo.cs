// Written from its callers (PdfDocument.ExtractFormFields, PdfInfoView, which shows them as JSON): a form
// field of a document.
namespace Bytescout.PDFExtractor
{
    internal class FormFieldInfo
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }
}
