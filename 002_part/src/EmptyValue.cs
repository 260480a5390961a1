internal class EmptyValue : wi
{
	public EmptyValue()
	{
	}
}
