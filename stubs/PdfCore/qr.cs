// Stand-in for the PDF SDK's rendering exception (outside code): an image of the page that could not be decoded.
using System;

internal class qr : Exception
{
	internal qr(string message, Exception inner) : base(message, inner)
	{
	}
}
