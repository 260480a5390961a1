// Written from its callers (RenderableDocument, PdfImageExporter): the stage that a renderer's progress reports.
internal enum ProcessStage
{
    None,
    Cancel
}
