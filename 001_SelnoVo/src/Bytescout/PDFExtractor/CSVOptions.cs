// How a row is written as CSV.
namespace Bytescout.PDFExtractor
{
	internal class CSVOptions
	{
		public char SeparatorSymbol = ',';

		public char QuotationSymbol = '"';

		// what a line break inside a value is written as
		public string NewLineReplacement = " ";

		// quote a value only where it holds the separator, the quotation mark or a line break
		public bool QuoteWhenNeeded = true;
	}
}
