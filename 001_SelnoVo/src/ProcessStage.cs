// The stage that a renderer's progress reports.
internal enum ProcessStage
{
    None,
    Cancel
}
