// Stand-in for the PDF SDK writer's InvalidFormatException: the data is not a PDF document.
using System;

internal class InvalidFormatException : Exception
{
    internal InvalidFormatException(string message) : base(message)
    {
    }
}
