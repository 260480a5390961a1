// Stand-in for the PDF SDK renderer's native side: the PDFium calls that the renderer (PdfiumDocument) makes on
// the library that Docnet.Core ships and loads (libpdfium.so, copied to the output by stubs/PdfViewer).
using System;
using System.Runtime.InteropServices;

internal static class Pdfium
{
    internal const int Text = 1, Path = 2, Image = 3;

    internal const int BezierSegment = 1;

    internal const int BitmapBgra = 4;

    // FPDF_RenderPageBitmap flags
    internal const int Annotations = 0x01, NoSmoothText = 0x1000, NoSmoothImage = 0x2000, NoSmoothPath = 0x4000;

    [DllImport("pdfium")]
    internal static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);

    [DllImport("pdfium")]
    internal static extern void FPDF_CloseDocument(IntPtr document);

    [DllImport("pdfium")]
    internal static extern uint FPDF_GetLastError();

    [DllImport("pdfium")]
    internal static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);

    [DllImport("pdfium")]
    internal static extern IntPtr FPDF_LoadPage(IntPtr document, int index);

    [DllImport("pdfium")]
    internal static extern void FPDF_ClosePage(IntPtr page);

    [DllImport("pdfium")]
    internal static extern int FPDFPage_CountObjects(IntPtr page);

    [DllImport("pdfium")]
    internal static extern IntPtr FPDFPage_GetObject(IntPtr page, int index);

    [DllImport("pdfium")]
    internal static extern int FPDFPage_RemoveObject(IntPtr page, IntPtr pageObject);

    [DllImport("pdfium")]
    internal static extern void FPDFPageObj_Destroy(IntPtr pageObject);

    [DllImport("pdfium")]
    internal static extern int FPDFPageObj_GetType(IntPtr pageObject);

    [DllImport("pdfium")]
    internal static extern int FPDFPageObj_GetBounds(IntPtr pageObject, out float left, out float bottom, out float right, out float top);

    [DllImport("pdfium")]
    internal static extern int FPDFPath_CountSegments(IntPtr path);

    [DllImport("pdfium")]
    internal static extern IntPtr FPDFPath_GetPathSegment(IntPtr path, int index);

    [DllImport("pdfium")]
    internal static extern int FPDFPathSegment_GetType(IntPtr segment);

    [DllImport("pdfium")]
    internal static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr buffer, int stride);

    [DllImport("pdfium")]
    internal static extern void FPDFBitmap_Destroy(IntPtr bitmap);

    [DllImport("pdfium")]
    internal static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);

    [DllImport("pdfium")]
    internal static extern IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, IntPtr formInfo);

    [DllImport("pdfium")]
    internal static extern void FPDFDOC_ExitFormFillEnvironment(IntPtr form);

    [DllImport("pdfium")]
    internal static extern void FORM_OnAfterLoadPage(IntPtr page, IntPtr form);

    [DllImport("pdfium")]
    internal static extern void FORM_OnBeforeClosePage(IntPtr page, IntPtr form);

    [DllImport("pdfium")]
    internal static extern void FPDF_FFLDraw(IntPtr form, IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
}
