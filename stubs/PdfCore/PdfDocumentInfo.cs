// Stand-in for the PDF SDK writer's document information (PdfDocument3.bzko): camw the creating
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

    internal DateTime cane
    {
        get { return info.ModificationDate; }
        set { info.ModificationDate = value; }
    }
}
