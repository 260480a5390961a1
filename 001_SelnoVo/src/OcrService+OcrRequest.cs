/*
 * Carries one page's OCR settings into ReadWords and PreprocessPage and also receives results
 * back, since DataPath, Rotation and the region lists are written during the call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static partial class OcrService
{
	internal class OcrRequest
	{
		internal Document Renderer;

		internal LayoutEngine Source;

		internal int PageNumber;

		internal string DataPath;

		internal string Language;

		internal float Dpi;

		internal ImageMode Mode;

		/// <summary>
		/// Left, Top, Right and Bottom are in points; when all four are zero, the whole page is
		/// used.
		/// </summary>
		internal double Left;

		internal double Top;

		internal double Right;

		internal double Bottom;

		internal List<ImageFilter> Filters = new List<ImageFilter>();

		internal bool DetectOrientation;

		internal int Rotation;

		internal ArrayList Replacements;

		internal bool UseLstm;

		internal string WhiteList;

		internal string BlackList;

		internal bool CollectColors;

		/// <summary>
		/// This list and BlockRegions are filled with boxes only when they are non-null.
		/// </summary>
		internal List<LayoutBox> LineRegions;

		internal List<LayoutBox> BlockRegions;

		internal bool KeepLayout;

		internal string SegmentationModeName;
	}
}
