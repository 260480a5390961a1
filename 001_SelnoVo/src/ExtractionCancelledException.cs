// A progress handler cancelled the operation.
using System;

internal class ExtractionCancelledException : Exception
{
    internal ExtractionCancelledException() : base("The operation was cancelled.")
    {
    }
}
