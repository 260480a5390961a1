// Stand-in for the PDF SDK's reader (Document.cs), the part that lists the fields of the document's form
// (XFDFExtractor and the HTML page read it), through PdfPig's AcroForm: each field that holds a value, with the
// full name, kind, value, page and widget rectangle. A radio button or check box group is one field.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Tokens;

internal partial class Document
{
    private List<FieldEntry> formFields;

    internal List<FieldEntry> FormFields
    {
        get
        {
            if (formFields == null)
            {
                formFields = new List<FieldEntry>();
                if (Pdf != null && Pdf.TryGetForm(out var form))
                {
                    foreach (AcroFieldBase entry in form.Fields)
                        ReadField(entry, "");
                }
            }
            return formFields;
        }
    }

    private void ReadField(AcroFieldBase field, string parent)
    {
        string partial = field.Information?.PartialName;
        string name = string.IsNullOrEmpty(partial) ? parent : parent.Length > 0 ? parent + "." + partial : partial;
        if (field is AcroNonTerminalField group && !(field is AcroRadioButtonsField) && !(field is AcroCheckboxesField))
        {
            foreach (AcroFieldBase child in group.Children)
                ReadField(child, name);
            return;
        }
        var entry = new FieldEntry { Name = name, Kind = field.FieldType.ToString(), Value = FieldValue(field), Multiline = (field as AcroTextField)?.IsMultiline ?? false };
        AcroFieldBase placed = field.PageNumber.HasValue ? field : (field as AcroNonTerminalField)?.Children.FirstOrDefault(child => child.PageNumber.HasValue);
        if (placed?.PageNumber != null && placed.Bounds.HasValue)
        {
            var page = Pdf.GetPage(placed.PageNumber.Value);
            var box = placed.Bounds.Value;
            entry.PageIndex = placed.PageNumber.Value - 1;
            entry.Bounds = new RectangleF((float)box.Left, (float)(page.Height - box.Top), (float)box.Width, (float)box.Height);
        }
        formFields.Add(entry);
    }

    // the field's /V (a text, or the name of a state), inherited from its parent where it has none
    private static string FieldValue(AcroFieldBase field)
    {
        if (field is AcroTextField text)
            return text.Value ?? "";
        if (!field.Dictionary.TryGet(NameToken.V, out IToken value))
            return "";
        switch (value)
        {
            case StringToken s: return s.Data;
            case HexToken h: return h.Data;
            case NameToken n: return n.Data;
            case ArrayToken a: return string.Join(",", a.Data.Select(item => (item as StringToken)?.Data ?? (item as NameToken)?.Data ?? ""));
            default: return value.ToString();
        }
    }
}
