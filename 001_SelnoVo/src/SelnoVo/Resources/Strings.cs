// The CSV panel's texts (the other version's resource strings), in plain words: its captions, tool tips,
// messages, save dialog filters and the formats of the selection it shows and copies.
namespace SelnoVo.Resources
{
	internal static class Strings
	{
		internal static string common_open_document_warning_message => "No document is loaded. Do you want to open one now?";
		internal static string common_SaveAs_dialog_title => "Save as";
		internal static string common_text_extraction_expired_trial_warning => "An evaluation copy: the extraction may be refused.";
		internal static string CommonSaveFileDialogTitle => "Save the OCR image as";
		internal static string CommonSaveFileDialogJpegFilter => "JPEG images (*.jpeg;*.jpg)|*.jpeg;*.jpg|All files (*.*)|*.*";
		internal static string CommonOperationFailedMessageBoxCaption => "The operation failed";
		internal static string click_here_to_copy_to_clipboard => "Click to copy the selection to the clipboard";
		internal static string CoordinateExport_nameToolStripMenuItem => "Selection";
		internal static string CoordinateToClipboardToolStripMenuItem => "Copy the values";
		internal static string FormattedStringToClipboardToolStripMenuItem => "Copy as a rectangle";
		internal static string WKTGeogCSToClipboardToolStripMenuItem => "Copy as named values";
		internal static string PropertiesExtractTextAsCSV_selectionLabel_Selection => "{0}, {1}, {2}, {3}";
		internal static string PropertiesExtractTextAsCSV_selectionLabel_Entire_page => "(the whole page)";
		internal static string PropertiesExtractTextAsCSV_Menu_CopyValuesToClipboard => "Copy \"{0}, {1}, {2}, {3}\"";
		internal static string PropertiesExtractTextAsCSV_Menu_CopyRectangle => "Copy \"{0}, {1} + {2} X {3}\"";
		internal static string PropertiesExtractTextAsCSV_Menu_CopyPoints => "Copy \"x={0} y={1} width={2} height={3}\"";
		internal static string PropertiesExtractTextAsCSV_CopyValuesToClipboard => "{0}, {1}, {2}, {3}";
		internal static string PropertiesExtractTextAsCSV_CopyRectangle => "{0}, {1} + {2} X {3}";
		internal static string PropertiesExtractTextAsCSV_CopyPoints => "x={0} y={1} width={2} height={3}";
		internal static string PropertiesExtractTextAsCSV_ApplyToCurrentPage => "Save as CSV...";
		internal static string PropertiesExtractTextAsCSV_ApplyToCurrentPage_tooltip => "Saves the current page or the page range as a CSV file";
		internal static string PropertiesExtractTextAsCSV_btn_applyToAllPages_Text => "Copy the page as CSV";
		internal static string PropertiesExtractTextAsCSV_btn_applyToAllPages_tooltip => "Copies the current page as CSV to the clipboard";
		internal static string PropertiesExtractTextAsCSV_btn_applyToAllPages_Click_ready_for_pasting => "The page's CSV is on the clipboard, ready for pasting.";
		internal static string PropertiesExtractTextAsCSV_btn_apply_Click_SaveAs_dialog_filter => "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
		internal static string PropertiesExtractTextAsCSV_btn_apply_Click_nudTo_is_below_to_nudFrom => "The last page of the range is before its first page.";
		internal static string PropertiesExtractTextAsCSV_btn_apply_Click_ocr_recommendation => "For a better result, try an OCR mode.";
		internal static string PropertiesExtractTextAsCSV_btnOCRDebugImageSave_Click_defaultFileName => "ocr-image.jpeg";
		internal static string PropertiesExtractTextAsCSV_selectionGroupBox => "Selected area";
		internal static string PropertiesExtractTextAsCSV_LabelSpacesRatioBetweenColumns => "Spaces between columns";
		internal static string PropertiesExtractTextAsCSV_LabelColumnDelimeter => "Column separator";
		internal static string PropertiesExtractTextAsCSV_label3 => "Quotation mark";
		internal static string PropertiesExtractTextAsCSV_cbPreserveFormatting => "Preserve formatting";
		internal static string PropertiesExtractTextAsCSV_cbTrimSpaces => "Trim spaces";
		internal static string PropertiesExtractTextAsCSV_cbAutoAlignColumnsToHeader => "Align columns to the header";
		internal static string PropertiesExtractTextAsCSV_CurrentPage => "Current page";
		internal static string PropertiesExtractTextAsCSV_Pages => "Pages";
		internal static string PropertiesExtractTextAsCSV_lblTo => "to";
		internal static string PropertiesExtractTextAsCSV_tooltip_1 => "The mark that encloses a value holding the separator";
		internal static string PropertiesExtractTextAsCSV_tooltip_2 => "The mark between the values of a row";
		internal static string PropertiesExtractTextAsCSV_tooltip_3 => "The resolution (dpi) at which pages are rendered for OCR";
		internal static string PropertiesExtractTextAsCSV_tooltip_4 => "A gap of this many space widths starts a new column";
		internal static string PropertiesExtractTextAsCSV_tooltip_5 => "A gap of this many space widths starts a new column";
		internal static string PropertiesExtractTextAsCSV_tooltip_6 => "Keeps the text's spacing within a cell";
		internal static string PropertiesExtractTextAsCSV_tooltip_7 => "Removes the spaces at the start and end of each value";
		internal static string PropertiesExtractTextAsCSV_tooltip_8 => "Aligns the columns to the columns of the header row";
		internal static string PropertiesExtractTextAsCSV_tooltip_10 => "How the columns are found";
		internal static string PropertiesExtractTextAsCSV_tooltip_11 => "How the lines are grouped into rows";
		internal static string PropertiesExtractTextAsCSV_tooltip_15 => "Saves the pages of the range";
		internal static string PropertiesExtractTextAsCSV_tooltip_16 => "Saves the current page only";
		internal static string PropertiesExtractTextAsCSV_tooltip_17 => "The first page of the range";
		internal static string PropertiesExtractTextAsCSV_tooltip_18 => "The last page of the range";
	}
}
