// Stand-in for the PDF SDK writer's EncryptedStreamException (the SDK family calls it
// WrongPasswordException): the document is encrypted and the password given does not open it.
using System;

internal class EncryptedStreamException : Exception
{
    internal EncryptedStreamException(string message) : base(message)
    {
    }
}
