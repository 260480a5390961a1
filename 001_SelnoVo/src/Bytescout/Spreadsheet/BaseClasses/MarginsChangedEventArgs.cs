/*
 * Carries the margins from before and after a change as event data, stored as passed and exposed
 * read-only.
 */
using System;
using System.Drawing.Printing;

namespace Bytescout.Spreadsheet.BaseClasses
{
	public class MarginsChangedEventArgs: EventArgs
	{
		public MarginsChangedEventArgs(Margins oldMargins, Margins newMargins)
		{
			_OldMargins = oldMargins;
			_NewMargins = newMargins;
		}

		private Margins _OldMargins;

		public Margins OldMargins
		{
			get {return _OldMargins;}
		}

		private Margins _NewMargins;

		public Margins NewMargins
		{
			get {return _NewMargins;}
		}
	}

}
