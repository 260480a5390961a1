// Stand-in for the enums, delegates and exceptions of the outside PDF viewer control SDK
// (the viewer namespace that 001 imports); only what 001's code uses.
using System;
using System.Windows.Forms;

namespace Bytescout.PDFViewer
{
	/// <summary>What happened to the selection rectangles.</summary>
	public enum SelectionChange
	{
		Added,
		Changed,
		Removed,
		Cleared
	}

	/// <summary>The long operation that ProgressChanged reports.</summary>
	public enum OngoingOperation
	{
		Opening
	}

	/// <summary>The mouse cursor shown while selecting.</summary>
	public enum SelectionCursor
	{
		Cross,
		FullViewCross
	}

	public delegate void SelectionChangedEventHandler(object sender, SelectionChange change, int index);

	public delegate void ProgressChangedEventHandler(object sender, OngoingOperation operation, double percent, ref bool cancel);

	public delegate void PreProcessKeyEventHandler(object sender, Keys key, ref bool handled);

	public delegate void ValidateContextMenuEventHandler(object sender, ContextMenuStrip menu);

	public class PDFViewerException : Exception
	{
		public PDFViewerException(string message) : base(message)
		{
		}

		public PDFViewerException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>Thrown by InputFile when a ProgressChanged handler cancels the opening.</summary>
	public class PDFViewerCancellationException : PDFViewerException
	{
		public PDFViewerCancellationException() : base("The operation was cancelled.")
		{
		}
	}
}
