// Written from their caller (MainForm: SelectedObjectType is compared with these types): the tool panels
// that edit selections on the page. The panels come with their own issues; until then they are declared only.
using System.Windows.Forms;

internal class MultiSelectionEditor : UserControl
{
}

internal class GraphicSelectionEditor : UserControl
{
}

internal class ImageObject
{
}
