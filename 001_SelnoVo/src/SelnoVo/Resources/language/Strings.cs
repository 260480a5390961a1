// The make unsearchable panel's texts (the other version's resource strings, Strings.language.Strings), in plain
// words: its captions, tool tips, messages, save dialog and the names of the settings file it writes.
namespace SelnoVo.Resources.language
{
	internal static class Strings
	{
		internal static string AskOpen => "No document is loaded. Do you want to open one now?";
		internal static string ErrorFileAccess => "The document is open in another program. Close it there and try again.";
		internal static string ChooseSavePathUnsearchablePDF => "Save the unsearchable PDF as";
		internal static string PDFFilter => "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
		internal static string PDFExtension => "pdf";
		internal static string UnsearchablePDFSuffix => "_unsearchable.pdf";
		internal static string IniFileSection => "MakeUnsearchable";
		internal static string IniParamPasswordName => "Password";
		internal static string IniParamImageResolutionName => "Resolution";
		internal static string IniParamImageFormatName => "ImageFormat";
		internal static string IniParamQualityName => "JPEGQuality";
		internal static string IniExtension => ".ini";
		internal static string MakePDFUnsearchableUnsearchable => "Make unsearchable";
		internal static string ToolTipPropertiesMakePDFUnsearchableButton => "Saves a copy of the document whose pages are images only";
		internal static string Close => "Close";
		internal static string ToolTipPropertiesMakePDFUnsearchableCloseButton => "Closes this panel";
		internal static string LabelTextTo => "to";
		internal static string ToolTipLastPage => "The last page of the range";
		internal static string ToolTipFirstPage => "The first page of the range";
		internal static string LabelTextCurrentPage => "Current page";
		internal static string ToolTipForLabelCurrentPage => "Converts the current page only";
		internal static string LabelTextPageRange => "Pages";
		internal static string ToolTipForLabelPageRange => "Converts the pages of the range";
		internal static string ToolTipRenderingResolution => "The resolution (dpi) at which the pages are drawn";
		internal static string ToolTipJPG => "JPEG";
		internal static string ToolTipPNG => "PNG";
		internal static string ToolTipImageFormatTip => "The format of the page images";
		internal static string ToolTipJPEGQualityTip => "The quality of JPEG images, from 0 (smallest) to 100 (best)";
		internal static string ClickOnRedButtonsToUseFollowing => "Open a document first:";
		internal static string MenuFileOpen => "Open...";
		internal static string Export => "Export";
		internal static string Forms => "Forms";
		internal static string PleaseOpenOrCreateASourceDocumentMenuFileCommandsOrTheButto => "Open a document (the Open button) to make it unsearchable.";
		internal static string LabelRenderingResolutionImage => "Resolution (dpi):";
		internal static string LabelImageFormat => "Image format:";
		internal static string LabelJPEGQuality => "JPEG quality:";
		internal static string SelnoVo => "Make PDF unsearchable";
	}
}
