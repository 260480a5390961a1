/*
 * Handlers for the main form's menus, which edit the viewer's selection, toggle edit mode, and
 * load the PrimaryRegions, BlueRegions and HighlightRegions lists from a chosen XML or JSON file.
 * Both loaders clear all three lists first. They then take the page_elements entry for
 * CurrentPageIndex, or the class 'default' entry if that is missing, fill the lists and call
 * pdfViewer.Refresh so the viewer redraws them. The recent-file handler either opens the clicked
 * path or offers to drop it from ExcludedNames.
 */
using Bytescout.PDFViewer;
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Linq;

internal sealed partial class MainForm : Form
{
    /// <summary>
    /// The comparison with DocumentPath is ordinal and case-sensitive, so paths that differ only in
    /// letter case do not match.
    /// </summary>
    private bool IsTargetName(string a)
    {
        return (a == this.DocumentPath);
    }

    private void ActivateMainWindow()
    {
        // Pending window messages are pumped before MainWindow is activated and focused.
        Application.DoEvents();
        this.MainWindow.Activate();
        this.MainWindow.Focus();
    }

    private void ClearViewerSelection(object a, EventArgs b)
    {
        this.pdfViewer.ClearSelection();
    }

    private void RemoveActiveSelection(object a, EventArgs b)
    {
        // -1 means there is no active selection, and then nothing is removed.
        int index = this.pdfViewer.ActiveSelectionIndex;
        if (index != -1)
        {
            this.pdfViewer.RemoveSelectionAt(index);
        }
    }

    private void ToggleEditMode(object a, EventArgs b)
    {
        this.IsEditMode = !this.IsEditMode;
        // The viewer is refreshed straight after the flag flips so the display follows the new
        // mode.
        this.RefreshViewer();
    }

    private void ImportSelectionFromText(object a, EventArgs b)
    {
        string str = TextInputDialog.Show("Put selection", "It accepts text in format x0,y0,x0,y0 in points");
        // Null comes back when the dialog is closed without Apply, and an empty string when Apply
        // is pressed with no text. Either one ends the handler.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        // Commas and spaces both separate values and empty pieces are dropped, so '10, 20, 300,
        // 40' gives four tokens. These become x, y, width and height of the rectangle, and any
        // tokens after the fourth are ignored.
        string[] strArray = str.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Fewer than four tokens, or a token that is not a number, throws. The catch shows the
        // exception text and leaves the selection unchanged.
        try
        {
            RectangleF rect = new RectangleF(
                float.Parse(strArray[0], CultureInfo.InvariantCulture),
                float.Parse(strArray[1], CultureInfo.InvariantCulture),
                float.Parse(strArray[2], CultureInfo.InvariantCulture),
                float.Parse(strArray[3], CultureInfo.InvariantCulture)
            );
            // The whole selection is replaced by this one rectangle.
            this.pdfViewer.SelectionInPoints = new RectangleF[] { rect };
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.ToString());
        }
    }

    private void LoadRegionsFromXml(object a, EventArgs b)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Title = "Select XML file...";
        dialog.Filter = "XML files (*.xml)|*.xml";
        dialog.InitialDirectory = AppStartup.MainConfig.LastOpenFolder;
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        // All three lists are emptied before the file is read, so a file with no matching entry
        // leaves the page with no regions.
        this.PrimaryRegions.Clear();
        this.BlueRegions.Clear();
        this.HighlightRegions.Clear();
        XmlDocument document = new XmlDocument();
        // With no resolver, external DTDs and entities that the file references are not fetched.
        document.XmlResolver = null;
        document.Load(dialog.FileName);
        // For page 3 the first query is //page_elements[@id='3']/selection_list. Only when it
        // finds nothing is the class='default' entry used.
        XmlNode node = document.SelectSingleNode(string.Format("//page_elements[@id='{0}']/selection_list", this.CurrentPageIndex)) ?? document.SelectSingleNode("//page_elements[@class='default']/selection_list");
        if (node != null)
        {
            XmlNodeList list = node.SelectNodes("selection_rect");
            if (list != null)
            {
                foreach (XmlElement element in list)
                {
                    // Elements with no attributes are skipped. An element that has some attributes
                    // but lacks x, y, width or height throws a NullReferenceException, which is
                    // not caught here.
                    if (element.Attributes.Count > 0)
                    {
                        this.PrimaryRegions.Add(new RectangleF(Convert.ToSingle(element.Attributes["x"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element.Attributes["y"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element.Attributes["width"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element.Attributes["height"].Value, CultureInfo.InvariantCulture)));
                    }
                }
            }
            // search_rect elements go into BlueRegions under the same attribute rules.
            XmlNodeList list2 = node.SelectNodes("search_rect");
            if (list2 != null)
            {
                foreach (XmlElement element2 in list2)
                {
                    if (element2.Attributes.Count > 0)
                    {
                        this.BlueRegions.Add(new RectangleF(Convert.ToSingle(element2.Attributes["x"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element2.Attributes["y"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element2.Attributes["width"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element2.Attributes["height"].Value, CultureInfo.InvariantCulture)));
                    }
                }
            }
            XmlNodeList list3 = node.SelectNodes("highlight_rect");
            if (list3 != null)
            {
                foreach (XmlElement element3 in list3)
                {
                    if (element3.Attributes.Count > 0)
                    {
                        this.HighlightRegions.Add(new RectangleF(Convert.ToSingle(element3.Attributes["x"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element3.Attributes["y"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element3.Attributes["width"].Value, CultureInfo.InvariantCulture), Convert.ToSingle(element3.Attributes["height"].Value, CultureInfo.InvariantCulture)));
                    }
                }
            }
        }
        else
        {
            MessageBox.Show("Content of state file does not match the configuration of the program.", Application.ProductName);
        }
        // This runs even when no entry matched, so the viewer redraws the emptied lists.
        this.pdfViewer.Refresh();
    }

    private void LoadRegionsFromJson(object a, EventArgs b)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Title = "Select js document...";
        dialog.Filter = "JSON files (*.json)|*.json";
        dialog.InitialDirectory = AppStartup.MainConfig.LastOpenFolder;
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        this.PrimaryRegions.Clear();
        this.BlueRegions.Clear();
        this.HighlightRegions.Clear();
        JsonObject document = JsonObject.xoe(File.ReadAllText(dialog.FileName));
        bool flag = false;
        // If 'properties' yields nothing but 'selection_list' yields items, the flag is set. That
        // case only shows the case-sensitivity message and loads no regions.
        OptionValue[] source = document.xtn("properties").ToArray<OptionValue>();
        if (source.Length == 0)
        {
            source = document.xtn("selection_list").ToArray<OptionValue>();
            flag = true;
        }
        if (source.Length == 0)
        {
            MessageBox.Show("Content of Settings document does not match the configuration of the program.", Application.ProductName);
        }
        else if (flag)
        {
            MessageBox.Show("The format of the document is case sensetive!", Application.ProductName);
        }
        else
        {
            // Same page choice as the XML loader: the entry whose id equals CurrentPageIndex, or
            // else the class='default' one.
            OptionValue pageElements = document.xtl(string.Format("page_elements[@id='{0}']", this.CurrentPageIndex)) ?? document.xtl("page_elements[@class='default']");
            if (pageElements == null)
            {
                MessageBox.Show("Content of Settings document does not match the configuration of the program.", Application.ProductName);
            }
            else
            {
                foreach (OptionValue rect in pageElements.xtn("selection_rect").ToArray<OptionValue>())
                {
                    // Entries without x are skipped. An entry with width is read as x, y, width
                    // and height into BlueRegions. Otherwise it is read as x, y, w and h into
                    // PrimaryRegions, so {x:1, y:2, w:3, h:4} becomes a primary rectangle at (1,2)
                    // that is 3 by 4.
                    if (rect["x"] != null)
                    {
                        if (rect["width"] == null)
                        {
                            this.PrimaryRegions.Add(new RectangleF(Convert.ToSingle(aks.xhr<string>(rect["x"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["y"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["w"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["h"]), CultureInfo.InvariantCulture)));
                        }
                        else
                        {
                            this.BlueRegions.Add(new RectangleF(Convert.ToSingle(aks.xhr<string>(rect["x"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["y"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["width"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(rect["height"]), CultureInfo.InvariantCulture)));
                        }
                    }
                }
                OptionValue highlight = pageElements.xtl("highlight_rect");
                if (highlight != null)
                {
                    // Highlight entries are always read with the short w and h keys.
                    foreach (OptionValue item in aks.xhr<JsonArray>(highlight))
                    {
                        this.HighlightRegions.Add(new RectangleF(Convert.ToSingle(aks.xhr<string>(item["x"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(item["y"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(item["w"]), CultureInfo.InvariantCulture), Convert.ToSingle(aks.xhr<string>(item["h"]), CultureInfo.InvariantCulture)));
                    }
                }
            }
        }
        // Reached on every path that does not throw, including those that only showed a message.
        this.pdfViewer.Refresh();
    }

    private void RemoveRecentFile(object a, EventArgs b)
    {
        RemovalTarget target = new RemovalTarget();
        ToolStripItem item = (ToolStripItem)a;
        target.TargetPath = (string)item.Tag;
        // A file that exists is opened. The removal prompt appears only when the path is missing
        // from disk.
        if (File.Exists(target.TargetPath))
        {
            this.OpenDocument(target.TargetPath);
            return;
        }
        if (MessageBox.Show(string.Format("Could not find the '{0}' file. Do you want to remove it from the list?", target.TargetPath), Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
            // Every ExcludedNames entry exactly equal to the tag's path is removed, duplicates
            // included.
            this.ExcludedNames.RemoveAll(new Predicate<string>(target.MatchesTarget));
        }
    }

    /// <summary>
    /// Holds the path so that MatchesTarget can serve as a Predicate over the list.
    /// </summary>
    private sealed class RemovalTarget
    {
        public string TargetPath;

        internal bool MatchesTarget(string a)
        {
            return a == this.TargetPath;
        }
    }
}
