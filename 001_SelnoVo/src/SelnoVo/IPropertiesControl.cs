// A text panel whose table setting the settings dialog (DialogOCRSettings), opened with the panel as owner, edits. The
// CSV, spreadsheet and JSON panels name it IPropertiesControl, ILoadableUserControl and IOwnerForm.
namespace SelnoVo
{
	internal interface IPropertiesControl
	{
		int TableXMinIntersectionRequiredInPercents { get; set; }
	}
}
