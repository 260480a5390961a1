// The rest of the spreadsheet writer, which the SDK family's XLSExtractor calls XLSXWorkbook. It keeps its workbook in
// memory (Backend, src/Worksheet.cs) and writes and reads .xls (HSSF) and .xlsx (XSSF) files through the served package
// NPOI 2.7.2. Its licence flags (Checks) are the one licence state, RegistrationInfo: the evaluation copy refuses the
// sheet exports of ChannelWriter.cs, ChannelWriter.StreamExports.cs and ChannelWriter.CsvStreams.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

internal partial class ChannelWriter
{
    internal readonly RegistrationInfo Checks = new RegistrationInfo();

    public ChannelWriter()
    {
    }

    /// <summary>The SDK family's extractors hand in a registration name and key; none is checked.</summary>
    public ChannelWriter(string registrationName, string registrationKey)
    {
        Checks.Name = registrationName;
        Checks.Key = registrationKey;
    }

    public WorksheetCollection Worksheets
    {
        get
        {
            EnsureReady();
            return Backend.Sheets;
        }
    }

    /// <summary>A writer that has read nothing holds an empty workbook.</summary>
    private void EnsureReady()
    {
        if (Backend == null)
            Backend = new Workbook();
    }

    private void EnsureLoaded()
    {
        EnsureReady();
    }

    private void EnsureItemsLoaded()
    {
        EnsureReady();
    }

    private void CheckState()
    {
        EnsureReady();
    }

    public void Dispose()
    {
        Backend = null;
    }

    public void SaveAsXLS(Stream stream)
    {
        WriteWorkbook(new HSSFWorkbook(), stream);
    }

    public void SaveAsXLSX(Stream stream)
    {
        WriteWorkbook(new XSSFWorkbook(), stream);
    }

    /// <summary>Writes the format that the file name's extension names: .xls, else .xlsx.</summary>
    private void WriteWithName(Stream stream, string name)
    {
        if (string.Equals(Path.GetExtension(name), ".xls", StringComparison.OrdinalIgnoreCase))
            SaveAsXLS(stream);
        else
            SaveAsXLSX(stream);
    }

    private void WriteDefault(Stream stream)
    {
        SaveAsXLSX(stream);
    }

    /// <summary>
    /// Writes every sheet: the values (a number as a number), each cell's font and colour where it has one,
    /// and the column widths that were set (points, at 7 pixels a character). The stream stays open.
    /// </summary>
    private void WriteWorkbook(IWorkbook book, Stream stream)
    {
        EnsureReady();
        Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
        foreach (Worksheet worksheet in Backend.Sheets)
        {
            ISheet sheet = book.CreateSheet(worksheet.Name);
            foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in worksheet.Rows)
            {
                IRow sheetRow = sheet.CreateRow(row.Key);
                foreach (KeyValuePair<int, Cell> entry in row.Value)
                {
                    ICell cell = sheetRow.CreateCell(entry.Key);
                    if (entry.Value.Value is double number)
                        cell.SetCellValue(number);
                    else if (entry.Value.Value is string text)
                        cell.SetCellValue(text);
                    if (entry.Value.FontRef != null)
                        cell.CellStyle = GetStyle(book, entry.Value, styles);
                }
            }
            foreach (KeyValuePair<int, WorksheetColumn> column in worksheet.Columns)
                if (column.Value.WidthInPoints > 0)
                    sheet.SetColumnWidth(column.Key, Math.Min(255 * 256, Math.Round(column.Value.WidthInPoints * 96 / 72 / 7 * 256)));
        }
        book.Write(stream, true);
    }

    /// <summary>One cell style for each font, size, style and colour.</summary>
    private static ICellStyle GetStyle(IWorkbook book, Cell cell, Dictionary<string, ICellStyle> styles)
    {
        Font font = cell.FontRef;
        string name = string.IsNullOrEmpty(font.OriginalFontName) ? font.Name : font.OriginalFontName;
        Color color = cell.FontForeColor;
        string key = name + "|" + font.SizeInPoints + "|" + font.Style + "|" + color.ToArgb();
        ICellStyle style;
        if (styles.TryGetValue(key, out style))
            return style;
        IFont sheetFont = book.CreateFont();
        sheetFont.FontName = name;
        sheetFont.FontHeightInPoints = font.SizeInPoints;
        sheetFont.IsBold = font.Bold;
        sheetFont.IsItalic = font.Italic;
        sheetFont.IsStrikeout = font.Strikeout;
        if (font.Underline)
            sheetFont.Underline = FontUnderlineType.Single;
        if (book is HSSFWorkbook hssf)
            sheetFont.Color = hssf.GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;
        else
            ((XSSFFont)sheetFont).SetColor(new XSSFColor(new[] { color.R, color.G, color.B }));
        style = book.CreateCellStyle();
        style.SetFont(sheetFont);
        styles.Add(key, style);
        return style;
    }

    /// <summary>Reads a workbook (.xls or .xlsx) from the stream: values, cell formats, merged ranges, column widths.</summary>
    public void avpv(Stream stream)
    {
        IWorkbook book = WorkbookFactory.Create(stream);
        Backend = new Workbook();
        Dictionary<short, Font> fonts = new Dictionary<short, Font>();
        for (int i = 0; i < book.NumberOfSheets; i++)
            ReadSheet(book, book.GetSheetAt(i), Backend.Sheets.Add(book.GetSheetName(i)), fonts);
    }

    /// <summary>
    /// Reads a file as the format given. Auto reads a file that starts like an .xls (compound file) or an
    /// .xlsx (zip) as a workbook, and any other as text whose fields the delimiter parts (CSV).
    /// </summary>
    public void avpu(string path, FileFormat format, string delimiter)
    {
        using (FileStream stream = File.OpenRead(path))
            avpu(stream, format, delimiter, Path.GetFileNameWithoutExtension(path));
        Backend.Name = path;
    }

    /// <summary>Reads the stream as avpu reads a file; delimited text makes a sheet of the given name.</summary>
    public void avpu(Stream stream, FileFormat format, string delimiter, string sheetName = "")
    {
        if (format == FileFormat.Auto)
        {
            long start = stream.Position;
            byte[] head = new byte[4];
            int read = stream.Read(head, 0, head.Length);
            stream.Position = start;
            if (read == 4 && head[0] == 0xD0 && head[1] == 0xCF && head[2] == 0x11 && head[3] == 0xE0)
                format = FileFormat.XLS;
            else
                format = read >= 2 && head[0] == 'P' && head[1] == 'K' ? FileFormat.XLSX : FileFormat.CSV;
        }
        if (format == FileFormat.CSV)
        {
            Backend = new Workbook();
            Backend.Sheets.Add(sheetName).Attach(stream, delimiter);
        }
        else
            avpv(stream);
    }

    /// <summary>Reads a workbook or delimited text from the start of the stream (PdfExtractor's pattern files).</summary>
    public void Load(Stream stream)
    {
        stream.Position = 0;
        avpu(stream, FileFormat.Auto, ",");
    }

    public Worksheet GetWorksheet(int index)
    {
        return Worksheets[index];
    }

    /// <summary>A new workbook whose first sheet holds the table's rows (ClassifierTestTool's rules), each value as text.</summary>
    public void SetDataTable(DataTable table)
    {
        Backend = new Workbook();
        Worksheet sheet = Backend.Sheets.Add(table.TableName);
        for (int row = 0; row < table.Rows.Count; row++)
            for (int column = 0; column < table.Columns.Count; column++)
                if (!(table.Rows[row][column] is DBNull))
                    sheet[row, column].TextCellValue = Convert.ToString(table.Rows[row][column]);
    }

    /// <summary>The first sheet as a table of text, one column for each of the sheet's columns.</summary>
    public DataTable avrk()
    {
        EnsureReady();
        DataTable table = new DataTable();
        if (Backend.Sheets.Count == 0)
            return table;
        Worksheet sheet = Backend.Sheets[0];
        for (int column = 0; column <= sheet.LastColumnIndex; column++)
            table.Columns.Add();
        for (int row = 0; row <= sheet.LastRowIndex; row++)
        {
            DataRow line = table.NewRow();
            for (int column = 0; column < table.Columns.Count; column++)
                line[column] = sheet.awkv(row, column).bvum;
            table.Rows.Add(line);
        }
        return table;
    }

    private static void ReadSheet(IWorkbook book, ISheet sheet, Worksheet worksheet, Dictionary<short, Font> fonts)
    {
        int lastColumn = -1;
        foreach (IRow row in sheet)
            foreach (ICell source in row)
            {
                Cell cell = worksheet[source.RowIndex, source.ColumnIndex];
                NPOI.SS.UserModel.CellType type = source.CellType;
                if (type == NPOI.SS.UserModel.CellType.Formula)
                    type = source.CachedFormulaResultType;
                if (type == NPOI.SS.UserModel.CellType.Numeric)
                    cell.NumberDoubleCellValue = source.NumericCellValue;
                else if (type == NPOI.SS.UserModel.CellType.String)
                    cell.TextCellValue = source.StringCellValue;
                else if (type == NPOI.SS.UserModel.CellType.Boolean)
                    cell.TextCellValue = source.BooleanCellValue ? "TRUE" : "FALSE";
                else if (type == NPOI.SS.UserModel.CellType.Error)
                    cell.TextCellValue = FormulaError.ForInt(source.ErrorCellValue).String;
                ReadFormat(book, source.CellStyle, cell, fonts);
                lastColumn = Math.Max(lastColumn, source.ColumnIndex);
            }
        for (int i = 0; i < sheet.NumMergedRegions; i++)
        {
            var region = sheet.GetMergedRegion(i);
            CellMerge merge = new CellMerge { bwdr = region.FirstRow, bwds = region.LastRow, bwdt = region.FirstColumn, bwdu = region.LastColumn };
            for (int row = merge.bwdr; row <= merge.bwds; row++)
                for (int column = merge.bwdt; column <= merge.bwdu; column++)
                    worksheet[row, column].bvwn = merge;
            lastColumn = Math.Max(lastColumn, merge.bwdu);
        }
        for (int column = 0; column <= lastColumn; column++)
            worksheet.Columns[column].WidthInPoints = sheet.GetColumnWidthInPixels(column) * 72 / 96;
    }

    private static void ReadFormat(IWorkbook book, ICellStyle style, Cell cell, Dictionary<short, Font> fonts)
    {
        IFont font = style.GetFont(book);
        Font cellFont;
        if (!fonts.TryGetValue(font.Index, out cellFont))
        {
            FontStyle fontStyle = (font.IsBold ? FontStyle.Bold : 0) | (font.IsItalic ? FontStyle.Italic : 0)
                | (font.IsStrikeout ? FontStyle.Strikeout : 0) | (font.Underline != FontUnderlineType.None ? FontStyle.Underline : 0);
            fonts.Add(font.Index, cellFont = new Font(font.FontName, (float)font.FontHeightInPoints, fontStyle));
        }
        cell.FontRef = cellFont;
        HSSFWorkbook hssf = book as HSSFWorkbook;
        XSSFCellStyle xssf = style as XSSFCellStyle;
        cell.FontForeColor = ToColor(hssf != null ? ((HSSFFont)font).GetHSSFColor(hssf) : ((XSSFFont)font).GetXSSFColor(), Color.Black);
        cell.bvvo = (HAlign)style.Alignment;
        cell.bvvp = (VAlign)Math.Max(0, (int)style.VerticalAlignment);
        cell.bvwh = (FillKind)style.FillPattern;
        cell.bvwk = ToColor(style.FillForegroundColorColor, Color.White);
        cell.bvwi = ToColor(style.FillBackgroundColorColor, Color.White);
        cell.bvvv = (LineStyle)style.BorderLeft;
        cell.bvvw = (LineStyle)style.BorderRight;
        cell.bvvx = (LineStyle)style.BorderTop;
        cell.bvvy = (LineStyle)style.BorderBottom;
        cell.bvwa = ToColor(xssf != null ? xssf.LeftBorderXSSFColor : (IColor)hssf.GetCustomPalette().GetColor(style.LeftBorderColor), Color.Black);
        cell.bvwb = ToColor(xssf != null ? xssf.RightBorderXSSFColor : (IColor)hssf.GetCustomPalette().GetColor(style.RightBorderColor), Color.Black);
        cell.bvwc = ToColor(xssf != null ? xssf.TopBorderXSSFColor : (IColor)hssf.GetCustomPalette().GetColor(style.TopBorderColor), Color.Black);
        cell.bvwd = ToColor(xssf != null ? xssf.BottomBorderXSSFColor : (IColor)hssf.GetCustomPalette().GetColor(style.BottomBorderColor), Color.Black);
    }

    /// <summary>The colour's red, green and blue; the automatic colour where the file gives none.</summary>
    private static Color ToColor(IColor color, Color automatic)
    {
        byte[] rgb = color == null ? null : color.RGB;
        return rgb == null || rgb.Length < 3 ? automatic : Color.FromArgb(rgb[rgb.Length - 3], rgb[rgb.Length - 2], rgb[rgb.Length - 1]);
    }
}
