// Stand-in for the PDF SDK's renderer core (outside code): draws the pages of a reader Document through
// PDFium, the library that Docnet.Core ships and sets up (DocLib.Instance). Docnet's own page reader renders
// whole pages only, so the page objects that a render leaves out (text, images, paths, curves) are taken off
// the loaded page before it is drawn. Annotations and form fields are drawn only when asked (form fields through a
// form environment of PDFium's own, set up at the first such render).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Bytescout.PDF;
using Docnet.Core;

/// <summary>The kinds of page objects a render draws.</summary>
[Flags]
internal enum PageObjects
{
    Text = 1,
    Images = 2,
    Paths = 4,
    Curves = 8,
    Other = 16,
    All = Text | Images | Paths | Curves | Other,
    // not in All: the annotations (form fields aside) and the form fields
    Annotations = 32,
    FormFields = 64
}

internal sealed class PdfiumDocument : IDisposable
{
    private GCHandle data;
    private IntPtr document;
    private IntPtr formInfo;
    private IntPtr form;

    internal PdfiumDocument(byte[] bytes)
    {
        if (DocLib.Instance == null)
            throw new CoreException("PDFium is not available.");
        data = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        document = Pdfium.FPDF_LoadMemDocument(data.AddrOfPinnedObject(), bytes.Length, null);
        if (document == IntPtr.Zero)
        {
            data.Free();
            throw new CoreException("The renderer cannot open the document (PDFium error " + Pdfium.FPDF_GetLastError() + ").");
        }
    }

    /// <summary>The page's size in points, as it is shown (its rotation applied).</summary>
    internal SizeF GetPageSize(int pageIndex)
    {
        Pdfium.FPDF_GetPageSizeByIndex(document, pageIndex, out double width, out double height);
        return new SizeF((float)width, (float)height);
    }

    /// <summary>The page's objects of a kind: their indices among the page's objects, with their bounds (points,
    /// from the shown page's top-left corner).</summary>
    internal List<KeyValuePair<int, RectangleF>> GetObjects(int pageIndex, int type)
    {
        var objects = new List<KeyValuePair<int, RectangleF>>();
        float height = GetPageSize(pageIndex).Height;
        IntPtr page = LoadPage(pageIndex);
        try
        {
            for (int i = 0; i < Pdfium.FPDFPage_CountObjects(page); i++)
            {
                IntPtr item = Pdfium.FPDFPage_GetObject(page, i);
                if (Pdfium.FPDFPageObj_GetType(item) == type && Pdfium.FPDFPageObj_GetBounds(item, out float left, out float bottom, out float right, out float top) != 0)
                    objects.Add(new KeyValuePair<int, RectangleF>(i, RectangleF.FromLTRB(left, height - top, right, height - bottom)));
            }
        }
        finally
        {
            Pdfium.FPDF_ClosePage(page);
        }
        return objects;
    }

    /// <summary>Draws the area (points, from the shown page's top-left corner; empty: the whole page) of the
    /// page onto a 32-bit image that it fills, over what the image holds. Only the kinds of objects in keep are
    /// drawn; with only >= 0, only that one object of the page.</summary>
    internal void Render(int pageIndex, Bitmap target, RectangleF area, PageObjects keep, int only, int flags)
    {
        SizeF size = GetPageSize(pageIndex);
        if (area.IsEmpty)
            area = new RectangleF(PointF.Empty, size);
        double scaleX = target.Width / area.Width, scaleY = target.Height / area.Height;
        IntPtr page = LoadPage(pageIndex);
        try
        {
            for (int i = Pdfium.FPDFPage_CountObjects(page) - 1; i >= 0; i--)
            {
                IntPtr item = Pdfium.FPDFPage_GetObject(page, i);
                if (only >= 0 ? i != only : !Kept(item, keep))
                {
                    Pdfium.FPDFPage_RemoveObject(page, item);
                    Pdfium.FPDFPageObj_Destroy(item);
                }
            }
            BitmapData bits = target.LockBits(new Rectangle(0, 0, target.Width, target.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            IntPtr bitmap = Pdfium.FPDFBitmap_CreateEx(target.Width, target.Height, Pdfium.BitmapBgra, bits.Scan0, bits.Stride);
            bool fields = (keep & PageObjects.FormFields) != 0;
            try
            {
                int x = (int)Math.Round(-area.X * scaleX), y = (int)Math.Round(-area.Y * scaleY);
                int width = (int)Math.Round(size.Width * scaleX), height = (int)Math.Round(size.Height * scaleY);
                if (fields)
                    Pdfium.FORM_OnAfterLoadPage(page, Form());
                Pdfium.FPDF_RenderPageBitmap(bitmap, page, x, y, width, height, 0, flags | ((keep & PageObjects.Annotations) != 0 ? Pdfium.Annotations : 0));
                if (fields)
                    Pdfium.FPDF_FFLDraw(form, bitmap, page, x, y, width, height, 0, flags | Pdfium.Annotations);
            }
            finally
            {
                if (fields)
                    Pdfium.FORM_OnBeforeClosePage(page, form);
                Pdfium.FPDFBitmap_Destroy(bitmap);
                target.UnlockBits(bits);
            }
        }
        finally
        {
            Pdfium.FPDF_ClosePage(page);
        }
    }

    // the form environment (version 1, no callbacks)
    private IntPtr Form()
    {
        if (form == IntPtr.Zero)
        {
            formInfo = Marshal.AllocHGlobal(64 * IntPtr.Size);
            Marshal.Copy(new byte[64 * IntPtr.Size], 0, formInfo, 64 * IntPtr.Size);
            Marshal.WriteInt32(formInfo, 1);
            form = Pdfium.FPDFDOC_InitFormFillEnvironment(document, formInfo);
        }
        return form;
    }

    private static bool Kept(IntPtr item, PageObjects keep)
    {
        switch (Pdfium.FPDFPageObj_GetType(item))
        {
            case Pdfium.Text:
                return (keep & PageObjects.Text) != 0;
            case Pdfium.Image:
                return (keep & PageObjects.Images) != 0;
            case Pdfium.Path:
                if ((keep & PageObjects.Paths) == 0)
                    return false;
                if ((keep & PageObjects.Curves) != 0)
                    return true;
                for (int i = 0; i < Pdfium.FPDFPath_CountSegments(item); i++)
                    if (Pdfium.FPDFPathSegment_GetType(Pdfium.FPDFPath_GetPathSegment(item, i)) == Pdfium.BezierSegment)
                        return false;
                return true;
            default:
                return (keep & PageObjects.Other) != 0;
        }
    }

    private IntPtr LoadPage(int pageIndex)
    {
        IntPtr page = Pdfium.FPDF_LoadPage(document, pageIndex);
        if (page == IntPtr.Zero)
            throw new CoreException("The renderer cannot read page " + (pageIndex + 1) + ".");
        return page;
    }

    public void Dispose()
    {
        if (form != IntPtr.Zero)
        {
            Pdfium.FPDFDOC_ExitFormFillEnvironment(form);
            Marshal.FreeHGlobal(formInfo);
            form = IntPtr.Zero;
        }
        if (document != IntPtr.Zero)
        {
            Pdfium.FPDF_CloseDocument(document);
            document = IntPtr.Zero;
            data.Free();
        }
    }
}
