// A form field of a document (PdfInfoView shows them as JSON).
namespace Bytescout.PDFExtractor
{
    internal class FormFieldInfo
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }
}
