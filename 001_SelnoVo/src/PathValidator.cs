// Two helpers: ita tells whether a file is a PDF document (its content starts with the PDF header), as opposed to an
// image that the viewer opens too; Humanize (ExtractionSettingsControl, ExtractorPanel) writes a name such as
// "ContentGroupsAndBorders" as words: "Content Groups And Borders".
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal static class PathValidator
{
    internal static bool ita(string path)
    {
        try
        {
            using (FileStream stream = File.OpenRead(path))
            {
                byte[] header = new byte[5];
                int read = stream.Read(header, 0, header.Length);
                return read == header.Length && Encoding.ASCII.GetString(header) == "%PDF-";
            }
        }
        catch (IOException)
        {
            return false;
        }
    }

    internal static string Humanize(string name)
    {
        return Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
    }
}
