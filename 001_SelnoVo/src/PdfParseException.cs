// Written from its callers (PdfMerger): a file that is not a PDF document.
using System;

internal class PdfParseException : Exception
{
    internal PdfParseException(string message) : base(message)
    {
    }
}
