// The renderer's resources. The font files added to it (AddFont: aqgb, RemoveFont: aqgc) make a private font collection
// whose families are buqh; FontNames (aqgf) keeps the added fonts whose family it names. LoadFonts (aqgd) reads a
// folder's font files, or the renderer's options from the JSON that BuildOptionList writes (the raster panel keeps its
// settings so).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using Bytescout.PDFRenderer;
using Newtonsoft.Json.Linq;

internal sealed class ResourceManager : IDisposable
{
    private readonly List<string> files = new List<string>();
    private PrivateFontCollection fonts = new PrivateFontCollection();

    internal FontFamily[] buqh => fonts.Families;

    internal void aqgb(string path)
    {
        files.Add(path);
        fonts.AddFontFile(path);
    }

    internal void aqgc(string path)
    {
        if (files.Remove(path))
            Reload();
    }

    internal void aqgd(string source, RenderingOptions style)
    {
        if (Directory.Exists(source))
        {
            foreach (string file in Directory.GetFiles(source))
                if (file.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".otf", StringComparison.OrdinalIgnoreCase))
                    aqgb(file);
            return;
        }
        foreach (JProperty option in JObject.Parse(source).Properties())
        {
            PropertyInfo property = typeof(RenderingOptions).GetProperty(option.Name);
            if (property == null || !property.CanWrite)
                continue;
            object value = property.PropertyType.IsEnum
                ? Enum.Parse(property.PropertyType, (string)option.Value)
                : option.Value.ToObject(property.PropertyType);
            property.SetValue(style, value);
        }
    }

    internal void aqgf(string names, RenderingOptions style)
    {
        files.RemoveAll(file =>
        {
            using (var collection = new PrivateFontCollection())
            {
                collection.AddFontFile(file);
                return collection.Families.Length == 0 || (names ?? "").IndexOf(collection.Families[0].Name, StringComparison.OrdinalIgnoreCase) < 0;
            }
        });
        Reload();
    }

    private void Reload()
    {
        fonts.Dispose();
        fonts = new PrivateFontCollection();
        foreach (string file in files)
            fonts.AddFontFile(file);
    }

    public void Dispose()
    {
        fonts.Dispose();
    }
}
