// The file system as a tree, the folders first, then the files, each node's Tag a DirectoryTreeItem. A folder's content
// is read when its node is first expanded. Select(path) opens the tree down to a folder or file and selects it;
// SelectedNodeChanged follows each selection.
using System;
using System.IO;
using System.Windows.Forms;

internal class DirectoryTree : TreeView
{
    public event TreeViewEventHandler SelectedNodeChanged;

    public DirectoryTree()
    {
        HideSelection = false;
        foreach (string root in Directory.GetLogicalDrives())
            Nodes.Add(MakeNode(root, root, true));
    }

    public string SelectedPath
    {
        get { return (SelectedNode?.Tag as DirectoryTreeItem)?.path; }
        set
        {
            if (!string.IsNullOrEmpty(value))
                Select(value);
        }
    }

    /// <summary>Selects the node of the folder or file, opening the folders above it; false where the tree has none.</summary>
    public bool Select(string path)
    {
        string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
        TreeNodeCollection nodes = Nodes;
        TreeNode found = null;
        while (true)
        {
            TreeNode next = null;
            foreach (TreeNode node in nodes)
            {
                string nodePath = ((DirectoryTreeItem)node.Tag).path.TrimEnd(Path.DirectorySeparatorChar);
                if (string.Equals(nodePath, full, StringComparison.Ordinal))
                {
                    SelectedNode = node;
                    node.EnsureVisible();
                    return true;
                }
                if (full.StartsWith(nodePath + Path.DirectorySeparatorChar, StringComparison.Ordinal) && ((DirectoryTreeItem)node.Tag).isDirectory
                    && (next == null || nodePath.Length > ((DirectoryTreeItem)next.Tag).path.TrimEnd(Path.DirectorySeparatorChar).Length))
                    next = node;
            }
            if (next == null || next == found)
                return false;
            found = next;
            Fill(found);
            found.Expand();
            nodes = found.Nodes;
        }
    }

    protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
        Fill(e.Node);
        base.OnBeforeExpand(e);
    }

    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
        base.OnAfterSelect(e);
        SelectedNodeChanged?.Invoke(this, e);
    }

    private static TreeNode MakeNode(string text, string path, bool isDirectory)
    {
        TreeNode node = new TreeNode(text) { Tag = new DirectoryTreeItem { path = path, isDirectory = isDirectory } };
        if (isDirectory)
            node.Nodes.Add(new TreeNode());
        return node;
    }

    // replaces the placeholder under a folder's node with the folder's content
    private static void Fill(TreeNode node)
    {
        if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
            return;
        node.Nodes.Clear();
        string path = ((DirectoryTreeItem)node.Tag).path;
        try
        {
            foreach (string folder in Directory.GetDirectories(path))
                node.Nodes.Add(MakeNode(Path.GetFileName(folder), folder, true));
            foreach (string file in Directory.GetFiles(path))
                node.Nodes.Add(MakeNode(Path.GetFileName(file), file, false));
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
        {
        }
    }
}
