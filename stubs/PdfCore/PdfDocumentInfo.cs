// Stand-in for the PDF SDK writer's document information (PdfDocument3.bzko, Info): camw (Creator) the creating
// application, cane the modification date. Hands on to PDFsharp's document information.
using System;
using PdfSharp.Pdf;

internal sealed class PdfDocumentInfo
{
    private readonly PdfDocumentInformation info;

    internal PdfDocumentInfo(PdfDocumentInformation info)
    {
        this.info = info;
    }

    internal string camw
    {
        get { return info.Creator; }
        set { info.Creator = value; }
    }

    internal string Title
    {
        get { return info.Title; }
        set { info.Title = value; }
    }

    internal string Author
    {
        get { return info.Author; }
        set { info.Author = value; }
    }

    internal string Subject
    {
        get { return info.Subject; }
        set { info.Subject = value; }
    }

    internal string Keywords
    {
        get { return info.Keywords; }
        set { info.Keywords = value; }
    }

    internal string Creator
    {
        get { return info.Creator; }
        set { info.Creator = value; }
    }

    internal string Producer
    {
        get { return info.Producer; }
        set { info.Elements.SetString("/Producer", value ?? ""); }
    }

    internal DateTime CreationDate
    {
        get { return info.CreationDate; }
        set { info.CreationDate = value; }
    }

    internal DateTime cane
    {
        get { return info.ModificationDate; }
        set { info.ModificationDate = value; }
    }
}
