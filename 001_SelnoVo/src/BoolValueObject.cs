/// <summary>
/// Wraps one bool so that equality and hash code depend only on its value, making instances that
/// hold the same value equal.
/// </summary>
internal class BoolValueObject : FlagBase
{
    private readonly bool flag;

    public BoolValueObject(bool value)
    {
        flag = value;
    }

    public bool Flag => flag;

    public override bool Equals(object obj)
    {
        // Null or an object of another type fails the cast, so Equals returns false.
        var obj2 = obj as BoolValueObject;
        if (obj2 != null)
        {
            return Equals(obj2);
        }
        return false;
    }

    protected bool Equals(BoolValueObject other)
    {
        return flag == other.flag;
    }

    public override int GetHashCode()
    {
        return flag.GetHashCode();
    }
}
