// Written from its implementers (the CSV, spreadsheet and JSON panels, which name it IPropertiesControl,
// ILoadableUserControl and IOwnerForm) and from the settings dialog that they open with themselves as owner: a
// text panel whose table setting the dialog edits.
namespace SelnoVo
{
	internal interface IPropertiesControl
	{
		int TableXMinIntersectionRequiredInPercents { get; set; }
	}
}
