// A file that is not a PDF document.
using System;

internal class PdfParseException : Exception
{
    internal PdfParseException(string message) : base(message)
    {
    }

    internal PdfParseException(string message, Exception inner) : base(message, inner)
    {
    }
}
