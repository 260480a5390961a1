namespace ToolboxManager
{
    /// <summary>
    /// The texts of Program's messages.
    /// </summary>
    public static class IDs
    {
        public const string Unknown_command_ = "Unknown command!";
        public const string see_ReadMe_in_ToolboxManager = "see ReadMe in ToolboxManager";
    }
}
