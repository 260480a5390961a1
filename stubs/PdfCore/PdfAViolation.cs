// Stand-in for the PDF SDK reader's PdfAViolation (namespace Bytescout.PDF): why a document is not PDF/A.
namespace Bytescout.PDF
{
    internal enum PdfAViolation
    {
        Encryption
    }
}
