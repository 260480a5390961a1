// Hidden-string holder for PageRenderer4: the renderer's message for a font it could not load. Its text is hidden: it
// answers "", what the decoder gives without its key.
internal static class qn
{
	internal static string otv => "";
}
