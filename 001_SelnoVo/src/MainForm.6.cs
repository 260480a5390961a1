// The main window's members that its designer part (MainForm.4.cs) and the tool panels call but that were
// missing, written from their callers.
using System;
using System.Windows.Forms;

internal sealed partial class MainForm : Form
{
    // Wired to the preferences button (MainForm.4.cs).
    private void OnAboutClick(object a, EventArgs b)
    {
        using (AboutForm form = new AboutForm())
        {
            form.ShowDialog(this);
        }
    }

    // Wired to the last toolbar button (MainForm.4.cs).
    private void OnOptionsClick(object a, EventArgs b)
    {
        using (StartupOptionsForm form = new StartupOptionsForm())
        {
            form.ShowDialog(this);
        }
    }

    internal void ClearPageSelection()
    {
        this.PageSelections.Clear();
        this.pdfViewer.ClearSelection();
    }

    // The navigation tree's handlers: each tool node opens its tool panel. The tool panels come with their
    // own issues; until then the handlers are only declared.
    private void OnNavigationNodeSelected(object a, TreeViewEventArgs b)
    {
    }

    private void OnNavigationNodeClick(object a, TreeNodeMouseClickEventArgs b)
    {
    }
}
