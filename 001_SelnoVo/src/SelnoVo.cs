using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bytescout.Spreadsheet;

internal class SheetGridPanel : System.Windows.Forms.Panel
{
    /// <summary>
    ///  Initializes a new instance of the SheetGridPanel class.
    /// </summary>
    /// <param name="sheet">The model for this view.</param>
    public SheetGridPanel(SheetView sheet)
    {
        sheetView = sheet;

        // Set double buffering to decrease visual flicker when drawing cells.
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);            
        this.SetStyle(ControlStyles.Opaque, false);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.Selectable, true);
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        this.SuspendLayout();

        verticalScrollBar = new ExtendedVScrollBar();
        horizontalScrollBar = new ExtendedHScrollBar();
        gridPanel = new GridPanel(sheet, this);
        this.Controls.Add(gridPanel);
        headerPanel = new ColumnHeaderPanel(gridPanel);
        this.Controls.Add(headerPanel);
        headerBar = new ColumnHeaderBar(gridPanel);
        this.Controls.Add(headerBar);
        tabStrip = new SheetTabStrip(gridPanel);
        this.Controls.Add(tabStrip);
        verticalScrollBar.Scroll += new ScrollEventHandler(this.OnVerticalScroll);
        this.Controls.Add(verticalScrollBar);
        horizontalScrollBar.Scroll += new ScrollEventHandler(this.OnHorizontalScroll);
        this.Controls.Add(horizontalScrollBar);

        this.ResumeLayout();

        RefreshLayout(); 

        sheet.bvty += OnSheetChanged;
        headerBar.ColumnWidthChanged += OnColumnWidthChanged;
        headerPanel.bxtm += OnHeaderPanelChanged;
    }

    /// <summary>
    ///  Releases the resources used by the Control class.
    /// </summary>
    /// <param name="disposing"><b>Boolean</b> value.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
			Sheet.bvty -= OnSheetChanged;
            headerBar.ColumnWidthChanged -= OnColumnWidthChanged;
            headerPanel.bxtm -= OnHeaderPanelChanged;
            
            verticalScrollBar.Dispose();
            horizontalScrollBar.Dispose();
			gridPanel.Dispose();
			headerBar.Dispose();
            headerPanel.Dispose();
            tabStrip.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Gets the <see cref="ScrollBar"/> used in the SheetGridPanel for vertical scrolling.
    /// </summary>
    /// <value>A <see cref="ScrollBar"/> with <see cref="ScrollOrientation.VerticalScroll"/> orientation.</value>
    public new ExtendedVScrollBar VerticalScroll => verticalScrollBar;
    /// <summary>
    /// Gets the <see cref="ScrollBar"/> used in the SheetGridPanel for horizontal scrolling.
    /// </summary>
    /// <value>A <see cref="ScrollBar"/> with <see cref="ScrollOrientation.HorizontalScroll"/> orientation.</value>
    public new ExtendedHScrollBar HorizontalScroll => horizontalScrollBar;
    /// <summary>
    /// Gets the inner <see cref="Control"/> of the SheetGridPanel that is used for the actual drawing process.
    /// </summary>
    /// <value>A <see cref="Control"/>.</value>
    public GridPanel GridView => gridPanel;

    /// <summary>
    /// Gets the <see cref="SheetView"/> assigned to this SheetGridPanel.
    /// </summary>
    /// <value>The <see cref="SheetView"/> instance of this SheetGridPanel.</value>
    public SheetView Sheet => sheetView;

    /// <summary>
    /// Gets the <see cref="ColumnLayout"/> of the assigned sheet that determines the behavior and appearance of the SheetGridPanel.
    /// </summary>
    /// <value>The <see cref="ColumnLayout"/> instance of the assigned sheet.</value>
    public ColumnLayout Model => sheetView.bvtu;

    /// <summary>
    /// Called when the control is resized.
    /// </summary>
    /// <param name="e"><b>EventArgs</b> instance.</param>
    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        UpdateScrollRanges();
    }

    /// <summary>
    /// Called when the mouse wheel moves while the control has focus.
    /// </summary>
    /// <param name="e"><b>MouseEventArgs</b> instance.</param>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);

        // Convert the delta value to lines to scroll
        int numberOfLines = Math.Max(SystemInformation.MouseWheelScrollLines, 1);
        int linesToScroll = -e.Delta * numberOfLines / 120;

        if (linesToScroll == 0)
        {
            return;
        }

        int value = verticalScrollBar.Value + (verticalScrollBar.SmallChange * linesToScroll);
        verticalScrollBar.ApplyScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, verticalScrollBar.Value, Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, value)), ScrollOrientation.VerticalScroll));
    }

    /// <summary>
    /// Updates the internal sheetview range to represent the currently available cells.
    /// </summary>
    public void UpdateScrollRanges()
    {
        int cnt0 = Sheet.bvtx;
        int rows = Model.baot(cnt0);
        int cols = Model.baou(cnt0);
        horizontalScrollBar.Minimum = 0;
        horizontalScrollBar.Maximum = cols - 1;
        horizontalScrollBar.SmallChange = 1;
        horizontalScrollBar.LargeChange = 1;
        horizontalScrollBar.Visible = true;
        horizontalScrollBar.Enabled = true;
        verticalScrollBar.Minimum = 0;
        verticalScrollBar.Maximum = rows - 1;
        verticalScrollBar.SmallChange = 1;
        verticalScrollBar.LargeChange = 1;
        verticalScrollBar.Visible = true;
        verticalScrollBar.Enabled = true;
        LayoutControls();
    }

    /// <summary>
    /// Paints the background of the SheetGridPanel.
    /// </summary>
    /// <param name="e"><b>PaintEventArgs</b> instance.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        {
            int x = 0, y = 0;
            int width = headerPanel.Width;
            int height = headerBar.Height;
            Rectangle topLeft = new Rectangle(x, y, width, height);
            topLeft.Offset(-1, -1);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, topLeft);
            e.Graphics.DrawRectangle(Pens.LightGray, topLeft);

            int horizontalScrollBarHeight = horizontalScrollBar.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;
            int verticalScrollBarWidth = verticalScrollBar.Visible ? SystemInformation.VerticalScrollBarWidth : 0;
            Rectangle scrollBoxRegion = new Rectangle(
                ClientRectangle.Width - verticalScrollBarWidth,
                ClientRectangle.Height - horizontalScrollBarHeight,
	            verticalScrollBarWidth,
	            horizontalScrollBarHeight);
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, scrollBoxRegion);
            e.Graphics.DrawRectangle(Pens.LightGray, scrollBoxRegion);
        }
    }

    /// <summary>
    /// Avoid default paint of control.
    /// </summary>
    /// <param name="pevent"><b>PaintEventArgs</b> instance.</param>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }
    private readonly ExtendedVScrollBar verticalScrollBar;
    private readonly ExtendedHScrollBar horizontalScrollBar;
    private readonly GridPanel gridPanel;
    private readonly ColumnHeaderPanel headerPanel;
    private readonly ColumnHeaderBar headerBar;
    private readonly SheetTabStrip tabStrip;
    private readonly SheetView sheetView;
    private void LayoutControls()
    {
        bool flag = horizontalScrollBar.Visible;
        int width;
        int height = width = 0;
        if (flag)
            height = SystemInformation.HorizontalScrollBarHeight;
        bool visible = verticalScrollBar.Visible;
        if (visible)
            width = SystemInformation.VerticalScrollBarWidth;
        int columnsWidth = MeasureHeaderWidth();
        headerBar.Bounds = new Rectangle(columnsWidth, 0, Width-columnsWidth-width, 22);
        headerBar.Refresh();
        headerPanel.Bounds = new Rectangle(0, 22, columnsWidth, Height-22-height);
        headerPanel.Refresh();
        gridPanel.Bounds = new Rectangle(columnsWidth, 22, Width-columnsWidth-width, Height-22-height);
        tabStrip.Bounds = new Rectangle(0, Height-height, Width/2, height);
        horizontalScrollBar.Bounds = new Rectangle(Width/2, Height-height, Width/2-width+1, height);
        verticalScrollBar.Bounds = new Rectangle(Width-width, 0, width, Height-height);
    }

    private int MeasureHeaderWidth()
    {
        int width = 20;
        using (Graphics graphics = CreateGraphics())
        {
            string s = "".PadLeft(Model.baot(Sheet.bvtx).ToString(System.Globalization.CultureInfo.InvariantCulture).Length, '0');
            width = Math.Max(20, TextRenderer.MeasureText(graphics, s, sheetView.Font).Width);
            width += 2;
        }
        return width;
    }

    private void OnSheetChanged(object sender, EventArgs e)
    {
        tabStrip.SelectedIndex = Sheet.bvtx;
        BeginInvoke(new MethodInvoker(UpdateScrollRanges));
    }

    public void RefreshLayout()
    {
        gridPanel.baqz();
        UpdateScrollRanges();
    }

    private void OnVerticalScroll(object sender, ScrollEventArgs e)
    {
        switch (e.Type)
        {
            case ScrollEventType.First:
                gridPanel.bxub = 0;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.LargeDecrement:
                gridPanel.bxud = Math.Max(0, gridPanel.bxub - 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.LargeIncrement:
                gridPanel.bxub = Math.Min(Model.baot(Sheet.bvtx) - 1, gridPanel.bxuc + 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.Last:
                gridPanel.bxud = Model.baot(Sheet.bvtx) - 1;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.SmallDecrement:
                gridPanel.bxub = Math.Max(0, e.OldValue - 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.SmallIncrement:
                gridPanel.bxub = Math.Min(Model.baot(Sheet.bvtx) - 1, e.OldValue + 1);
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.ThumbPosition:
                gridPanel.bxub = e.NewValue;
                e.NewValue = gridPanel.bxub;
                break;
            case ScrollEventType.ThumbTrack:
                return;   
            default:
                return;
        }

        headerPanel.Refresh();
    }

    private void OnHorizontalScroll(object sender, ScrollEventArgs e)
    {
        switch (e.Type)
        {
            case ScrollEventType.First:
                gridPanel.bxue = 0;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.LargeDecrement:
                gridPanel.bxug = Math.Max(0, gridPanel.bxue - 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.LargeIncrement:
                gridPanel.bxue = Math.Min(Model.baou(Sheet.bvtx) - 1, gridPanel.bxuf + 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.Last:
                gridPanel.bxug = Model.baou(Sheet.bvtx) - 1;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.SmallDecrement:
                gridPanel.bxue = Math.Max(0, e.OldValue - 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.SmallIncrement:
                gridPanel.bxue = Math.Min(Model.baou(Sheet.bvtx) - 1, e.OldValue + 1);
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.ThumbPosition:
                gridPanel.bxue = e.NewValue;
                e.NewValue = gridPanel.bxue;
                break;
            case ScrollEventType.ThumbTrack:
				return;
            default:
                return;
        }

        headerBar.Refresh();
    }

    private void OnColumnWidthChanged(object sender, EventArgs e)
    {
        gridPanel.Refresh();
    }

    private void OnHeaderPanelChanged(object sender, EventArgs e)
    {
        gridPanel.Refresh();
    }
}
internal class SharedStringTableRecord : BiffRecord
{

    internal SharedStringTableRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    internal SharedStringTableRecord(byte[] recordData, uint startPos) : base(recordData, startPos)
    {
        stringReader = new SharedStringReader(recordData, (int)startPos);
    }

    #region big properties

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

    public bool IsFlagSet => ReadUInt16(0) == 1;

    #endregion properties

    public static byte[] EncodeFlag(bool value)
    {
        int bodySize = 2;
        byte[] result = new byte[bodySize + 4];
        UInt16 code = (UInt16)RecordType.PRINTHEADERS;
        BitConverter.GetBytes(code).CopyTo(result, 0);
        byte[] bodySizeArr = BitConverter.GetBytes((UInt16)bodySize);
        byte[] resultRef = result;

        bodySizeArr.CopyTo(resultRef, 2);
        BitConverter.GetBytes((UInt16)(value ? 1 : 0)).CopyTo(result, 4);
        return result;
    }

    //This function modifies the byte array that it gets as argument
    public static void WriteFlag(byte[] result, int start, bool value)
    {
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

    public Int16 Value => ReadInt16(0x0);

}
internal class BiffRecord
{
    protected byte[] buffer;

    protected int bodyStart;

    protected BiffRecord()
    {
        bodyStart = 4;
    }

    protected BiffRecord(byte[] recordData) : this(recordData, 0)
    {
    }

    public BiffRecord(byte[] recordData, uint startPos)
    {
        if (recordData.Length - startPos < 4)
        {
            throw new XLSInvalidDataException(StringDecoder.Lookup("", 57872));
        }
        buffer = recordData;
        bodyStart = 4 + (int)startPos;
        if (recordData.Length < startPos + TotalSize)
        {
            throw new XLSInvalidDataException(StringDecoder.Lookup("", 60471));
        }
    }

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
    internal byte[] Data => buffer;
    internal int RecordStart => bodyStart - 4;
    internal int PayloadStart => bodyStart;
    #endregion properties

    internal byte[] CopyPayload()
    {
        byte[] result = new byte[TotalSize];
        System.Buffer.BlockCopy(buffer, RecordStart, result, 0, TotalSize);
        return result;
    }

    #region virtual properties

    public RecordType RecordType => (RecordType)BitConverter.ToUInt16(buffer, bodyStart - 4); //Record id

    public UInt16 Length => BitConverter.ToUInt16(buffer, bodyStart - 2);
    public int TotalSize => 4 + Length; //size of complete record, w/ header
    #endregion virtual properties

    #region Get methods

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
        ushort len = (dualByteLengthCheck) ? ReadUInt16(offset) : ReadByte(offset);
        int strPos = bodyStart + offset + ((dualByteLengthCheck) ? 2 : 1);
        return Encoding.Default.GetString(buffer, strPos, len);

    }

    public string ReadFixedString(int offset, UInt16 len)
    {
        int strPos = bodyStart + offset + 0;
        return Encoding.Default.GetString(buffer, strPos, len);
    }
    #endregion Get methods

    #region Set methods

    public void WriteByte(byte value, int offset)
    {
        buffer[bodyStart + offset] = value;
    }

    public void WriteUInt16(UInt16 value, int offset)
    {
        BitConverter.GetBytes(value).CopyTo(buffer, bodyStart + offset);
    }

    public void WriteUInt32(UInt32 value, int offset)
    {
        BitConverter.GetBytes(value).CopyTo(buffer, bodyStart + offset);
    }
    #endregion Set methods

}
internal class FlagRecord : BiffRecord
{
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

    private bool isEnabled = true;
}
internal class CellEncoder
{
    #region public static static functions

    internal static byte[] EncodeEmpty()
    {
        ByteList primData = new ByteList();
        primData.Add(0);//typeID

        primData.AddRange(new byte[8]);//undefined

        return primData.ToArray();
    }

    internal static byte[] EncodeNumber(double value)
    {
        ByteList primData = new ByteList();

        primData.Add(1);//typeID
        primData.AddRange(BitConverter.GetBytes(value));//doubleVal

        return primData.ToArray();
    }

    internal static byte[] EncodeString(string value)
    {
        ByteList primData = new ByteList();

        primData.Add(2);//typeID
        primData.AddRange(StringEncoder.bbwb(value));
        return primData.ToArray();
    }

    internal static byte[] EncodeBoolean(string value)
    {
        ByteList primData = new ByteList();

        string upper = value.ToUpper();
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
            throw new SpreadsheetException(StringDecoder.Lookup("", 58311));
        }

        return primData.ToArray();
    }

    internal static byte[] EncodeError(string value)
    {
        ByteList primData = new ByteList();

        byte id = ErrorCodeConverter.ayky(value);

        if (id == 0xff)
        {
            throw new SpreadsheetException(StringDecoder.Lookup("", 62764));
        }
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
