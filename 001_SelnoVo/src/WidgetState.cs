/// <summary>
/// Holds a DocumentKind value and enabled and visible flags, which any caller can read but only
/// code in the same assembly can assign; until assigned, both flags are false and the DocumentKind
/// value is its type's default.
/// </summary>
internal class WidgetState
{
    public DocumentKind State
    {
        get
        {
            return state;
        }
        internal set
        {
            state = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        internal set
        {
            isEnabled = value;
        }
    }

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        internal set
        {
            isVisible = value;
        }
    }

    private DocumentKind state;

    private bool isEnabled;

    private bool isVisible;
}
