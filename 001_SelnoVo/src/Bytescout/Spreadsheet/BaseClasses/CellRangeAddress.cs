/*
 * Parses range text such as "B3", "$A$1:C5", "A:C" or "R2C3:R4C5" into first and last row and
 * column bounds, each with a relative flag. GetCellRangeAddress first runs an A1 state machine. If
 * that raises SpreadsheetReferenceException, it passes the same text to GetCellRangeAddressR1C1,
 * whose own errors reach the caller. Both parsers start every bound at -1 and buffer letters and
 * digits for one side of the colon at a time. They write the first bound when the colon is met and
 * the last bound after the loop, then fill any bound still at -1 from the other side or from zero.
 */
using System;
using System.Text;

namespace Bytescout.Spreadsheet.BaseClasses
{
	/// <summary>
	/// A class that wraps range address. I.e. rectangular range of cells that can
	/// exist as an individual entity in the Spreadsheet;
	/// </summary>
	public struct CellRangeAddress
	{
  		/// <summary>
		/// Initializes a new CellRangeAddress and sets row and column range values.
		/// </summary>
		/// <param name="firstRow">first row index of the range</param>
		/// <param name="lastRow">last row index of the range</param>
		/// <param name="firstColumn">first column index of the range</param>
		/// <param name="lastColumn">last column index of the range</param>
		public CellRangeAddress(int firstRow, int lastRow, int firstColumn, int lastColumn)
		{
			// Every relative flag starts true. The A1 parser clears a flag when a '$' precedes
			// that part, and the R1C1 parser overwrites the flags from square brackets.
			FirstRow = firstRow;
			LastRow = lastRow;
			FirstColumn = firstColumn;
			LastColumn = lastColumn;
			FirstRowRelative = true;
			LastRowRelative = true;
			FirstColumnRelative = true;
			LastColumnRelative = true;
		}

		/// <summary>
		/// Gets first row of the range.
		/// </summary>
		public int FirstRow;

		/// <summary>
		/// Gets last row of the range.
		/// </summary>
		public int LastRow;

		/// <summary>
		/// Gets first column of the range.
		/// </summary>
		public int FirstColumn;

		/// <summary>
		/// Gets last column of the range.
		/// </summary>
		public int LastColumn;

		/// <summary>
		/// False marks an absolute part; the A1 parser sets it false for text such as "A$1" or
		/// "$A$1".
		/// </summary>
		public bool FirstRowRelative;

		public bool LastRowRelative;

		public bool FirstColumnRelative;

		public bool LastColumnRelative;


		/// <summary>
		/// Walks the upper-cased text one character at a time with dsc as the state: letters build
		/// the column, digits build the row, and '$' marks the next part absolute. A rejected
		/// character throws, and the catch below retries the text as R1C1, so "R2C3" fails here on
		/// the 'C' after its digits.
		/// </summary>
		public static CellRangeAddress GetCellRangeAddress(string A1Ref)
		{
			string a = A1Ref.ToUpper();
			// isComma selects which side's flags a '$' clears. noColumn and isUnderline record a
			// first side that had no letters or no digits.
			bool isComma = false;
			bool noColumn = false;
			bool isUnderline = false;
			StringBuilder row = new StringBuilder();
			StringBuilder column = new StringBuilder();
			// -1 marks a bound not yet read; the fix-ups after the loop test for it.
			CellRangeAddress result = new CellRangeAddress(-1,-1,-1,-1);



			dsa.dsc dsc = dsa.dsc.InitialState;
			try
			{
				for(int i = 0; i < a.Length; i++)
				{
					if(a[i] == ':')
					{
						// A first side with only letters, as in "A:C", sets isUnderline. A first
						// side with only digits, as in "1:3", sets noColumn.
						if(row.Length > 0)
							result.FirstRow = int.Parse(row.ToString()) - 1;
						else
							isUnderline = true;

						if(column.Length > 0)
							result.FirstColumn = dyv.bfxb(column.ToString());
						else
							noColumn = true;

						isComma = true;
						row.Remove(0, row.Length);
						column.Remove(0, column.Length);
						dsc = dsa.dsc.InitialState;
						// Steps past the colon so that the switch reads the first character of the
						// second side, starting again from InitialState.
						i++;
					}

					switch(dsc)
					{
						case dsa.dsc.InitialState:
							if(a[i] >= 'A' && a[i] <= 'Z')
							{
								column.Append(a[i]);
								dsc = dsa.dsc.Column;
							}
							else if(char.IsDigit(a,i))
							{
								row.Append(a[i]);
								dsc = dsa.dsc.Row;
							}
							else if(a[i] == '$')
							{
								// '$' stores nothing; the letter or digit that follows is the part
								// marked absolute.
								dsc = dsa.dsc.Dollar;
							}
							else
							{
								throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
							}

							continue;
						case dsa.dsc.Column:
							if(a[i] >= 'A' && a[i] <= 'Z')
							{
								column.Append(a[i]);
								dsc = dsa.dsc.Column;
							}
							else if(char.IsDigit(a,i))
							{
								row.Append(a[i]);
								dsc = dsa.dsc.Row;
							}
							else if(a[i] == '$')
							{
								// A '$' after letters may only be followed by digits, as in "A$1".
								dsc = dsa.dsc.DollarColumn;
							}
							else
							{
								throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
							}

							continue;
						case dsa.dsc.Dollar:
							if(a[i] >= 'A' && a[i] <= 'Z')
							{
								// Once the colon has been passed, isComma directs the flag to the
								// last bound.
								if(isComma)
									result.LastColumnRelative = false;
								else
									result.FirstColumnRelative = false;
								column.Append(a[i]);
								dsc = dsa.dsc.Column;
							}
							else if(char.IsDigit(a,i))
							{
								if(isComma)
									result.LastRowRelative = false;
								else
									result.FirstRowRelative = false;
								row.Append(a[i]);
								dsc = dsa.dsc.Row;
							}
							else
							{
								throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
							}
							continue;
						case dsa.dsc.DollarColumn:
							if(char.IsDigit(a,i))
							{
								if(isComma)
									result.LastRowRelative = false;
								else
									result.FirstRowRelative = false;
								row.Append(a[i]);
								dsc = dsa.dsc.Row;
							}
							else
							{
								throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
							}
							continue;
						case dsa.dsc.Row:
							// Once digits have started, only more digits are accepted, so letters
							// after a row number throw.
							if(char.IsDigit(a,i))
								row.Append(a[i]);
							else
							{
								throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
							}
							continue;
					}
				}
				// For "1:3", LastRow becomes 2 and LastColumn becomes 255, and the fix-up below
				// sets FirstRow 0 and FirstColumn 0.
				if(row.Length > 0)
				{
					// A letter-only first side followed by digits, as in "A:3", is rejected.
					if(isUnderline)
					{
						throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
					}

					result.LastRow = int.Parse(row.ToString()) - 1;

					if(noColumn)
					{
						result.LastColumn = 255;
					}		
				}
				if(column.Length > 0)
				{
					// A digit-only first side followed by letters, as in "1:C", is rejected.
					if(noColumn)
					{
						throw new SpreadsheetReferenceException(dat.axsp + " (" + A1Ref + ")");
					}

					result.LastColumn = dyv.bfxb(column.ToString());

					if(isUnderline)
					{
						result.LastRow = 65535;
					}		
				}
	            // With no colon the first bound copies the last and the last takes the first's flag,
	            // so "B3" gives rows 2 to 2. 65535 marks a column-only range, which starts at row 0.
	            if (result.FirstRow == -1)
	            {
	                if (result.LastRow == 65535)
						result.FirstRow = 0;
	                else
						result.FirstRow = result.LastRow;

					result.LastRowRelative = result.FirstRowRelative;
	            }

	            if (result.FirstColumn == -1)
	            {
	                if (result.LastColumn == 255)
						result.FirstColumn = 0;
	                else
						result.FirstColumn = result.LastColumn;

					result.LastColumnRelative = result.FirstColumnRelative;
	            }
				return result;
			}
			catch (SpreadsheetReferenceException)
			{
				// Exceptions from the R1C1 parser are not caught here, so text that neither form
				// accepts throws from that call.
				return GetCellRangeAddressR1C1(A1Ref);
			}
		}

		/// <summary>
		/// Reads 'R' followed by digits as the row and 'C' followed by digits as the column,
		/// storing each number minus one. Square brackets mark a part as relative and allow a
		/// leading '-'. "R2C3" gives row 1 and column 2, both absolute; "R[-1]C[2]" stores -2 and 1
		/// with both flags true.
		/// </summary>
		internal static CellRangeAddress GetCellRangeAddressR1C1(string a)
		{
			string b = a.ToUpper();
			bool noColumn = false;
			bool noRow = false;
			StringBuilder row = new StringBuilder();
			StringBuilder column = new StringBuilder();
			CellRangeAddress result = new CellRangeAddress(-1,-1,-1,-1);
			// Set by '[', reset at each colon, and copied to the matching flag when that bound is
			// stored.
			bool isColumnRelative = false;
			bool isRowRelative = false;


			dsa.dsc dsc = dsa.dsc.InitialState;
            for (int i = 0; i < b.Length; i++)
            {
				if (b[i] == ':')
				{
					if (row.Length > 0)
					{
						result.FirstRow = int.Parse(row.ToString()) - 1;
						result.FirstRowRelative = isRowRelative;
					}
					else
						noRow = true;

					if (column.Length > 0)
					{
						result.FirstColumn = int.Parse(column.ToString()) - 1;
						result.FirstColumnRelative = isColumnRelative;
					}
					else
						noColumn = true;

					isColumnRelative = false;
					isRowRelative = false;
					row.Remove(0, row.Length);
					column.Remove(0, column.Length);
					dsc = dsa.dsc.InitialState;
					i++;
				}

                switch (dsc)
                {
                    case dsa.dsc.InitialState:
                        // Only 'R' or 'C' may start a part. After a closing ']' the machine
                        // returns here, which is how the 'C' in "R[1]C2" is read.
                        if (b[i] == 'C')
                            dsc = dsa.dsc.InitialColumn;
                        else if (b[i] == 'R')
                            dsc = dsa.dsc.Row;
                        else
							throw new SpreadsheetReferenceException(dat.axsp + " (" + a + ")");
						continue;
                    case dsa.dsc.Row:
						// A '-' is taken only straight after '['. A 'C' ends an unbracketed row
						// only when digits were read, so "RC" throws.
						if (char.IsDigit(b, i))
							row.Append(b[i]);
						else if (b[i] == '[' && row.Length == 0)
							isRowRelative = true;
						else if (b[i] == '-' && row.Length == 0 && isRowRelative != false)
							row.Append(b[i]);
						else if (b[i] == ']' && row.Length > 0 && isRowRelative != false)
							dsc = dsa.dsc.InitialState;
						else if (b[i] == 'C' && row.Length > 0)
							dsc = dsa.dsc.InitialColumn;
						else
						{
							throw new SpreadsheetReferenceException(dat.axsp + " (" + a + ")");
						}
						continue;
					case dsa.dsc.InitialColumn:
						if (char.IsDigit(b, i))
							column.Append(b[i]);
						else if (b[i] == '[' && column.Length == 0)
							isColumnRelative = true;
						else if (b[i] == '-' && column.Length == 0 && isColumnRelative != false)
							column.Append(b[i]);
						else if (b[i] == ']' && column.Length > 0 && isColumnRelative != false)
							dsc = dsa.dsc.InitialState;
						else
						{
							throw new SpreadsheetReferenceException(dat.axsp + " (" + a + ")");
						}
						continue;
				}
			}
			// For "R1:R3", the first side has no column, so LastColumn becomes 16384 and
			// FirstColumn becomes 0 below.
			if(row.Length > 0)
			{
                if (noRow)
                {
					throw new SpreadsheetReferenceException(dat.axsp + " (" + a + ")");
                } else
                {
					result.LastRow = int.Parse(row.ToString()) - 1;
					result.LastRowRelative = isRowRelative;
				}
				if(noColumn)
				{
					result.LastColumn = 16384;
				}		
			}
			// For "C2:C4", the columns become 1 to 3, LastRow becomes 1048576, and FirstRow
			// becomes 0 below.
			if(column.Length > 0)
            {
                if (noColumn)
                {
					throw new SpreadsheetReferenceException(dat.axsp + " (" + a + ")");
                } else
                {
					result.LastColumn = int.Parse(column.ToString()) - 1;
					result.LastColumnRelative = isColumnRelative;
				}
				if(noRow)
				{
					result.LastRow = 1048576;
				}		
			}
            // Without a colon, the first bound copies both the value and the flag of the last
            // bound. This is the reverse of the A1 parser, whose last flag copies the first.
            if (result.FirstRow == -1)
            {
                if (noRow)
					result.FirstRow = 0;
                else
					result.FirstRow = result.LastRow;

				result.FirstRowRelative = result.LastRowRelative;
            }

            if (result.FirstColumn == -1)
            {
                if (noColumn)
					result.FirstColumn = 0;
                else
					result.FirstColumn = result.LastColumn;

				result.FirstColumnRelative = result.LastColumnRelative;
            }
			return result;
		}
	}
}
