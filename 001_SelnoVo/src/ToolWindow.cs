// Written from its caller (MainForm.ActivateMainWindow): the floating tool window that holds a tool panel.
using System.Windows.Forms;

internal class ToolWindow : Form
{
}
