// The page panel's horizontal scroll bar. apjy scrolls it as the user would: it raises Scroll with the event's values,
// then takes the new value.
using System;
using System.Windows.Forms;

internal class HorizontalScroller : HScrollBar
{
    internal void apjy(ScrollEventArgs e)
    {
        OnScroll(e);
        Value = Math.Max(Minimum, Math.Min(Maximum, e.NewValue));
    }
}
