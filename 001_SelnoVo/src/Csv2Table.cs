// Delimited text (CSV) as an HTML table, one row for each line, the values HTML-encoded.
using System.IO;
using System.Net;
using System.Text;

internal static class Csv2Table
{
    internal static string ConvertCsv2HtmlTable(string csv)
    {
        Worksheet sheet = new Worksheet("");
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(csv)))
            sheet.Attach(stream);
        StringBuilder html = new StringBuilder("<table>");
        for (int row = 0; row <= sheet.LastRowIndex; row++)
        {
            html.Append("<tr>");
            for (int column = 0; column <= sheet.LastColumnIndex; column++)
                html.Append("<td>").Append(WebUtility.HtmlEncode(sheet.GetCell(row, column).Text)).Append("</td>");
            html.Append("</tr>");
        }
        return html.Append("</table>").ToString();
    }
}
