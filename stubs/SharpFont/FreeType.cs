// Stand-in for SharpFont (FreeType's .NET wrapper): the FreeType calls and records that the wrapper's classes read,
// on Debian's libfreetype.so.6. FT_Long and FT_Pos are C longs: IntPtr on 64-bit Linux.
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
	internal static class FT
	{
		private const string Lib = "libfreetype.so.6";

		[DllImport(Lib)] internal static extern int FT_Init_FreeType(out IntPtr library);
		[DllImport(Lib)] internal static extern int FT_Done_FreeType(IntPtr library);
		[DllImport(Lib)] internal static extern int FT_New_Face(IntPtr library, string path, IntPtr faceIndex, out IntPtr face);
		[DllImport(Lib)] internal static extern int FT_New_Memory_Face(IntPtr library, IntPtr data, IntPtr size, IntPtr faceIndex, out IntPtr face);
		[DllImport(Lib)] internal static extern int FT_Done_Face(IntPtr face);
		[DllImport(Lib)] internal static extern int FT_Set_Char_Size(IntPtr face, IntPtr width, IntPtr height, uint horizontalResolution, uint verticalResolution);
		[DllImport(Lib)] internal static extern int FT_Set_Charmap(IntPtr face, IntPtr charmap);
		[DllImport(Lib)] internal static extern uint FT_Get_Char_Index(IntPtr face, UIntPtr charCode);
		[DllImport(Lib)] internal static extern uint FT_Get_Name_Index(IntPtr face, string glyphName);
		[DllImport(Lib)] internal static extern int FT_Load_Glyph(IntPtr face, uint glyphIndex, int loadFlags);
		[DllImport(Lib)] internal static extern int FT_Render_Glyph(IntPtr slot, int renderMode);
		[DllImport(Lib)] internal static extern int FT_Outline_Decompose(IntPtr outline, ref OutlineFuncsRec funcs, IntPtr user);

		internal static void Check(int error, string call)
		{
			if (error != 0)
				throw new FreeTypeException(call, error);
		}
	}

	/// <summary>A FreeType call that failed, with FreeType's error code.</summary>
	public class FreeTypeException : Exception
	{
		public FreeTypeException(string call, int error) : base("FreeType error " + error + " in " + call + ".")
		{
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FaceRec
	{
		internal IntPtr num_faces, face_index, face_flags, style_flags, num_glyphs;
		internal IntPtr family_name, style_name;
		internal int num_fixed_sizes;
		internal IntPtr available_sizes;
		internal int num_charmaps;
		internal IntPtr charmaps;
		internal IntPtr generic_data, generic_finalizer;
		internal IntPtr bbox_xMin, bbox_yMin, bbox_xMax, bbox_yMax;
		internal ushort units_per_EM;
		internal short ascender, descender, height, max_advance_width, max_advance_height, underline_position, underline_thickness;
		internal IntPtr glyph, size, charmap;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct CharMapRec
	{
		internal IntPtr face;
		internal int encoding;
		internal ushort platform_id, encoding_id;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct BitmapRec
	{
		internal uint rows, width;
		internal int pitch;
		internal IntPtr buffer;
		internal ushort num_grays;
		internal byte pixel_mode, palette_mode;
		internal IntPtr palette;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct GlyphSlotRec
	{
		internal IntPtr library, face, next;
		internal uint glyph_index;
		internal IntPtr generic_data, generic_finalizer;
		internal IntPtr width, height, horiBearingX, horiBearingY, horiAdvance, vertBearingX, vertBearingY, vertAdvance;
		internal IntPtr linearHoriAdvance, linearVertAdvance, advance_x, advance_y;
		internal uint format;
		internal BitmapRec bitmap;
		internal int bitmap_left, bitmap_top;
		// the outline (FT_Outline) starts here
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct OutlineFuncsRec
	{
		internal MoveToFunc move_to;
		internal LineToFunc line_to;
		internal ConicToFunc conic_to;
		internal CubicToFunc cubic_to;
		internal int shift;
		internal IntPtr delta;
	}
}
