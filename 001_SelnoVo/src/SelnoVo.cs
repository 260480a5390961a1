/*
 * Wraps binary spreadsheet records that share one layout: a 16-bit type code, a 16-bit body
 * length, then the body. BiffRecord.Create reads the type code at a given position and returns a
 * typed wrapper over the same byte array, or a plain BiffRecord for codes it does not list. Each
 * wrapper reads or writes fields at offsets counted from the body start. The subclasses add
 * fixed-offset accessors, BoolRecord can also build and patch a small flag record, and FlagRecord
 * carries an in-memory switch. CellEncoder turns single values into a type byte followed by their
 * payload, and CharArrayConverter joins characters into a string.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bytescout.Spreadsheet;

/// <summary>
/// Wraps a record and also sets up a SharedStringReader over the same bytes when it is constructed.
/// </summary>
internal class SharedStringTableRecord : BiffRecord
{

    internal SharedStringTableRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    internal SharedStringTableRecord(byte[] recordData, uint startPos) : base(recordData, startPos)
    {
        // The reader receives the record start rather than the body start. By this point the base
        // constructor has already checked that the whole record fits in the array.
        stringReader = new SharedStringReader(recordData, (int)startPos);
    }

    #region big properties

    /// <summary>
    /// Reads a 32-bit unsigned value at body offset 12, which is array index startPos + 16, so the
    /// property expects a body of at least 16 bytes.
    /// </summary>
    public uint TotalCount => ReadUInt32(12);

    #endregion big properties

    private SharedStringReader stringReader;
}
internal class BoolRecord : BiffRecord
{

    internal BoolRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    internal BoolRecord(byte[] recordData, uint startPos) : base(recordData, startPos)
    {
    }

    #region properties

    /// <summary>
    /// True only when the 16-bit body value is exactly 1; any other value, 2 included, reads as
    /// false.
    /// </summary>
    public bool IsFlagSet => ReadUInt16(0) == 1;

    #endregion properties

    /// <summary>
    /// Builds a complete 6-byte record: the type code at bytes 0–1, a body length of 2 at bytes
    /// 2–3, and the flag as a 16-bit 0 or 1 at bytes 4–5. For true, the code bytes are followed by
    /// 02 00 01 00.
    /// </summary>
    public static byte[] EncodeFlag(bool value)
    {
        int bodySize = 2;
        byte[] result = new byte[bodySize + 4];
        UInt16 code = (UInt16)RecordType.PRINTHEADERS;
        BitConverter.GetBytes(code).CopyTo(result, 0);
        byte[] bodySizeArr = BitConverter.GetBytes((UInt16)bodySize);
        byte[] resultRef = result;

        bodySizeArr.CopyTo(resultRef, 2);
        // The flag is written as 16 bits so the body fills both of its declared bytes.
        BitConverter.GetBytes((UInt16)(value ? 1 : 0)).CopyTo(result, 4);
        return result;
    }

    //This function modifies the byte array that it gets as argument
    public static void WriteFlag(byte[] result, int start, bool value)
    {
        // start is the record start, so start + 4 is the first body byte. Only the low byte of the
        // 16-bit body is written and the byte at start + 5 keeps its old value, so IsFlagSet reads
        // the new value only if that byte is already 0.
        result[start + 4] = (byte)(value ? 1 : 0);
    }
}
internal class Int16Record : BiffRecord
{

    internal Int16Record(byte[] recordData) : this(recordData, 0)
    {
    }

    internal Int16Record(byte[] recordData, uint startPos) : base(recordData, startPos)
    {

    }

    /// <summary>
    /// Signed 16-bit value from the first two body bytes, in the machine's byte order as
    /// BitConverter uses it.
    /// </summary>
    public Int16 Value => ReadInt16(0x0);

}
/// <summary>
/// Views one record inside a larger byte array without copying it. bodyStart is the only position
/// field, and the record start is always derived as bodyStart - 4.
/// </summary>
internal class BiffRecord
{
    /// <summary>
    /// The caller's array, held by reference, so the Write methods change the caller's data and any
    /// other record built on the same array.
    /// </summary>
    protected byte[] buffer;

    protected int bodyStart;

    /// <summary>
    /// Leaves buffer unset, so the Read and Write members and the header properties have nothing to
    /// work on until a buffer is assigned.
    /// </summary>
    protected BiffRecord()
    {
        bodyStart = 4;
    }

    protected BiffRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    public BiffRecord(byte[] recordData, uint startPos)
    {
        // The int and uint operands widen to long, so a startPos past the end of the array gives a
        // negative difference and also throws instead of wrapping around.
        if (recordData.Length - startPos < 4)
        {
            throw new XLSInvalidDataException(StringDecoder.Lookup("", 57872));
        }
        // buffer and bodyStart must be set before the next check, because TotalSize reads the
        // length field through them.
        buffer = recordData;
        bodyStart = 4 + (int)startPos;
        // Example: startPos 10 with a length field of 6 gives bodyStart 14 and TotalSize 10, so
        // the array needs at least 20 bytes.
        if (recordData.Length < startPos + TotalSize)
        {
            throw new XLSInvalidDataException(StringDecoder.Lookup("", 60471));
        }
    }

    /// <summary>
    /// Dispatches on the type code at startPos. Several codes share one wrapper, and any code not
    /// listed falls back to a plain BiffRecord. Each wrapper's constructor chains to the base
    /// bounds checks, so an invalid record throws here. The code is read before those checks, so
    /// fewer than 2 bytes at startPos makes BitConverter throw first.
    /// </summary>
    public static BiffRecord Create(byte[] data, uint startPos)
    {
        RecordType code = (RecordType)BitConverter.ToUInt16(data, (int)startPos);
        switch (code)
        {
            case RecordType.EOF:
                return new EndOfFileRecord(data, startPos);

            case RecordType.DATEMODE:
                return new Date1904Record(data, startPos);

            case RecordType.PALETTE:
                return new PaletteRecord(data, startPos);

            case RecordType.COUNTRY:
                return new CountryRecord(data, startPos);

            case RecordType.DEFCOLWIDTH:
                return new DefaultColumnWidthRecord(data, startPos);

            case RecordType.COLWIDTH:
                return new ColumnInfoRecord(data, startPos);

            case RecordType.COLINFO:
                return new ColumnWidthRecord(data, startPos);

            case RecordType.LABEL_BIFF2:
                return new LabelRecord(data, startPos);

            case RecordType.FORMULA:
                return new FormulaRecord(data, startPos);

            case RecordType.CONTINUE:
                return new ContinueRecord(data, startPos);

            case RecordType.BOUNDSHEET:
                return new BoundSheetRecord(data, startPos);

            case RecordType.WINDOW1:
                return new WindowProtectRecord(data, startPos);

            case RecordType.PANE:
                return new ExternSheetRecord(data, startPos);

            case RecordType.SELECTION:
                return new SupBookRecord(data, startPos);

            case RecordType.NAME:
                return new XfRecord(data, startPos);

            case RecordType.EXTERNNAME:
                return new FontRecord(data, startPos);

            case RecordType.XCT:
                return new BinaryRecord(data, startPos);

            case RecordType.CRN:
                return new Record(data, startPos);

            case RecordType.EXTERNSHEET:
                return new FormatRecord(data, startPos);

            case RecordType.OBJ:
                return new ProtectionRecord(data, startPos);

            case RecordType.WRITEACCESS:
                return new TableRecord(data, startPos);

            case RecordType.FILESHARING:
                return new NameRecord(data, startPos);

            case RecordType.FILEPASS:
                return new RowRecord(data, startPos);

            case RecordType.PROTECT:
            case RecordType.WINDOWPROTECT:
            case RecordType.PROT4REV:
                return new ArrayRecord(data, startPos);

            case RecordType.PASSWORD:
            case RecordType.PROT4REVPASS:
                return new ConditionalFormatRecord(data, startPos);

            case RecordType.HCENTER:
            case RecordType.VCENTER:
                return new MulBlankRecord(data, startPos);

            case RecordType.PLS:
                return new NumberRecord(data, startPos);

            case RecordType.LEFTMARGIN:
            case RecordType.RIGHTMARGIN:
            case RecordType.TOPMARGIN:
            case RecordType.BOTTOMMARGIN:
                return new MulRkRecord(data, startPos);

            case RecordType.NOTE:
                return new BlankRecord(data, startPos);

            case RecordType.HORIZONTALPAGEBREAKS:
                return new BoolErrorRecord(data, startPos);

            case RecordType.VERTICALPAGEBREAKS:
                return new IndexRecord(data, startPos);

            case RecordType.HEADER:
            case RecordType.FOOTER:
                return new DimensionsRecord(data, startPos);

            case RecordType.PRINTGRIDLINES:
                return new HyperlinkRecord(data, startPos);

            case RecordType.PRINTHEADERS:
                return new BoolRecord(data, startPos);

            case RecordType.WSBOOL:
                return new WriteAccessRecord(data, startPos);

            case RecordType.CALCMODE:
                return new Int16Record(data, startPos);

            case RecordType.MSODRAWINGGROUP:
                return new SharedStringRecord(data, startPos);

            case RecordType.DBCELL:
                return new CalcModeRecord(data, startPos);

            case RecordType.MULBLANK:
                return new SelectionRecord(data, startPos);

            case RecordType.RSTRING:
                return new RkRecord(data, startPos);

            case RecordType.MULRK:
                return new ArrayFormulaRecord(data, startPos);

            case RecordType.STANDARDWIDTH:
                return new FilePassRecord(data, startPos);

            case RecordType.SCL:
                return new DataValidationRecord(data, startPos);

            case RecordType.MERGEDCELLS:
                return new MergedCellsRecord(data, startPos);

            case RecordType.BITMAP:
                return new ExtSstRecord(data, startPos);

            case RecordType.SETUP:
                return new HeaderRecord(data, startPos);

            case RecordType.SST:
                return new NoteRecord(data, startPos);

            case RecordType.LABELSST:
                return new ChartRangeRecord(data, startPos);

            case RecordType.SUPBOOK:
                return new ExternalReference(data, startPos);

            case RecordType.CONDFMT:
                return new FontIdRecord(data, startPos);

            case RecordType.DVAL:
                return new ScenarioRecord(data, startPos);

            case RecordType.HLINK:
                return new WindowOneRecord(data, startPos);

            case RecordType.DV:
                return new PasswordRecord(data, startPos);

            case RecordType.DIMENSIONS:
                return new TextObjectRecord(data, startPos);

            case RecordType.BLANK:
                return new SaveRecalcRecord(data, startPos);

            case RecordType.NUMBER:
                return new DataTableRecord(data, startPos);

            case RecordType.LABEL:
                return new ChartRecord(data, startPos);

            case RecordType.BOOLERR:
                return new ColumnBreakRecord(data, startPos);

            case RecordType.STRING:
                return new ChartFormatRecord(data, startPos);

            case RecordType.ROW:
                return new FooterRecord(data, startPos);

            case RecordType.INDEX:
                return new PrintSetupRecord(data, startPos);

            case RecordType.ARRAY:
                return new DrawingRecord(data, startPos);

            case RecordType.DEFAULTROWHEIGHT:
                return new SheetBlockRecord(data, startPos);

            case RecordType.TABLE:
                return new DrawingGroupRecord(data, startPos);

            case RecordType.WINDOW2:
                return new ImageRecord(data, startPos);

            case RecordType.RK:
                return new CodeNameRecord(data, startPos);

            case RecordType.FORMAT:
                return new DocumentRecord(data, startPos);

            case RecordType.SHRFMLA:
                return new ObjectRecord(data, startPos);

            case RecordType.HLINKTOOLTIP:
                return new HorizontalPageBreakRecord(data, startPos);

            case RecordType.BOF:
                return new SheetPropertiesRecord(data, startPos);

            case RecordType.FEATHEADR:
                return new FontFamilyRecord(data, startPos);

            case RecordType.FEAT:
                return new SharedFormulaBlockRecord(data, startPos);

            case RecordType.NAMECMT:
                return new FontListRecord(data, startPos);

            case RecordType.FORCEFULLCALCULATION:
                return new SharedStringTableRecord(data, startPos);

            default:
                return new BiffRecord(data, startPos);
        }
    }

    #region properties
    /// <summary>
    /// Data is the shared array itself. RecordStart is the header position and PayloadStart the
    /// body position, both given as array indexes.
    /// </summary>
    internal byte[] Data => buffer;
    internal int RecordStart => bodyStart - 4;
    internal int PayloadStart => bodyStart;
    #endregion properties

    internal byte[] CopyPayload()
    {
        // Copies the complete record, header included: TotalSize bytes starting at RecordStart. A
        // record with a 6-byte body yields 10 bytes.
        byte[] result = new byte[TotalSize];
        System.Buffer.BlockCopy(buffer, RecordStart, result, 0, TotalSize);
        return result;
    }

    #region virtual properties

    /// <summary>
    /// The type code and body length are read from the array on every access, so writes to the
    /// header bytes show up at once.
    /// </summary>
    public RecordType RecordType => (RecordType)BitConverter.ToUInt16(buffer, bodyStart - 4); //Record id

    public UInt16 Length => BitConverter.ToUInt16(buffer, bodyStart - 2);
    /// <summary>
    /// Length counts only the body; adding 4 covers the code and length fields.
    /// </summary>
    public int TotalSize => 4 + Length; //size of complete record, w/ header
    #endregion virtual properties

    #region Get methods

    /// <summary>
    /// Every Read method takes an offset relative to the body start, so offset 0 is the first byte
    /// after the header. Only the bounds of the whole array limit a read, not the length of this
    /// record.
    /// </summary>
    public byte ReadByte(int offset)
    {
        return System.Buffer.GetByte(buffer, bodyStart + offset);
    }

    public UInt16 ReadUInt16(int offset)
    {
        return BitConverter.ToUInt16(buffer, bodyStart + offset);
    }

    public UInt32 ReadUInt32(int offset)
    {
        return BitConverter.ToUInt32(buffer, bodyStart + offset);
    }

    public UInt64 ReadUInt64(int offset)
    {
        return BitConverter.ToUInt64(buffer, bodyStart + offset);
    }

    public Int16 ReadInt16(int offset)
    {
        return BitConverter.ToInt16(buffer, bodyStart + offset);
    }

    public Int32 ReadInt32(int offset)
    {
        return BitConverter.ToInt32(buffer, bodyStart + offset);
    }

    public Int64 ReadInt64(int offset)
    {
        return BitConverter.ToInt64(buffer, bodyStart + offset);
    }

    public byte[] ReadBytes(int offset, int length)
    {
        // The result is a new array, so changing it leaves the record untouched; a length of 0
        // gives an empty array.
        byte[] result = new byte[length];
        System.Buffer.BlockCopy(buffer, bodyStart + offset, result, 0, length);
        return result;
    }

    public Single ReadSingle(int offset)
    {
        return BitConverter.ToSingle(buffer, bodyStart + offset);
    }

    public double ReadDouble(int offset)
    {
        return BitConverter.ToDouble(buffer, bodyStart + offset);
    }

    public string ReadString(int offset, bool dualByteLengthCheck)
    {
        // The length prefix is one byte, or two bytes when dualByteLengthCheck is true, and the
        // text starts right after it. The prefix counts bytes, decoded with the platform's default
        // encoding. For example, a one-byte prefix of 3 at offset 0 reads the bytes at body
        // offsets 1 to 3.
        ushort len = (dualByteLengthCheck) ? ReadUInt16(offset) : ReadByte(offset);
        int strPos = bodyStart + offset + ((dualByteLengthCheck) ? 2 : 1);
        return Encoding.Default.GetString(buffer, strPos, len);

    }

    public string ReadFixedString(int offset, UInt16 len)
    {
        // Works like ReadString, but the caller gives the byte count and there is no prefix to
        // skip.
        int strPos = bodyStart + offset + 0;
        return Encoding.Default.GetString(buffer, strPos, len);
    }
    #endregion Get methods

    #region Set methods

    /// <summary>
    /// The Write methods overwrite bytes in the shared array in place and never change the length
    /// field, so callers must keep writes inside the body.
    /// </summary>
    public void WriteByte(byte value, int offset)
    {
        buffer[bodyStart + offset] = value;
    }

    public void WriteUInt16(UInt16 value, int offset)
    {
        // BitConverter produces the bytes in the machine's order, which matches how the Read
        // methods decode them.
        BitConverter.GetBytes(value).CopyTo(buffer, bodyStart + offset);
    }

    public void WriteUInt32(UInt32 value, int offset)
    {
        BitConverter.GetBytes(value).CopyTo(buffer, bodyStart + offset);
    }
    #endregion Set methods

}
/// <summary>
/// Adds an on/off switch held only in memory; IsEnabled is neither read from nor written to the
/// record bytes.
/// </summary>
internal class FlagRecord : BiffRecord
{
    /// <summary>
    /// Uses the base constructor that attaches no array.
    /// </summary>
    internal FlagRecord()
    {
    }

    internal FlagRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    internal FlagRecord(byte[] recordData, uint startPos) : base(recordData, startPos)
    {
    }

    public bool IsEnabled
    {
        get { return isEnabled; }
        set { isEnabled = value; }
    }

    /// <summary>
    /// Every instance starts enabled, whichever constructor is used.
    /// </summary>
    private bool isEnabled = true;
}
/// <summary>
/// Encodes one value as a type byte followed by its payload. Empty, number, boolean and error
/// values come out as exactly 9 bytes; string values vary in length.
/// </summary>
internal class CellEncoder
{
    #region public static static functions

    internal static byte[] EncodeEmpty()
    {
        ByteList primData = new ByteList();
        primData.Add(0);//typeID

        // Empty values still carry 8 zero bytes, so they take the same 9 bytes as a number.
        primData.AddRange(new byte[8]);//undefined

        return primData.ToArray();
    }

    internal static byte[] EncodeNumber(double value)
    {
        ByteList primData = new ByteList();

        primData.Add(1);//typeID
        // The eight bytes of the IEEE double, in the machine's byte order.
        primData.AddRange(BitConverter.GetBytes(value));//doubleVal

        return primData.ToArray();
    }

    internal static byte[] EncodeString(string value)
    {
        ByteList primData = new ByteList();

        primData.Add(2);//typeID
        // The payload length depends on what StringEncoder.bbwb returns, so string entries are the
        // only variable-size ones here.
        primData.AddRange(StringEncoder.bbwb(value));
        return primData.ToArray();
    }

    internal static byte[] EncodeBoolean(string value)
    {
        ByteList primData = new ByteList();

        // Matching compares the upper-cased input, so letter case is ignored in the sense of
        // ToUpper under the current culture.
        string upper = value.ToUpper();
        // Writes type 4, then a value byte, then 7 zero bytes, for 9 bytes in all. The first
        // accepted string gives value 0 and the second gives 1.
        if (upper == StringDecoder.Lookup("", 60526))
        {
            primData.Add(4); primData.Add(0); primData.AddRange(new byte[7]);
        }
        else if (upper == StringDecoder.Lookup("", 61330))
        {
            primData.Add(4); primData.Add(1); primData.AddRange(new byte[7]);
        }
        else
        {
            // Any other text is rejected rather than given a default value.
            throw new SpreadsheetException(StringDecoder.Lookup("", 58311));
        }

        return primData.ToArray();
    }

    internal static byte[] EncodeError(string value)
    {
        ByteList primData = new ByteList();

        // The converter returns 0xff for text it does not recognise, so the text is rejected
        // before any bytes are emitted.
        byte id = ErrorCodeConverter.ayky(value);

        if (id == 0xff)
        {
            throw new SpreadsheetException(StringDecoder.Lookup("", 62764));
        }
        // Writes type 16, the error code byte, then 7 zero bytes, for 9 bytes in all.
        primData.Add(16);
        primData.Add(id);
        primData.AddRange(new byte[7]);
        return primData.ToArray();
    }
    #endregion public static functions
}
internal class CharArrayConverter
{
    #region public static functions
    /// <summary>
    /// Appends the characters one by one in array order. An empty array yields an empty string, and
    /// a null array throws NullReferenceException when its Length is read.
    /// </summary>
    public static string FromChars(Char[] value)
    {
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            result.Append(value[i]);
        }
        return result.ToString();
    }
    #endregion public static functions
}
