// Written from its caller (PdfExportOptionsControl.RunExport): what the raster panel does with the rendered page.
internal enum ExportAction
{
    Save,
    CopyToClipboard,
    Preview
}
