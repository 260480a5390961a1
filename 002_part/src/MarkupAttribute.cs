/// <summary>
/// Marks a property of a layout record (see CharacterLayout.Bounds).
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property)]
internal class MarkupAttribute : System.Attribute
{
}
