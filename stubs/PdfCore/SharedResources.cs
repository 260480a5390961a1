// Stand-in part of the PDF SDK writer (PdfDocument3.bzlm): fonts and images that several pages hold as
// equal copies (as pages merged from several files do) are stored once. Each page's font and XObject
// resources are compared by content; a copy is pointed at the first equal one, and PDFsharp leaves the
// objects no longer used out of the saved file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

internal static class SharedResources
{
    internal static void StoreOnce(PdfDocument document)
    {
        var first = new Dictionary<string, PdfItem>();
        foreach (PdfSharp.Pdf.PdfPage page in document.Pages)
        {
            foreach (string kind in new[] { "/Font", "/XObject" })
            {
                PdfDictionary resources = page.Resources.Elements.GetDictionary(kind);
                if (resources == null)
                    continue;
                foreach (string name in resources.Elements.Keys.ToArray())
                {
                    PdfItem item = resources.Elements[name];
                    if (!(item is PdfReference))
                        continue;
                    string key = Key(item, new HashSet<PdfItem>());
                    if (first.TryGetValue(key, out PdfItem stored))
                        resources.Elements[name] = stored;
                    else
                        first.Add(key, item);
                }
            }
        }
    }

    // The content of an object and of all it refers to, with stream data as a hash.
    private static string Key(PdfItem item, HashSet<PdfItem> path)
    {
        if (item is PdfReference reference)
            item = reference.Value;
        if (item is PdfDictionary dictionary)
        {
            if (!path.Add(dictionary))
                return "^";
            var key = new StringBuilder("<<");
            foreach (string name in dictionary.Elements.Keys.OrderBy(name => name, StringComparer.Ordinal))
            {
                if (name != "/Length")
                    key.Append(name).Append(' ').Append(Key(dictionary.Elements[name], path));
            }
            if (dictionary.Stream != null)
            {
                using (var sha = SHA256.Create())
                    key.Append("stream ").Append(Convert.ToBase64String(sha.ComputeHash(dictionary.Stream.Value)));
            }
            path.Remove(dictionary);
            return key.Append(">>").ToString();
        }
        if (item is PdfArray array)
            return "[" + string.Join(" ", array.Elements.Select(element => Key(element, path))) + "]";
        return item?.ToString();
    }
}
