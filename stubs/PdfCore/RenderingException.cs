// Stand-in for the PDF SDK's rendering exception (outside code): an image of the page that could not be decoded.
using System;

internal class RenderingException : Exception
{
	internal RenderingException(string message, Exception inner) : base(message, inner)
	{
	}
}
