// The PDF core failed on a document.
using System;

internal class DocumentProcessingException : Exception
{
    internal DocumentProcessingException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
