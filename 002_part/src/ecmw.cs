// CellRange's base is not in the project and none of its members is used.
using fbs = System.Object;

/// <summary>
/// Holds a rectangular block as zero-based, inclusive row and column bounds, plus four flags that
/// say whether each bound is relative. It can be built from numbers, from a text reference or from
/// eight bytes, and it can be written back as text or as bytes.
/// </summary>
internal class CellRange : fbs
{
    //  Fields
    private int firstRow;
    private int lastRow;
    private int firstColumn;
    private int lastColumn;

    //  Properties
    public int FirstRow
    {
        get
        {
            return this.firstRow;
        }
        set
        {
            this.firstRow = value;
        }
    }

    public int LastRow
    {
        get
        {
            return this.lastRow;
        }
        set
        {
            this.lastRow = value;
        }
    }

    public int FirstColumn
    {
        get
        {
            return this.firstColumn;
        }
        set
        {
            this.firstColumn = value;
        }
    }

    public int LastColumn
    {
        get
        {
            return this.lastColumn;
        }
        set
        {
            this.lastColumn = value;
        }
    }

    /// <summary>
    /// Only the text constructor clears this flag, when the marker character comes before the first
    /// part's row digits. The numeric and byte constructors leave it true.
    /// </summary>
    public bool IsFirstRowRelative
    {
        get
        {
            return this.isFirstRowRelative;
        }
        set
        {
            this.isFirstRowRelative = value;
        }
    }

    /// <summary>
    /// Every relative flag starts true through its initializer, which runs before any constructor
    /// body, so only a marker seen by the text constructor can clear it.
    /// </summary>
    private bool isFirstRowRelative = true;

    public bool IsLastRowRelative
    {
        get
        {
            return this.isLastRowRelative;
        }
        set
        {
            this.isLastRowRelative = value;
        }
    }

    private bool isLastRowRelative = true;

    /// <summary>
    /// Cleared when the marker comes right before the first part's letters.
    /// </summary>
    public bool IsFirstColumnRelative
    {
        get
        {
            return this.isFirstColumnRelative;
        }
        set
        {
            this.isFirstColumnRelative = value;
        }
    }

    private bool isFirstColumnRelative = true;

    public bool IsLastColumnRelative
    {
        get
        {
            return this.isLastColumnRelative;
        }
        set
        {
            this.isLastColumnRelative = value;
        }
    }

    private bool isLastColumnRelative = true;

    //  Methods
    public CellRange(int firstRow, int lastRow, int firstColumn, int lastColumn)
    {
        // Stores the bounds as given, with no check of order or range, so a first bound larger
        // than the last one is kept as it is.
        this.FirstRow = firstRow;
        this.LastRow = lastRow;
        this.FirstColumn = firstColumn;
        this.LastColumn = lastColumn;
    }

    public CellRange(string reference)
    {
        // Uppercasing lets lowercase column letters pass the letter test below.
        var upper = reference.ToUpper();
        var secondPart = false;
        var missingFirstColumn = false;
        var missingFirstRow = false;
        var digits = new System.Text.StringBuilder();
        var letters = new System.Text.StringBuilder();
        // -1 marks a bound that has not been found yet. The checks after the loop use it to tell a
        // single cell, which has no separator, from a range.
        this.FirstRow = -1;
        this.LastRow = -1;
        this.FirstColumn = -1;
        this.LastColumn = -1;
        // exx.exz.bmsl is the start state of a part and accepts a letter, a digit or the marker.
        var state = exx.exz.bmsl;
        for (var index = 0; index < upper.Length; index++)
        {
            // At the separator the first part is closed. Its digits become the first row, turning
            // one-based text into a zero-based index ("3" gives 2), and its letters go through
            // TextHash.bmsh to give the first column. An empty half is remembered as missing, so a
            // whole-row or whole-column reference can be filled in later. Then the builders are
            // cleared, the state is reset and index is moved past the separator, so the switch
            // sees the first character of the second part.
            if (upper[index] == '\x3a')
            {
                if (digits.Length > 0)
                {
                    this.FirstRow = int.Parse(digits.ToString()) - 1;
                }
                else
                {
                    missingFirstRow = true;
                }

                if (letters.Length > 0)
                {
                    this.FirstColumn = TextHash.bmsh(letters.ToString());
                }
                else
                {
                    missingFirstColumn = true;
                }

                secondPart = true;
                digits.Remove(0, digits.Length);
                letters.Remove(0, letters.Length);
                state = exx.exz.bmsl;
                index++;
            }

            // The states are: bmsl at the start of a part, bmsn inside letters, bmsm after a
            // leading marker, bmsp after a marker that follows letters, and bmso inside digits.
            // Once digits begin only digits may follow, apart from the separator, so "B3C" throws.
            switch (state)
            {
                case exx.exz.bmsl:
                    if (upper[index] > '\x40' && upper[index] < '\x5b')
                    {
                        letters.Append(upper[index]);
                        state = exx.exz.bmsn;
                    }
                    else if (char.IsDigit(upper, index))
                    {
                        digits.Append(upper[index]);
                        state = exx.exz.bmso;
                    }
                    else if (upper[index] == '\x24')
                    {
                        state = exx.exz.bmsm;
                    }
                    else
                    {
                        throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                            ".  ' " + reference + "' is not valid.");
                    }

                    break;
                case exx.exz.bmsn:
                    if (upper[index] > '\x40' && upper[index] < '\x5b')
                    {
                        letters.Append(upper[index]);
                        state = exx.exz.bmsn;
                    }
                    else if (char.IsDigit(upper, index))
                    {
                        digits.Append(upper[index]);
                        state = exx.exz.bmso;
                    }
                    else if (upper[index] == '\x24')
                    {
                        state = exx.exz.bmsp;
                    }
                    else
                    {
                        throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                            ".  ' " + reference + "' is not valid.");
                    }

                    break;
                // A marker at the start of a part makes the next item absolute: a letter clears
                // the column flag and a digit clears the row flag, and secondPart picks the first
                // or last flag.
                case exx.exz.bmsm:
                    if (upper[index] > '\x40' && upper[index] < '\x5b')
                    {
                        if (secondPart)
                        {
                            this.IsLastColumnRelative = false;
                        }
                        else
                        {
                            this.IsFirstColumnRelative = false;
                        }

                        letters.Append(upper[index]);
                        state = exx.exz.bmsn;
                    }
                    else if (char.IsDigit(upper, index))
                    {
                        if (secondPart)
                        {
                            this.IsLastRowRelative = false;
                        }
                        else
                        {
                            this.IsFirstRowRelative = false;
                        }

                        digits.Append(upper[index]);
                        state = exx.exz.bmso;
                    }
                    else
                    {
                        throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                            ".  ' " + reference + "' is not valid.");
                    }

                    break;
                // A marker after letters may only be followed by digits, and their row becomes
                // absolute; "B$C" throws here.
                case exx.exz.bmsp:
                    if (char.IsDigit(upper, index))
                    {
                        if (secondPart)
                        {
                            this.IsLastRowRelative = false;
                        }
                        else
                        {
                            this.IsFirstRowRelative = false;
                        }

                        digits.Append(upper[index]);
                        state = exx.exz.bmso;
                    }
                    else
                    {
                        throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                            ".  ' " + reference + "' is not valid.");
                    }

                    break;
                case exx.exz.bmso:
                    if (char.IsDigit(upper, index))
                    {
                        digits.Append(upper[index]);
                    }
                    else
                    {
                        throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                            ".  ' " + reference + "' is not valid.");
                    }

                    break;
            }
        }

        // After the loop the builders hold the last part, or the only part when there was no
        // separator. For "A1", digits "1" give LastRow 0, and since FirstRow is still -1 it copies
        // 0. The letters below do the same for the columns, which gives a one-cell range.
        if (digits.Length > 0)
        {
            // A first part with no row followed by a last part with a row, as in "A:5", forms
            // neither a whole-column nor a whole-row reference, so it is rejected.
            if (missingFirstRow)
            {
                throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                    ".  ' " + reference + "' is not valid.");
            }

            this.LastRow = int.Parse(digits.ToString()) - 1;
            if (this.FirstRow == -1)
            {
                this.FirstRow = this.LastRow;
            }

            // A first part with no letters, as in "2:5", becomes whole rows: columns 0 to 16383
            // and rows 1 to 4.
            if (missingFirstColumn)
            {
                this.FirstColumn = 0;
                this.LastColumn = 16383;
            }
        }

        if (letters.Length > 0)
        {
            if (missingFirstColumn)
            {
                throw new Bytescout.Spreadsheet.SpreadsheetReferenceException(ErrorMessages.bdnn + 
                    ".  ' " + reference + "' is not valid.");
            }

            this.LastColumn = TextHash.bmsh(letters.ToString());
            if (this.FirstColumn == -1)
            {
                this.FirstColumn = this.LastColumn;
            }

            // A first part with no digits, as in "A:C", becomes whole columns that span rows 0 to
            // 1048575.
            if (missingFirstRow)
            {
                this.FirstRow = 0;
                this.LastRow = 1048575;
            }
        }
    }
    /// <summary>
    /// Reads four unsigned 16-bit values at offset, offset+2, offset+4 and offset+6 in
    /// BitConverter's byte order, the same layout ToWideBytes writes. The relative flags keep their
    /// default of true. data must hold at least offset+8 bytes.
    /// </summary>
    internal CellRange(byte[] data, int offset)
    {
        this.FirstRow = System.BitConverter.ToUInt16(data, offset);
        this.LastRow = System.BitConverter.ToUInt16(data, offset + 2);
        this.FirstColumn = System.BitConverter.ToUInt16(data, offset + 4);
        this.LastColumn = System.BitConverter.ToUInt16(data, offset + 6);
    }
    /// <summary>
    /// Writes all four bounds as 16-bit values, eight bytes in all. Each bound is cast to ushort,
    /// so only its low 16 bits are kept.
    /// </summary>
    internal byte[] ToWideBytes()
    {
        var result = new byte[6 + 2];
        System.BitConverter.GetBytes((ushort)this.FirstRow).CopyTo(result, 0);
        System.BitConverter.GetBytes((ushort)this.LastRow).CopyTo(result, 2);
        System.BitConverter.GetBytes((ushort)this.FirstColumn).CopyTo(result, 4);
        System.BitConverter.GetBytes((ushort)this.LastColumn).CopyTo(result, 6);
        return result;
    }
    /// <summary>
    /// Writes a six-byte form: the two rows as 16-bit values, then each column as a single byte.
    /// Only a column's low 8 bits survive, so column 300 is stored as 44.
    /// </summary>
    internal byte[] ToNarrowBytes()
    {
        var result = new byte[4 + 2];
        System.BitConverter.GetBytes((ushort)this.FirstRow).CopyTo(result, 0);
        System.BitConverter.GetBytes((ushort)this.LastRow).CopyTo(result, 2);
        result[4] = (byte)this.FirstColumn;
        result[5] = (byte)this.LastColumn;
        return result;
    }
    /// <summary>
    /// Equality compares only the four bounds and ignores the relative flags, so "A1" and "$A$1"
    /// are equal. The casts to object keep the null checks from calling this operator again.
    /// </summary>
    public static bool operator ==(CellRange left, CellRange right)
    {
        if (System.Object.ReferenceEquals(left, right)) return true;
        if ((object)left == null) return false;
        if ((object)right == null) return false;

        if (left.FirstRow != right.FirstRow) return false;
        if (left.LastRow != right.LastRow) return false;
        if (left.FirstColumn != right.FirstColumn) return false;
        if (left.LastColumn != right.LastColumn) return false;
        return true;
    }
    public static bool operator !=(CellRange left, CellRange right)
    {
        return !(left == right);
    }
    /// <summary>
    /// Goes through == so that Equals and the operator always agree.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (null == obj) return false;
        if (obj is CellRange)
        {
            return this == (CellRange)obj;
        }
        return false;
    }
    /// <summary>
    /// The XOR of the four bounds stays consistent with == because equal ranges have equal bounds.
    /// Different ranges can still collide: rows 1..1 with columns 2..2 give 0, just as rows 0..0
    /// with columns 0..0 do.
    /// </summary>
    public override int GetHashCode()
    {
        return this.FirstRow ^ this.LastRow ^ this.FirstColumn ^ this.LastColumn;
    }
    /// <summary>
    /// Always writes both corners joined by the separator, even for one cell, with rows shown
    /// one-based and column text taken from TextHash.bmsg. The flags are not written, so absolute
    /// markers are lost.
    /// </summary>
    public override string ToString()
    {
        var builder = new System.Text.StringBuilder();
        builder.Append(TextHash.bmsg(this.FirstColumn));
        builder.Append(((uint)(this.FirstRow + 1)).ToString());
        builder.Append("\x3a");
        builder.Append(TextHash.bmsg(this.LastColumn));
        builder.Append(((uint)(this.LastRow + 1)).ToString());
        return builder.ToString();
    }
    /// <summary>
    /// Writes only the first cell for a one-cell range. Otherwise it adds " to " and the last
    /// corner, putting "END" in place of the column part when columns run from 0 to 0xff, and in
    /// place of the row part when rows run from 0 to 65535.
    /// </summary>
    internal string ToRangeString()
    {
        var builder = new System.Text.StringBuilder();
        builder.Append(TextHash.bmsg(this.FirstColumn));
        builder.Append(((uint)(this.FirstRow + 1)).ToString());
        if (this.FirstRow != this.LastRow || this.FirstColumn != this.LastColumn)
        {
            builder.Append("\x20" + "to" + "\x20");
            if (this.FirstColumn == 0 && this.LastColumn == 0xff)
            {
                builder.Append("END");
            }
            else
            {
                builder.Append(TextHash.bmsg(this.LastColumn));
            }

            if (this.FirstRow == 0 && this.LastRow == 65535)
            {
                builder.Append("END");
            }
            else
            {
                builder.Append(((uint)(this.LastRow + 1)).ToString());
            }
        }

        return builder.ToString();
    }
    internal string ToAddressString()
    {
        // A one-cell range gives only its corner, the same text as the first half of ToString. Any
        // larger range falls back to ToString's two-corner form.
        if (this.FirstRow == this.LastRow && this.FirstColumn == this.LastColumn)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(TextHash.bmsg(this.FirstColumn));
            builder.Append(((uint)(this.FirstRow + 1)).ToString());
            return builder.ToString();
        }

        return this.ToString();
    }
}

/// <summary>
/// Pairs a CellRange with an inclusive span of zero-based sheet indexes.
/// </summary>
internal struct Area3D
{
    //  Fields
    public int FirstSheetIndex;
    public int LastSheetIndex;
    public CellRange Area;

    //  Methods
    public Area3D(int firstSheetIndex, int lastSheetIndex, int firstRow, int lastRow, int firstColumn, int lastColumn)
    {
        this.FirstSheetIndex = firstSheetIndex;
        this.LastSheetIndex = lastSheetIndex;
        this.Area = new CellRange(firstRow, lastRow, firstColumn, lastColumn);
    }
    public Area3D(int firstSheetIndex, int lastSheetIndex, CellRange area)
    {
        this.FirstSheetIndex = firstSheetIndex;
        this.LastSheetIndex = lastSheetIndex;
        // The range is stored by reference, so later changes to that CellRange show through this
        // value.
        this.Area = area;
    }
    public static bool operator ==(Area3D left, Area3D right)
    {
        if (System.Object.ReferenceEquals(left, right)) return true;
        if (null == left) return false;
        if (null == right) return false;

        if (left.FirstSheetIndex != right.FirstSheetIndex) return false;
        if (left.LastSheetIndex != right.LastSheetIndex) return false;
        // The area is compared with CellRange's ==, so the bounds decide and the relative flags do
        // not.
        if (left.Area != right.Area) return false;
        return true;
    }
    public static bool operator !=(Area3D left, Area3D right)
    {
        return !(left == right);
    }
    public override bool Equals(object obj)
    {
        if (null == obj) return false;
        if (obj is Area3D)
        {
            return this == (Area3D)obj;
        }
        return false;
    }
    public override int GetHashCode()
    {
        // Area must be non-null here, because its GetHashCode is called; its hash is combined with
        // both sheet indexes by XOR.
        return this.Area.GetHashCode() ^ this.FirstSheetIndex ^ this.LastSheetIndex;
    }
    /// <summary>
    /// Sheets are shown one-based. For example, sheets 0 to 2 with area B3:D5 give "1 to 3!B3:D5",
    /// and a single sheet gives just "1!" before the area.
    /// </summary>
    public override string ToString()
    {
        var builder = new System.Text.StringBuilder();
        builder.Append((this.FirstSheetIndex + 1).ToString());
        if (this.FirstSheetIndex < this.LastSheetIndex)
        {
            builder.Append("\x20" + "to" + "\x20");
            builder.Append((this.LastSheetIndex + 1).ToString());
        }

        builder.Append("\x21");
        builder.Append(this.Area.ToString());
        return builder.ToString();
    }
}
/// <summary>
/// Reads two 16-bit values from a byte array at a fixed offset on every access. The array is kept
/// by reference and not copied, so changes to it show through.
/// </summary>
internal class BinaryRecordView
{
    //  Fields
    private byte[] data;
    private uint offset;

    //  Methods
    internal BinaryRecordView(byte[] data, uint offset)
    {
        this.data = data;
        this.offset = offset;
    }
    public ushort FirstIndex
    {
        get
        {
            // offset is cast to int for BitConverter, and the two bytes it reads at offset must
            // lie within data.
            return System.BitConverter.ToUInt16(this.data, (int)this.offset);
        }
    }

    public ushort LastIndex
    {
        get
        {
            // Reads the value two bytes after FirstIndex, so data must hold at least offset+4
            // bytes.
            return System.BitConverter.ToUInt16(this.data, (int)this.offset + 2);
        }
    }
}
