// Written from its caller (MainForm.activePanel): the tool panel that is shown for the selected node.
// The tool panels come with their own issues; until then nothing sets it.
using System.Windows.Forms;

internal class DocumentOptions : UserControl
{
}
