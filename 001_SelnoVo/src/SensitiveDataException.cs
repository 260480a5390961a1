/*
 * A distinct ExtractionException subtype, so handlers can catch this case separately.
 */
using System;
internal class SensitiveDataException : ExtractionException
{
    public SensitiveDataException(string message)
        : base(message)
    {
    }
    /// <summary>
    /// Preserves the underlying exception as the cause.
    /// </summary>
    public SensitiveDataException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
