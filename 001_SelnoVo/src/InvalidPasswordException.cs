// The password does not open the document.
using System;

internal class InvalidPasswordException : Exception
{
    internal InvalidPasswordException(string message) : base(message)
    {
    }
}
