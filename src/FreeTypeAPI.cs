/*
 * Declares managed mirrors of FreeType's C structures and P/Invoke entry points into the native
 * freetype library. The structs use sequential layout so that pointers handed back by the library
 * can be read field by field in unsafe code; their field order and sizes must match the native
 * build. Every function uses the C calling convention, and an int result is a FreeType error code
 * with 0 meaning success. A typical run initialises the library, opens a face, sets its size and
 * charmap, loads characters or glyphs, then releases glyphs, the face and the library in that
 * order.
 */
using System;
using System.Runtime.InteropServices;

namespace FontBuilder
{
	public class FreeTypeAPI
	{
		#region Publics

		#region FT_BBox

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_BBox
		{
			public long xMin, yMin;
			public long xMax, yMax;
		}

		#endregion

		#region FT_Bitmap

		/// <summary>
		/// Backed by sbyte so it fills the single byte the C struct uses; members are numbered from
		/// 0 in order, so their order must match the native enum.
		/// </summary>
		public enum FT_Pixel_Mode : sbyte
		{
			FT_PIXEL_MODE_NONE = 0,
			FT_PIXEL_MODE_MONO,
			FT_PIXEL_MODE_GRAY,
			FT_PIXEL_MODE_GRAY2,
			FT_PIXEL_MODE_GRAY4,
			FT_PIXEL_MODE_LCD,
			FT_PIXEL_MODE_LCD_V,
		}

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_Bitmap
		{
			public int rows;
			public int width;
			public int pitch;
			/// <summary>
			/// Points into memory owned by the native glyph or slot; it stays valid only until that
			/// glyph is released or the slot is loaded again. Rows are pitch bytes apart, and a
			/// negative pitch means the rows run bottom-up.
			/// </summary>
			public byte* buffer;
			public short num_grays;
			public FT_Pixel_Mode pixel_mode;
			public sbyte palette_mode;
			public void* palette;
		}

		#endregion

		#region FT_BitmapGlyphRec

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_BitmapGlyphRec
		{
			/// <summary>
			/// The common glyph header comes first, so a glyph pointer can be reinterpreted as this
			/// struct once the glyph holds a bitmap.
			/// </summary>
			public FT_GlyphRec root;
			public int left;
			public int top;
			public FT_Bitmap bitmap;
		}

		#endregion

		#region FT_CharMapRec

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_CharMapRec
		{
			public FT_FaceRec* face;
			public FT_Encoding encoding;
			public ushort platform_id;
			public ushort encoding_id;
		}

		#endregion

		#region FT_Encoding

		/// <summary>
		/// Each value packs four byte values into a uint, the first one in the top 8 bits. FreeType
		/// compares these numbers directly, so they must equal the library's own constants.
		/// </summary>
		public enum FT_Encoding : uint
		{
			FT_ENCODING_NONE          = 0,

			FT_ENCODING_MS_SYMBOL     = (115 << 24)
									  | (121 << 16)
									  | (109 <<  8)
									  |  98,

			FT_ENCODING_UNICODE       = (117 << 24)
									  | (110 << 16)
									  | (105 <<  8)
									  | 99,

			FT_ENCODING_SJIS          = (115 << 24)
									  | (106 << 16)
									  | (105 <<  8)
									  | 115,

			FT_ENCODING_GB2312        = (103 << 24)
									  | (98  << 16)
									  | (32  <<  8)
									  |  32,

			FT_ENCODING_BIG5          = (98 << 24)
									  | (105 << 16)
									  | (103 <<  8)
									  | 53,

			FT_ENCODING_WANSUNG       = (119 << 24)
									  | (97  << 16)
									  | (110 <<  8)
									  | 115,

			FT_ENCODING_JOHAB         = (106 << 24)
									  | (111 << 16)
									  | (104 <<  8)
									  | 97,

			FT_ENCODING_ADOBE_STANDARD = (65   << 24)
									   | (68   << 16)
									   | (79   << 8)
									   |  66,

			FT_ENCODING_ADOBE_EXPERT   = (65   << 24)
									   | (68   << 16)
									   | (66   << 8)
									   |  69,

			FT_ENCODING_ADOBE_CUSTOM   = ( 65  << 24)
									   | (68   << 16)
									   | (66   <<  8)
									   |  67,

			FT_ENCODING_ADOBE_LATIN_1  = (108 << 24)
									   | (97  << 16)
									   | (116 <<  8)
									   |  49,

			FT_ENCODING_OLD_LATIN_2    = (108 << 24)
									   | (97  << 16)
									   | (116 <<  8)
									   |  50,

			FT_ENCODING_APPLE_ROMAN    = (97  << 24)
									   | (114 << 16)
									   | (109 <<  8)
									   |  110,
		}

		#endregion

		#region FT_FaceRec

		/// <summary>
		/// Bit flags, tested with a bitwise AND against face_flags.
		/// </summary>
		[System.Flags]
		public enum FT_Face_Flag : long
		{
			FT_FACE_FLAG_SCALABLE = 1 << 0,
			FT_FACE_FLAG_FIXED_SIZES = 1 << 1,
			FT_FACE_FLAG_FIXED_WIDTH = 1 << 2,
			FT_FACE_FLAG_SFNT = 1 << 3,
			FT_FACE_FLAG_HORIZONTAL = 1 << 4,
			FT_FACE_FLAG_VERTICAL = 1 << 5,
			FT_FACE_FLAG_KERNING = 1 << 6,
			FT_FACE_FLAG_FAST_GLYPHS = 1 << 7,
			FT_FACE_FLAG_MULTIPLE_MASTERS = 1 << 8,
			FT_FACE_FLAG_GLYPH_NAMES = 1 << 9,
			FT_FACE_FLAG_EXTERNAL_STREAM = 1 << 10,
			FT_FACE_FLAG_HINTER = 1 << 11,
			FT_FACE_FLAG_CID_KEYED = 1 << 12,
		}

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_FaceRec
		{
			public long num_faces;
			public long face_index;
			public FT_Face_Flag face_flags;
			public long style_flags;
			public long num_glyphs;
			/// <summary>
			/// The names are null-terminated native strings and need converting, for example with
			/// Marshal.PtrToStringAnsi.
			/// </summary>
			public sbyte* family_name;
			public sbyte* style_name;
			public int num_fixed_sizes;
			public IntPtr available_sizes;
			public int num_charmaps;
			/// <summary>
			/// Array of num_charmaps pointers; one of them can be passed to FT_Set_Charmap to
			/// choose the encoding that character codes refer to.
			/// </summary>
			public FT_CharMapRec** charmaps;
			public FT_Generic generic;
			public FT_BBox bbox;
			public ushort units_per_EM;
			public short ascender;
			public short descender;
			public short height;
			public short max_advance_width;
			public short max_advance_height;
			public short underline_position;
			public short underline_thickness;
			/// <summary>
			/// The face's single glyph slot, which FT_Load_Char overwrites on every load;
			/// FT_Get_Glyph copies it out for longer use.
			/// </summary>
			public FT_GlyphSlotRec* glyph;
			public FT_SizeRec* size;
			public FT_CharMapRec* charmap;
		}

		#endregion

		#region FT_Generic

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_Generic
		{
			/// <summary>
			/// Client data and its finalizer pointer; the library leaves both to the caller.
			/// </summary>
			public void* data;
			public void* finalizer;
		}

		#endregion

		#region FT_GlyphRec

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_GlyphRec
		{
			public IntPtr library;
			public IntPtr clazz;
			public FT_Glyph_Format format;
			/// <summary>
			/// For a standalone glyph this advance is in 16.16 fixed point.
			/// </summary>
			public FT_Vector advance;
		}

		#endregion

		#region FT_GlyphSlotRec

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_GlyphSlotRec
		{
			public IntPtr library;
			public FT_FaceRec* face;
			public FT_GlyphSlotRec* next;
			public uint reserved;
			public FT_Generic generic;
			/// <summary>
			/// Slot metrics are in 26.6 fixed point: a horiAdvance of 640 means 640 / 64 = 10
			/// pixels.
			/// </summary>
			public FT_Glyph_Metrics metrics;
			public long linearHoriAdvance;
			public long linearVertAdvance;
			public FT_Vector advance;
			public FT_Glyph_Format format;
			public FT_Bitmap bitmap;
			/// <summary>
			/// Offsets from the pen position to the top-left corner of the rendered bitmap, in
			/// whole pixels.
			/// </summary>
			public int bitmap_left;
			public int bitmap_top;
			public FT_Outline outline;
			public uint num_subglyphs;
			public void* subglyphs;
			public void* control_data;
			public long control_len;
			public long lsb_delta;
			public long rsb_delta;
		}

		#endregion

		#region FT_Glyph_Format

		/// <summary>
		/// Packed the same way as FT_Encoding, and must equal FreeType's constants.
		/// </summary>
		public enum FT_Glyph_Format : uint
		{
			FT_GLYPH_FORMAT_NONE          = 0,

			FT_GLYPH_FORMAT_COMPOSITE     = (99  << 24)
										  | (111 << 16)
										  | (109 << 8)
										  | 112,

			FT_GLYPH_FORMAT_BITMAP        = (98  << 24)
										  | (105 << 16)
										  | (116 << 8)
										  | 115,

			FT_GLYPH_FORMAT_OUTLINE       = (111 << 24)
									      | (117 << 16)
									      | (116 << 8)
									      | 108,

			FT_GLYPH_FORMAT_PLOTTER       = (112 << 24)
										  | (108 << 16)
										  | (111 << 8)
										  | 116,
		}

		#endregion

		#region FT_Glyph_Metrics

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_Glyph_Metrics
		{
			public long width;
			public long height;
			public long horiBearingX;
			public long horiBearingY;
			public long horiAdvance;
			public long vertBearingX;
			public long vertBearingY;
			public long vertAdvance;
		}

		#endregion

		#region FT_Matrix

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
        public struct FT_Matrix
		{
			/// <summary>
			/// Entries are 16.16 fixed point, so identity is xx = yy = 0x10000 with xy = yx = 0.
			/// </summary>
			public long xx, xy;
			public long yx, yy;
		}

		#endregion

		#region FT_Outline

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_Outline
		{
			public short n_contours;
			public short n_points;
			/// <summary>
			/// n_points entries in points and tags; contours holds n_contours indices, each marking
			/// the last point of a contour.
			/// </summary>
			public FT_Vector* points;
			public sbyte* tags;
			public short* contours;
			public int flags;
		}

		#endregion

		#region FT_Render_Mode

		/// <summary>
		/// Passed to FT_Glyph_To_Bitmap; the numbers must match the native enum order.
		/// </summary>
		public enum FT_Render_Mode
		{
			FT_RENDER_MODE_NORMAL      = 0,
			FT_RENDER_MODE_LIGHT       = 1,
			FT_RENDER_MODE_MONO        = 2,
			FT_RENDER_MODE_LCD         = 3,
			FT_RENDER_MODE_LCD_V       = 4,
		}

		#endregion

		#region FT_SizeRec

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public unsafe struct FT_SizeRec
		{
			public FT_FaceRec* face;
			public FT_Generic generic;
			public FT_Size_Metrics metrics;
		}

		#endregion

		#region FT_Size_Metrics

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_Size_Metrics
		{
			/// <summary>
			/// Pixels per em at the current size; the scales are 16.16 values, and ascender through
			/// max_advance are 26.6 pixel values.
			/// </summary>
			public ushort x_ppem;
			public ushort y_ppem;
			public long x_scale;
			public long y_scale;
			public long ascender;
			public long descender;
			public long height;
			public long max_advance;
		}

		#endregion

		#region FT_Vector

		[System.Serializable()]
		[StructLayout(LayoutKind.Sequential)]
		public struct FT_Vector
		{
			/// <summary>
			/// Units depend on the call that fills it: 26.6 for slot advances and kerning, 16.16
			/// for standalone glyph advances.
			/// </summary>
			public long x;
			public long y;
		}

		#endregion
		
		#endregion

		#region Functions

		#region Library settings

		/// <summary>
		/// Must succeed before any other call; the handle it returns is released with
		/// FT_Done_FreeType only after all faces are done.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern int FT_Init_FreeType(out IntPtr library);

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern int FT_Done_FreeType(IntPtr library);

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern void FT_Library_Version(IntPtr library, out int amajor, out int aminor, out int apatch);

		/// <summary>
		/// The path is a raw pointer, so the caller must pass a null-terminated native string, such
		/// as one from Marshal.StringToHGlobalAnsi, and free it afterwards; CharSet has no effect
		/// on an IntPtr argument.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_New_Face(IntPtr library, IntPtr filepathname, long face_index, out FT_FaceRec* aface);

		#endregion

		#region Face settings

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Done_Face(FT_FaceRec* face);

		/// <summary>
		/// Sizes are in 26.6 points: 18 points is 18 * 64 = 1152, and at 72 dpi that gives 18
		/// pixels per em.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Set_Char_Size(FT_FaceRec* face, long char_width, long char_height, uint horz_resolution, uint vert_resolution);

		/// <summary>
		/// Loads into face-&gt;glyph, replacing the previous slot contents; load_flags 0 requests
		/// the default loading.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Load_Char(FT_FaceRec* face, ulong char_code, int load_flags);

		/// <summary>
		/// Null matrix and delta pointers reset the transform to identity and no offset.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern void FT_Set_Transform(FT_FaceRec* face, FT_Matrix* matrix, FT_Vector* delta);

		/// <summary>
		/// Works on glyph indices, not character codes; with the default mode the result is in 26.6
		/// fixed point.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Get_Kerning(FT_FaceRec* face, uint left_glyph, uint right_glyph, uint kern_mode, out FT_Vector akerning);

		#endregion

		#region CharMap Functions

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Set_Charmap(FT_FaceRec* face, FT_CharMapRec* charmap);

		/// <summary>
		/// Returns 0 when the character has no glyph in the current charmap.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern uint FT_Get_Char_Index(FT_FaceRec* face, ulong charcode);

		/// <summary>
		/// Together with FT_Get_Next_Char this walks the current charmap in order; a returned glyph
		/// index of 0 marks the end.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern ulong FT_Get_First_Char(FT_FaceRec* face, out uint agindex);

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern ulong FT_Get_Next_Char(FT_FaceRec* face, ulong char_code, out uint agindex);

		#endregion

		#region Glyph Functions

		/// <summary>
		/// Passed by ref because the library replaces the pointer with a new bitmap glyph; a
		/// nonzero destroy frees the glyph it replaced, and origin may be null.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Glyph_To_Bitmap(ref FT_GlyphRec* the_glyph, FT_Render_Mode render_mode, FT_Vector* origin, byte destroy);

		/// <summary>
		/// Copies the slot into a standalone glyph that outlives the next load and must be freed
		/// with FT_Done_Glyph.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Get_Glyph(FT_GlyphSlotRec* slot, out FT_GlyphRec* aglyph);

		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern void FT_Done_Glyph(FT_GlyphRec* glyph);

		/// <summary>
		/// Strength is in 26.6 fixed point, so 64 thickens the outline by one pixel.
		/// </summary>
		[DllImport("freetype", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public unsafe static extern int FT_Outline_Embolden(FT_Outline* outline, long strength);

		#endregion

		#endregion
	}
}
