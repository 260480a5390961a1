// The tool panels implement it, and MainForm keeps the shown panel under it (MainForm.activePanel, whose type MainForm
// names DocumentOptions: one type, GlobalUsings.cs). Each panel answers the same five requests under its own member
// names and nothing calls them through the interface, so it declares no member.
internal interface IExportPanel
{
}
