/// <summary>
/// Exception type deriving from InvalidInputException whose constructors forward a message, and
/// optionally an inner exception, to the base.
/// </summary>
internal class ServiceException2 : InvalidInputException
{
	public ServiceException2(string message)
        : base(message)
	{
	}

	public ServiceException2(string message, global::System.Exception innerException)
        : base(message, innerException)
	{
	}
}
