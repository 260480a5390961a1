// What a node of the directory tree stands for: a folder or a file, by its full path.
internal class DirectoryTreeItem
{
    internal string path;

    internal bool isDirectory;
}
