// An input the operation cannot use (a missing data folder, font or language file).
using System;

internal class InvalidInputException : Exception
{
    internal InvalidInputException(string message) : base(message)
    {
    }

    internal InvalidInputException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
