internal static partial class exx
{
    /// <summary>
    /// States of the A1 reference parser in CellRange(string).
    /// </summary>
    internal enum exz
    {
        /// <summary>At the start of a part.</summary>
        bmsl,
        /// <summary>After a leading $: a column or a row follows.</summary>
        bmsm,
        /// <summary>Reading column letters.</summary>
        bmsn,
        /// <summary>Reading row digits.</summary>
        bmso,
        /// <summary>After a $ that follows the letters: row digits follow.</summary>
        bmsp,
    }
}

/// <summary>
/// Error messages of the spreadsheet reference parsing.
/// </summary>
internal static class ErrorMessages
{
    internal const string bdnn = "Invalid cell reference";
}

namespace Bytescout.Spreadsheet
{
    /// <summary>
    /// Thrown when a cell reference text cannot be parsed.
    /// </summary>
    internal class SpreadsheetReferenceException : System.Exception
    {
        public SpreadsheetReferenceException(string message) : base(message)
        {
        }
    }
}
