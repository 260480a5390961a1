// Stand-in for the PDF SDK's reader (Document.cs), the part that lists the images the pages draw
// (ResourceArchive reads it): page by page, in drawing order, through PdfPig. An image drawn by name
// gets that name and its object reference from the page's resources.
using System.Collections.Generic;
using System.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Tokens;

internal partial class Document
{
    private List<EntryRecord> images;

    internal List<EntryRecord> Images
    {
        get
        {
            if (images == null)
            {
                images = new List<EntryRecord>();
                for (int i = 0; Pdf != null && i < Pdf.NumberOfPages; i++)
                    ReadImages(Pdf.GetPage(i + 1), i);
            }
            return images;
        }
    }

    private void ReadImages(Page page, int pageIndex)
    {
        // the image XObjects that the page's content draws by name, in drawing order
        var named = new Queue<KeyValuePair<string, IndirectReference>>();
        page.Dictionary.TryGet(NameToken.Create("Resources"), out IToken resources);
        IToken xobjects = null;
        (Resolve(resources) as DictionaryToken)?.TryGet(NameToken.Create("XObject"), out xobjects);
        if (Resolve(xobjects) is DictionaryToken names)
        {
            foreach (var draw in page.Operations.OfType<InvokeNamedXObject>())
            {
                if (names.TryGet(draw.Name, out IToken target) && target is IndirectReferenceToken reference
                    && Resolve(reference) is StreamToken stream
                    && stream.StreamDictionary.TryGet(NameToken.Subtype, out NameToken subtype) && subtype.Data == "Image")
                    named.Enqueue(new KeyValuePair<string, IndirectReference>(draw.Name.Data, reference.Data));
            }
        }
        foreach (var image in page.GetImages())
        {
            if (!image.IsInlineImage && named.Count > 0)
            {
                var entry = named.Dequeue();
                images.Add(new EntryRecord(image, pageIndex, page.Height, entry.Key, entry.Value));
            }
            else
            {
                images.Add(new EntryRecord(image, pageIndex, page.Height, "", null));
            }
        }
    }
}
