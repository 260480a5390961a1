// The base class of the renderer's options (Bytescout.PDFRenderer.RenderingOptions); nothing calls a member of it.
internal abstract class RenderingOptionsBase
{
}
