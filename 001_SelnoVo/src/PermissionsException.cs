// The document's permissions forbid the operation.
using System;

internal class PermissionsException : Exception
{
    internal PermissionsException(string message) : base(message)
    {
    }
}
