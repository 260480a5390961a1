// An extractor refuses or fails an operation.
using System;

internal class ExtractionException : Exception
{
    internal ExtractionException(string message) : base(message)
    {
    }

    internal ExtractionException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
