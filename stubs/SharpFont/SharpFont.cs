// Stand-in for SharpFont (FreeType's .NET wrapper, not served here): the library, a face with its character maps and
// sizes, its glyph slot (the loaded glyph, its rendered bitmap and its outline), as 001's HTML page renderer
// (PageRenderer4) and the PDF SDK stand-in's glyph helpers (stubs/PdfCore vp, vo) call them. The work is FreeType's.
using System;
using System.Runtime.InteropServices;

namespace SharpFont
{
	/// <summary>A FreeType library instance, freed when disposed.</summary>
	public class Library : IDisposable
	{
		internal IntPtr Handle;

		public Library()
		{
			FT.Check(FT.FT_Init_FreeType(out Handle), "FT_Init_FreeType");
		}

		public void Dispose()
		{
			if (Handle != IntPtr.Zero)
				FT.FT_Done_FreeType(Handle);
			Handle = IntPtr.Zero;
		}
	}

	/// <summary>A font face: from a font file, or from the font program's bytes (kept while the face lives).</summary>
	public class Face : IDisposable
	{
		private GCHandle data;
		internal IntPtr Handle;

		public Face(Library library, string path, int faceIndex)
		{
			FT.Check(FT.FT_New_Face(library.Handle, path, (IntPtr)faceIndex, out Handle), "FT_New_Face");
		}

		public Face(Library library, byte[] file, int faceIndex)
		{
			data = GCHandle.Alloc(file, GCHandleType.Pinned);
			int error = FT.FT_New_Memory_Face(library.Handle, data.AddrOfPinnedObject(), (IntPtr)file.Length, (IntPtr)faceIndex, out Handle);
			if (error != 0)
				data.Free();
			FT.Check(error, "FT_New_Memory_Face");
		}

		private FaceRec Record => Marshal.PtrToStructure<FaceRec>(Handle);

		public int GlyphCount => (int)Record.num_glyphs;

		public int CharmapsCount => Record.num_charmaps;

		public CharMap[] CharMaps
		{
			get
			{
				FaceRec face = Record;
				CharMap[] maps = new CharMap[face.num_charmaps];
				for (int i = 0; i < maps.Length; i++)
					maps[i] = new CharMap(Marshal.ReadIntPtr(face.charmaps, i * IntPtr.Size));
				return maps;
			}
		}

		/// <summary>The character map in use, or null when the face has none selected.</summary>
		public CharMap CharMap
		{
			get
			{
				IntPtr map = Record.charmap;
				return map == IntPtr.Zero ? null : new CharMap(map);
			}
		}

		/// <summary>The glyph slot that LoadGlyph fills.</summary>
		public GlyphSlot Glyph => new GlyphSlot(Record.glyph, this);

		public void SetCharSize(Fixed26Dot6 width, Fixed26Dot6 height, uint horizontalResolution, uint verticalResolution)
		{
			FT.Check(FT.FT_Set_Char_Size(Handle, (IntPtr)width.Value, (IntPtr)height.Value, horizontalResolution, verticalResolution), "FT_Set_Char_Size");
		}

		public void SetCharmap(CharMap charmap)
		{
			FT.Check(FT.FT_Set_Charmap(Handle, charmap.Handle), "FT_Set_Charmap");
		}

		/// <summary>The glyph index of a character code in the current character map (0: none).</summary>
		public uint GetCharIndex(uint charCode)
		{
			return FT.FT_Get_Char_Index(Handle, (UIntPtr)charCode);
		}

		/// <summary>The glyph index of a glyph name (0: none, or the face has no names).</summary>
		public uint GetNameIndex(string glyphName)
		{
			return FT.FT_Get_Name_Index(Handle, glyphName);
		}

		public void LoadGlyph(uint glyphIndex, LoadFlags flags, LoadTarget target)
		{
			FT.Check(FT.FT_Load_Glyph(Handle, glyphIndex, (int)flags | (int)target), "FT_Load_Glyph");
		}

		public void Dispose()
		{
			if (Handle != IntPtr.Zero)
				FT.FT_Done_Face(Handle);
			Handle = IntPtr.Zero;
			if (data.IsAllocated)
				data.Free();
		}
	}

	/// <summary>A character map of a face: its platform and encoding.</summary>
	public class CharMap
	{
		internal readonly IntPtr Handle;

		internal CharMap(IntPtr handle)
		{
			Handle = handle;
		}

		public TrueType.PlatformId PlatformId => (TrueType.PlatformId)Marshal.PtrToStructure<CharMapRec>(Handle).platform_id;

		public ushort EncodingId => Marshal.PtrToStructure<CharMapRec>(Handle).encoding_id;
	}

	/// <summary>The face's glyph slot: the glyph last loaded, its bitmap once rendered, its outline.</summary>
	public class GlyphSlot
	{
		internal readonly IntPtr Handle;

		internal GlyphSlot(IntPtr handle, Face face)
		{
			Handle = handle;
		}

		private GlyphSlotRec Record => Marshal.PtrToStructure<GlyphSlotRec>(Handle);

		public int BitmapLeft => Record.bitmap_left;

		public int BitmapTop => Record.bitmap_top;

		public FTBitmap Bitmap => new FTBitmap(Record.bitmap);

		public Outline Outline => new Outline(Handle + Marshal.SizeOf<GlyphSlotRec>());

		public void RenderGlyph(RenderMode mode)
		{
			FT.Check(FT.FT_Render_Glyph(Handle, (int)mode), "FT_Render_Glyph");
		}
	}

	/// <summary>A rendered glyph's bitmap: 8-bit coverage rows (RenderMode.Normal).</summary>
	public class FTBitmap
	{
		private readonly BitmapRec record;

		internal FTBitmap(BitmapRec record)
		{
			this.record = record;
		}

		public int Width => (int)record.width;

		public int Rows => (int)record.rows;

		public int Pitch => record.pitch;

		/// <summary>The rows, Pitch bytes each.</summary>
		public byte[] BufferData
		{
			get
			{
				byte[] buffer = new byte[Math.Abs(record.pitch) * (int)record.rows];
				if (buffer.Length > 0)
					Marshal.Copy(record.buffer, buffer, 0, buffer.Length);
				return buffer;
			}
		}
	}

	/// <summary>A glyph's outline (points in 26.6 fixed point, y up).</summary>
	public class Outline
	{
		private readonly IntPtr handle;

		internal Outline(IntPtr handle)
		{
			this.handle = handle;
		}

		public void Decompose(OutlineFuncs funcs, IntPtr user)
		{
			OutlineFuncsRec record = funcs.Record;
			FT.Check(FT.FT_Outline_Decompose(handle, ref record, user), "FT_Outline_Decompose");
			GC.KeepAlive(funcs);
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct FTVector
	{
		public IntPtr X;
		public IntPtr Y;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int MoveToFunc(ref FTVector to, IntPtr user);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LineToFunc(ref FTVector to, IntPtr user);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int ConicToFunc(ref FTVector control, ref FTVector to, IntPtr user);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int CubicToFunc(ref FTVector control1, ref FTVector control2, ref FTVector to, IntPtr user);

	/// <summary>The callbacks that Outline.Decompose calls for each segment.</summary>
	public class OutlineFuncs
	{
		internal readonly OutlineFuncsRec Record;

		public OutlineFuncs(MoveToFunc moveTo, LineToFunc lineTo, ConicToFunc conicTo, CubicToFunc cubicTo, int shift, int delta)
		{
			Record = new OutlineFuncsRec { move_to = moveTo, line_to = lineTo, conic_to = conicTo, cubic_to = cubicTo, shift = shift, delta = (IntPtr)delta };
		}
	}

	/// <summary>A 26.6 fixed-point number (FreeType's sizes).</summary>
	public struct Fixed26Dot6
	{
		internal readonly int Value;

		public Fixed26Dot6(double value)
		{
			Value = (int)Math.Round(value * 64d);
		}

		public static explicit operator Fixed26Dot6(int value)
		{
			return new Fixed26Dot6(value);
		}
	}

	[Flags]
	public enum LoadFlags
	{
		Default = 0,
		NoScale = 1,
		NoHinting = 2,
		Render = 4,
		NoBitmap = 8
	}

	public enum LoadTarget
	{
		Normal = 0
	}

	public enum RenderMode
	{
		Normal = 0,
		Mono = 2
	}
}

namespace SharpFont.TrueType
{
	/// <summary>The platform of a character map (TrueType's platform IDs, and FreeType's Adobe maps).</summary>
	public enum PlatformId : ushort
	{
		AppleUnicode = 0,
		Macintosh = 1,
		Iso = 2,
		Microsoft = 3,
		Custom = 4,
		Adobe = 7
	}
}
