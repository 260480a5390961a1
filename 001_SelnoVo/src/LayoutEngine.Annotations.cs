// The page's annotations as the reader (stubs/PdfCore, through PdfPig) gives them, with their kind, name, title (/T),
// contents and rectangle (points from the page's top-left corner).
using System.Collections.Generic;
using System.Drawing;
using UglyToad.PdfPig.Tokens;

internal partial class LayoutEngine
{
	internal class Annotation
	{
		internal string Type = "";
		internal string Name = "";
		internal string Title = "";
		internal string Contents = "";
		internal RectangleF Boundaries = RectangleF.Empty;
	}

	internal List<Annotation> GetAnnotations()
	{
		var annotations = new List<Annotation>();
		if (Context?.Pdf == null)
			return annotations;
		foreach (var annotation in Context.GetPdfPage(PageIndex).GetAnnotations())
		{
			var rectangle = annotation.Rectangle;
			annotations.Add(new Annotation
			{
				Type = annotation.Type.ToString(),
				Name = annotation.Name ?? "",
				Title = annotation.AnnotationDictionary.TryGet(NameToken.T, out StringToken title) ? title.Data : "",
				Contents = annotation.Content ?? "",
				Boundaries = new RectangleF((float)(rectangle.Left - OriginX), (float)(OriginY + brgv - rectangle.Top), (float)rectangle.Width, (float)rectangle.Height)
			});
		}
		return annotations;
	}

}
