using System;

#pragma warning disable 108,169,219,414,546,649

internal class ParseException : ProcessingException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ParseException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public ParseException(string message)
    : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParseException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    public ParseException(string message, Exception innerException)
    : base(message, innerException)
    {
    }
}
