namespace ByteScout.DocumentParser
{
    /// <summary>
    /// Lower-case names, as they are written to YAML and JSON.
    /// </summary>
    internal enum TemplateFieldType
    {
        @static,
        rectangle,
        macros
    }
}
