// Stand-in for the PDF SDK reader's EncryptionException (namespace Bytescout.PDF): an encryption the reader cannot handle.
using System;

namespace Bytescout.PDF
{
    internal class EncryptionException : Exception
    {
    }
}
