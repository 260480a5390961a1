// A row of values as one CSV line.
using System;
using System.Collections.Generic;
using System.Text;

namespace Bytescout.PDFExtractor
{
	internal static class CSVUtils
	{
		/// <summary>The values joined by the separator; a value is enclosed in quotation marks (each of its own doubled)
		/// where it needs them, or always when QuoteWhenNeeded is off.</summary>
		internal static string MakeSeparatedStringFromRow(List<object> row, CSVOptions options)
		{
			var line = new StringBuilder();
			for (int i = 0; i < row.Count; i++)
			{
				if (i > 0)
					line.Append(options.SeparatorSymbol);
				string value = Convert.ToString(row[i]) ?? "";
				value = value.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", options.NewLineReplacement);
				bool quote = !options.QuoteWhenNeeded || value.IndexOf(options.SeparatorSymbol) >= 0 || value.IndexOf(options.QuotationSymbol) >= 0;
				if (quote)
				{
					string mark = options.QuotationSymbol.ToString();
					value = mark + value.Replace(mark, mark + mark) + mark;
				}
				line.Append(value);
			}
			return line.ToString();
		}
	}
}
