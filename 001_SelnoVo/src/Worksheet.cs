// The spreadsheet model that the spreadsheet writer (ChannelWriter; the SDK family's XLSXWorkbook) holds, used by
// XLSExtractor (worksheets, cells, values, fonts, column widths), ChannelWriter.cs, ChannelWriter.StreamExports.cs and
// ChannelWriter.CsvStreams.cs (a sheet written as text)
// and the result window's sheet view (GridPainter, PAGE.cs). The workbook is kept in memory; ChannelWriter writes and
// reads it as .xls/.xlsx through NPOI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

public enum SpreadseetOutputFormat { XLS, XLSX }

/// <summary>What ChannelWriter reads a file as (avpu); Auto tells a workbook from text by its first bytes.</summary>
internal enum FileFormat { Auto, CSV, XLS, XLSX }

// A cell's format as the sheet view paints it; the values are those of the file formats (NPOI's
// BorderStyle, HorizontalAlignment, VerticalAlignment and FillPattern).
internal enum LineStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, ThinDashDotted, MediumDashDotted, ThinDashDotDoted, MediumDashDotDotted, SlantedMediumDashDotted }
internal enum HAlign { GENERAL, ALIGN_LEFT, ALIGN_CENTER, ALIGN_RIGHT, ALIGN_FILL, ALIGN_JUSTIFY, ALIGN_CENTER_ACROSS_SELECTION, ALIGN_DISTRIBUTE }
internal enum VAlign { VALIGN_TOP, VALIGN_CENTER, VALIGN_BOTTOM, VALIGN_JUSTIFY, VALIGN_DISTRIBUTE }
internal enum FillKind { NONE, SOLID }
internal enum VisibilityTypes { visible }

internal interface IArchiveWriter
{
}

/// <summary>The workbook of a ChannelWriter (its Backend): the file it was read from and its sheets.</summary>
internal class Workbook
{
    internal string Name;
    internal readonly WorksheetCollection Sheets = new WorksheetCollection();
    internal WorksheetCollection Items => Sheets;
    internal WorksheetCollection bwib => Sheets;
}

internal class WorksheetCollection : List<Worksheet>
{
    public Worksheet Add(string name)
    {
        Worksheet sheet = new Worksheet(name);
        Add(sheet);
        return sheet;
    }
}

/// <summary>The widths of a sheet's columns; a column is made when it is first asked for.</summary>
internal class ColumnCollection : Dictionary<int, WorksheetColumn>
{
    public new WorksheetColumn this[int index]
    {
        get
        {
            WorksheetColumn column;
            if (!TryGetValue(index, out column))
                Add(index, column = new WorksheetColumn());
            return column;
        }
    }
}

internal class WorksheetColumn
{
    /// <summary>0 leaves the file's default width.</summary>
    public double WidthInPoints { get; set; }
}

/// <summary>A range of merged cells: first and last row (bwdr, bwds), first and last column (bwdt, bwdu).</summary>
internal class CellMerge
{
    internal int bwdr, bwds, bwdt, bwdu;
}

internal class Cell
{
    /// <summary>A string or a double; null for a cell that only has a format.</summary>
    internal object Value;

    public string TextCellValue { set { Value = value; } }
    public int NumberCellValue { set { Value = (double)value; } }
    public double NumberDoubleCellValue { set { Value = value; } }
    public Font FontRef { get; set; }
    public Color FontForeColor { get; set; } = Color.Black;

    // what the sheet view paints: the text, font, colour, alignment, fill, the four borders (left, right,
    // top, bottom) with their colours, and the merged range the cell lies in
    internal string bvum => Value is double number ? number.ToString(CultureInfo.CurrentCulture) : (string)Value ?? "";
    public string Text => bvum;
    internal Font bvvg => FontRef ?? SystemFonts.DefaultFont;
    internal Color bvvh => FontForeColor;
    internal HAlign bvvo;
    internal VAlign bvvp;
    internal FillKind bvwh;
    internal Color bvwi = Color.White, bvwk = Color.White;
    internal LineStyle bvvv, bvvw, bvvx, bvvy;
    internal Color bvwa, bvwb, bvwc, bvwd;
    internal CellMerge bvwn;
}

internal class Worksheet
{
    /// <summary>The cells by row, then by column.</summary>
    internal readonly SortedDictionary<int, SortedDictionary<int, Cell>> Rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();

    internal Worksheet(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public ColumnCollection Columns { get; } = new ColumnCollection();

    /// <summary>The cell at the place, made when it is not there yet.</summary>
    public Cell this[int row, int column]
    {
        get
        {
            SortedDictionary<int, Cell> cells;
            if (!Rows.TryGetValue(row, out cells))
                Rows.Add(row, cells = new SortedDictionary<int, Cell>());
            Cell cell;
            if (!cells.TryGetValue(column, out cell))
                cells.Add(column, cell = new Cell());
            return cell;
        }
    }

    public Cell CreateCellFromXY(int row, int column)
    {
        return this[row, column];
    }

    /// <summary>The cell at the place, or an empty one that the sheet does not keep.</summary>
    internal Cell awkv(int row, int column)
    {
        SortedDictionary<int, Cell> cells;
        Cell cell;
        return Rows.TryGetValue(row, out cells) && cells.TryGetValue(column, out cell) ? cell : new Cell();
    }

    /// <summary>The cell at the place as PdfExtractor reads it (awkv).</summary>
    public Cell GetCell(int row, int column)
    {
        return awkv(row, column);
    }

    /// <summary>The last row that holds a cell, -1 in an empty sheet.</summary>
    public int LastRowIndex
    {
        get
        {
            int last = -1;
            foreach (int row in Rows.Keys)
                last = row;
            return last;
        }
    }

    /// <summary>The last row that holds a value, -1 when none does.</summary>
    public int LastFilledRowIndex
    {
        get
        {
            int last = -1;
            foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in Rows)
                foreach (Cell cell in row.Value.Values)
                    if (cell.Value != null)
                        last = row.Key;
            return last;
        }
    }

    internal int LastColumnIndex
    {
        get
        {
            int last = -1;
            foreach (SortedDictionary<int, Cell> cells in Rows.Values)
                foreach (int column in cells.Keys)
                    last = Math.Max(last, column);
            return last;
        }
    }

    /// <summary>
    /// Writes the sheet as delimited text (CSV): one line per row up to the last one, each with the sheet's
    /// column count. A value that holds the delimiter, the quote or a line break is put in quotes, its quotes
    /// doubled; with no quote nothing is quoted. The encoding's signature (BOM) comes first unless noSignature.
    /// </summary>
    public void Save(Stream stream, string delimiter = ",", string quote = "\"", Encoding encoding = null, bool noSignature = false)
    {
        StringBuilder text = new StringBuilder();
        int columns = LastColumnIndex + 1;
        for (int row = 0; row <= LastRowIndex; row++)
        {
            for (int column = 0; column < columns; column++)
            {
                string value = awkv(row, column).bvum;
                if (!string.IsNullOrEmpty(quote) && (value.Contains(quote) || value.IndexOfAny(new[] { '\r', '\n' }) >= 0 || !string.IsNullOrEmpty(delimiter) && value.Contains(delimiter)))
                    value = quote + value.Replace(quote, quote + quote) + quote;
                text.Append(column > 0 ? delimiter : "").Append(value);
            }
            text.Append("\r\n");
        }
        WriteText(stream, text.ToString(), encoding ?? Encoding.UTF8, noSignature);
    }

    public void Write(string path, string delimiter = ",", string quote = "\"", Encoding encoding = null, bool noSignature = false)
    {
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            Save(stream, delimiter, quote, encoding, noSignature);
    }

    /// <summary>Writes the sheet as tab-separated text.</summary>
    public void WriteTo(Stream stream, Encoding encoding = null)
    {
        Save(stream, "\t", "", encoding);
    }

    /// <summary>Writes the sheet as an HTML page holding one table.</summary>
    public void WriteContent(Stream stream)
    {
        StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(Name)).Append("</title></head><body><table border=\"1\">\r\n");
        int columns = LastColumnIndex + 1;
        for (int row = 0; row <= LastRowIndex; row++)
        {
            html.Append("<tr>");
            for (int column = 0; column < columns; column++)
                html.Append("<td>").Append(WebUtility.HtmlEncode(awkv(row, column).bvum)).Append("</td>");
            html.Append("</tr>\r\n");
        }
        WriteText(stream, html.Append("</table></body></html>").ToString(), new UTF8Encoding(false), true);
    }

    /// <summary>Writes the sheet's cells that hold a value as XML: worksheet, row (index), cell (column).</summary>
    public void WriteTrailer(Stream stream)
    {
        using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
        {
            writer.WriteStartElement("worksheet");
            writer.WriteAttributeString("name", Name);
            foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in Rows)
            {
                writer.WriteStartElement("row");
                writer.WriteAttributeString("index", row.Key.ToString(CultureInfo.InvariantCulture));
                foreach (KeyValuePair<int, Cell> cell in row.Value)
                {
                    if (cell.Value.Value == null)
                        continue;
                    writer.WriteStartElement("cell");
                    writer.WriteAttributeString("column", cell.Key.ToString(CultureInfo.InvariantCulture));
                    writer.WriteString(cell.Value.Value is double number ? number.ToString(CultureInfo.InvariantCulture) : (string)cell.Value.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Reads delimited text (CSV, UTF-8 unless it starts with another signature) into rows below the sheet's
    /// last one. A field in double quotes may hold the delimiter and line breaks; "" in it is one quote.
    /// </summary>
    public void Attach(Stream stream, string delimiter = ",")
    {
        if (string.IsNullOrEmpty(delimiter))
            delimiter = ",";
        string text = new StreamReader(stream, Encoding.UTF8, true).ReadToEnd();
        StringBuilder field = new StringBuilder();
        int row = LastRowIndex + 1, column = 0;
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"')
                    field.Append(text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0)
            {
                Put(row, column++, field);
                i += delimiter.Length - 1;
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                Put(row++, column, field);
                column = 0;
            }
            else
                field.Append(c);
        }
        if (field.Length > 0 || column > 0)
            Put(row, column, field);
    }

    private void Put(int row, int column, StringBuilder field)
    {
        if (field.Length > 0)
            this[row, column].TextCellValue = field.ToString();
        field.Clear();
    }

    private static void WriteText(Stream stream, string text, Encoding encoding, bool noSignature)
    {
        byte[] signature = noSignature ? new byte[0] : encoding.GetPreamble();
        stream.Write(signature, 0, signature.Length);
        byte[] bytes = encoding.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }
}
