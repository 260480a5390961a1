// RenderableDocument and PdfImageExporter name it among their interfaces (the renderer's document); nothing calls a
// member through it.
internal interface DocumentBase
{
}
