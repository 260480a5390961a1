// The floating tool window, owned by the main window, that holds the tool panel of the selected node (the other
// version's FloatingContainer).
using System.Windows.Forms;

internal class ToolWindow : Form
{
    internal ToolWindow()
    {
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
    }
}
