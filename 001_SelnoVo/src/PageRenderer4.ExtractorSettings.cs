// The rest of PageRenderer4 (the SDK family's CssPage and HtmlPageRenderer): what its callers (HtmlExtractor,
// XmlExtractor, the JSON extractor) call and PageRenderer4.cs does not hold.
using System.Text.RegularExpressions;

internal partial class PageRenderer4
{
	// HtmlExtractor's settings that the page keeps as it sets them: the page's HTML is made from its layout items
	// as they stand (no columns reflowed, no tags or line heights added, descendant fonts and hidden chunks not read)
	internal bool ExtractColumnByColumn;
	public bool UseDescendantFonts;
	public bool RepeatHidingTextChunks;
	internal bool AddBoldItalicTags = true;
	internal bool AddFontTags = true;
	internal double AdditionalHeightSpacePlaceholderFactor = 1.2d;
	internal bool DetectSuperAndSubScriptAllowed;
	internal bool IncreaseTextBlockHeight;
	internal bool MergePartiallyOverlappingColumns;
	internal bool ExtractShadowLikeText = true;

	// the page's images (ImportImages) and its vector graphics drawn as images (ExportImages) go into the HTML
	internal bool ImportImages;
	internal bool ExportImages;
	// a link annotation's address is a link on the page
	internal bool DetectHyperLinksAllowed = true;
	// the text is drawn too (its clip is kept for what follows); the HTML holds it as spans either way
	internal bool RenderTextObjects;

	/// <summary>Annotations, links and form fields, as one switch (the text extractors set the three alike).</summary>
	internal bool ExtractAnnotations
	{
		get { return ExtractAnnotationFields; }
		set { ExtractAnnotationText = ExtractAnnotationLinks = ExtractAnnotationFields = value; }
	}

	/// <summary>The width in pixels that the page is written at: the page's scale follows it.</summary>
	internal int PageWidth
	{
		get { return (int)brgh; }
		set
		{
			brgh = value;
			brgi = brgh / brgu;
			ScaleX = ScaleY = brgi;
		}
	}

	internal double Width => brgu;

	internal double Height => brgv;

	/// <summary>Where the HTML goes: the images saved as files go to a folder beside it.</summary>
	internal void SetDefaultOutputFilePath(string fileName)
	{
		Context.bqul = fileName;
	}

	/// <summary>The page as RenderPageHtml writes it; with inlineStyles (HTML with CSS, whose head holds no class rules)
	/// each element's class rules of CreateStylesheet go into its own style.</summary>
	internal string RenderPageHtml(int pageIndex, bool inlineStyles)
	{
		string html = RenderPageHtml(pageIndex);
		if (!inlineStyles)
			return html;
		foreach (Match rule in Regex.Matches(CreateStylesheet(null), @"\.(\w+) \{ ([^}]*)\}"))
			html = Regex.Replace(html, "class=\"" + rule.Groups[1].Value + "\"\\s*(style=\")?", match => match.Value.TrimEnd() + (match.Groups[1].Success ? "" : " style=\"" + rule.Groups[2].Value + "\" ") + (match.Groups[1].Success ? rule.Groups[2].Value : ""));
		return html;
	}
}
