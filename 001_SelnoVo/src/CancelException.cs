// Thrown when a progress handler asks to cancel the work on a page.
using System;

internal class CancelException : Exception
{
	public CancelException() : base("The operation was cancelled.")
	{
	}
}
