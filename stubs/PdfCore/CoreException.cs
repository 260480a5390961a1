// Stand-in for the PDF SDK reader's CoreException (namespace Bytescout.PDF): a failure inside the reader, e.g. a cancelled load.
using System;

namespace Bytescout.PDF
{
    internal class CoreException : Exception
    {
        internal CoreException(string message) : base(message)
        {
        }
    }
}
