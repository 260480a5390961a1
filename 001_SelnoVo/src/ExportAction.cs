// What the raster panel does with the rendered page.
internal enum ExportAction
{
    Save,
    CopyToClipboard,
    Preview
}
