// The form field that a cell of a page stands for: its name (empty for plain text), kind and value; a check box or
// radio button's state; a choice's items (value, then label) and the indices of those selected.
using System;
using System.Linq;

internal class FormField
{
    internal string Name = "";
    internal FieldKind Kind = FieldKind.Text;
    internal object Value = "";
    internal object StateValue = "";
    internal string[][] Items = new string[0][];
    internal int[] SelectedIndices = new int[0];

    /// <summary>Whether a check box or radio button is on: its state is set and not "Off".</summary>
    internal bool IsChecked => Convert.ToString(StateValue).Length > 0 && Convert.ToString(StateValue) != "Off";

    /// <summary>The values of the selected items, joined by commas; the field's value when none is selected.</summary>
    internal string GetSelectedValue()
    {
        string[] values = SelectedIndices.Where(index => index >= 0 && index < Items.Length).Select(index => Items[index][0]).ToArray();
        return values.Length > 0 ? string.Join(",", values) : Convert.ToString(Value);
    }
}
