// The page panel's vertical scroll bar. apjx scrolls it as the user would: it raises Scroll with the event's values,
// then takes the new value.
using System;
using System.Windows.Forms;

internal class VerticalScroller : VScrollBar
{
    internal void apjx(ScrollEventArgs e)
    {
        OnScroll(e);
        Value = Math.Max(Minimum, Math.Min(Maximum, e.NewValue));
    }
}
