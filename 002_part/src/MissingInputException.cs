using System;

#pragma warning disable 108,169,219,414,546,649

internal class MissingInputException : ProcessingException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MissingInputException"/> class.
    /// </summary>
    public MissingInputException()
    : base(StringTable2.ccbi("ByteScout.DocumentParser", 61226))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MissingInputException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public MissingInputException(string message)
    : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MissingInputException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    public MissingInputException(string message, Exception innerException)
    : base(message, innerException)
    {
    }
}
