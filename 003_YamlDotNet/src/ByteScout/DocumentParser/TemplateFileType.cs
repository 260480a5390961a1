namespace ByteScout.DocumentParser
{
    internal enum TemplateFileType
    {
        YAML,
        JSON
    }
}
