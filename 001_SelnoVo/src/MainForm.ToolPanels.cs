// The main window's members that its designer part (MainForm.Designer.cs) and the tool panels call.
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class MainForm : Form
{
    // Wired to the preferences button (MainForm.Designer.cs).
    private void OnAboutClick(object a, EventArgs b)
    {
        using (AboutForm form = new AboutForm())
        {
            form.ShowDialog(this);
        }
    }

    // Wired to the last toolbar button (MainForm.Designer.cs).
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

    // The navigation tree's handlers: a node opens its tool panel in the tool window.
    private void OnNavigationNodeSelected(object a, TreeViewEventArgs b)
    {
        this.ShowToolPanel(b.Node);
    }

    private void OnNavigationNodeClick(object a, TreeNodeMouseClickEventArgs b)
    {
        this.navigationTree.SelectedNode = b.Node;
        this.ShowToolPanel(b.Node);
        if (this.activePanel != null)
        {
            this.ActivateMainWindow();
        }
    }

    // The tool panel of a node, known by its image index (its text and name are hidden strings); null for a
    // node with no panel. A tool comes in with one line here. Image 6 stands twice in its group: the first
    // node (raster image) and the second (vector image) are told apart by their place.
    internal UserControl CreateToolPanel(TreeNode node)
    {
        switch (node.ImageIndex)
        {
            case 18: return new SelnoVo.OcrSettingsControl(this);
            case 19: return new SelnoVo.PropertiesMakeUnsearchable(this);
            case 2: return new ExtractionSettingsControl(this);
            case 3: return new ExtractionOptionsPanel(this);
            case 4: return new ExtractorPanel(this);
            case 6: return node.Index == 0 ? new PdfExportOptionsControl(this) : (UserControl)new ExportPanel2(this);
            case 7: return new PdfInfoView(this);
            case 8: return new FileListControl(this);
            case 11: return new ExportPanel3(this);
            case 13: return new XfaExportPanel(this);
            case 16: return new PageEditor(this);
            case 20: return new SelnoVo.PropertiesUtilityStamper(this);
            case 12: return new SelnoVo.PropertiesExtractTextAsTXT(this);
            case 1: return new SelnoVo.PropertiesExtractTextAsCSV(this);
            case 15: return new SelnoVo.PropertiesExtractTextAsXLS(this);
            case 14: return new SelnoVo.PropertiesExtractXFDF(this);
            case 5: return new SelnoVo.PropertiesConvertToHTML(this);
            case 22: return new SelnoVo.PropertiesExtractTextAsJSON(this);
        }
        return null;
    }

    // Shows the node's panel in the tool window, as the other version's ShowFloatingContainer does; a node
    // with no panel hides the window.
    private void ShowToolPanel(TreeNode node)
    {
        UserControl panel = this.CreateToolPanel(node);
        this.activePanel = panel as DocumentOptions;
        this.SelectedObjectType = panel?.GetType();
        if (panel == null)
        {
            this.MainWindow?.Hide();
            return;
        }
        // a window whose disposal stopped half way (a panel's Dispose threw) is not used again
        if (this.MainWindow == null || this.MainWindow.IsDisposed || this.MainWindow.Disposing)
        {
            this.MainWindow = new ToolWindow();
        }
        this.MainWindow.Controls.Clear();
        // the panel's size as its font scaled it (Mono leaves its MinimumSize unscaled); it comes in hidden and is
        // shown in place, so that it fills its controls (OnVisibleChanged) in a window that is showing already
        Size size = panel.Size;
        panel.Visible = false;
        panel.Dock = DockStyle.Fill;
        this.MainWindow.Controls.Add(panel);
        panel.Visible = true;
        this.MainWindow.MinimumSize = Size.Empty;
        this.MainWindow.ClientSize = size;
        this.MainWindow.MinimumSize = this.MainWindow.Size;
        this.MainWindow.Text = panel.AccessibleDescription;
        Point location = this.pdfViewer.PointToScreen(Point.Empty);
        location.Offset(15, 40);
        this.MainWindow.Location = location;
        if (!this.MainWindow.Visible)
        {
            this.MainWindow.Show(this);
        }
    }
}
