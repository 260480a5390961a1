// The flags of a form field (its /Ff bits) that the HTML page reads.
using System;

[Flags]
internal enum FormFieldFlags
{
	None = 0,
	Multiline = 1 << 12,
	Password = 1 << 13
}
