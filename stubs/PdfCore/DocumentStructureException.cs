// Stand-in for the PDF SDK reader's DocumentStructureException (namespace Bytescout.PDF): a file the reader cannot parse.
using System;

namespace Bytescout.PDF
{
    internal class DocumentStructureException : Exception
    {
        internal DocumentStructureException(string message) : base(message)
        {
        }

        internal DocumentStructureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
