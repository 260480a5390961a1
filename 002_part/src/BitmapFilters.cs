/*
 * Turns 24- and 32-bit bitmaps into black-and-white images by filtering them in place. Each
 * routine locks the bitmap, copies its bytes into a managed array, and runs neighbourhood filters
 * on that array. The filters read only the first byte of each pixel and write the result to every
 * colour channel. The array is then copied back and the bitmap unlocked. CleanBitmap chains a
 * sharpening kernel, repeated direction-aware smoothing and a computed threshold. LockedBitmap and
 * its subclasses wrap the same lock, copy and write-back cycle for one pixel format, and edits
 * made through them reach the bitmap only on Dispose. The rest of the file declares delegates,
 * enums and interfaces over YamlDotNet and BouncyCastle types; none of them has an implementation
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;
using Org.BouncyCastle.Math;
// The YAML and certificate interfaces below are YamlDotNet's and BouncyCastle's under other names.
using YamlEvent = YamlDotNet.Core.Events.ParsingEvent;
using YamlTag = YamlDotNet.Core.Events.NodeEvent;
using DeserializerContext = YamlDotNet.Serialization.Utilities.SerializerState;
using DocumentNode = YamlDotNet.Serialization.AliasEventInfo;
using StreamNode = YamlDotNet.Serialization.ScalarEventInfo;
using ScalarNode = YamlDotNet.Serialization.MappingStartEventInfo;
using SequenceNode = YamlDotNet.Serialization.MappingEndEventInfo;
using MappingNode = YamlDotNet.Serialization.SequenceStartEventInfo;
using AliasNode = YamlDotNet.Serialization.SequenceEndEventInfo;
using DocumentEvent = YamlDotNet.Core.Events.AnchorAlias;
using StreamEvent = YamlDotNet.Core.Events.StreamStart;
using ScalarEvent = YamlDotNet.Core.Events.StreamEnd;
using AliasEvent = YamlDotNet.Core.Events.DocumentStart;
using MappingEvent = YamlDotNet.Core.Events.DocumentEnd;
using SequenceEvent = YamlDotNet.Core.Events.Scalar;
using ScalarValueEvent = YamlDotNet.Core.Events.SequenceStart;
using TagEvent = YamlDotNet.Core.Events.SequenceEnd;
using CommentEvent = YamlDotNet.Core.Events.MappingStart;
using EndEvent = YamlDotNet.Core.Events.MappingEnd;
using StartEvent = YamlDotNet.Core.Events.Comment;
using Subject = Org.BouncyCastle.X509.AttributeCertificateHolder;
using Issuer = Org.BouncyCastle.X509.AttributeCertificateIssuer;
using CertificateEntry = Org.BouncyCastle.X509.X509Attribute;
using CertificateExtension = Org.BouncyCastle.Crypto.AsymmetricKeyParameter;
using DerOid = Org.BouncyCastle.Asn1.Asn1OctetString;
using big = Org.BouncyCastle.Asn1.DerObjectIdentifier;
using SessionKey = Org.BouncyCastle.Utilities.IO.Pem.PemObject;
using BigValue = Org.BouncyCastle.Math.EC.ECPoint;

internal class BitmapFilters {
	/// <summary>
	/// Number of SmoothEdges passes CleanBitmap makes; zero or a negative value skips smoothing
	/// entirely.
	/// </summary>
	public static int Iterations = 1;
	/// <summary>
	/// The weights add up to 12 - 8 = 4, so dividing by KernelDivisor keeps flat areas unchanged
	/// while it stretches a pixel's difference from its neighbours. A uniform area of 100 gives
	/// (1200 - 800) / 4 = 100.
	/// </summary>
	public static int[][] SmoothingKernel = new int[][] { new int[] { -1, -1, -1 }, new int[] { -1, 12, -1 }, new int[] { -1, -1, -1 } };
	/// <summary>
	/// ApplyKernel divides by this, so it must not be zero.
	/// </summary>
	public static int KernelDivisor = 4;
	/// <summary>
	/// Largest summed difference along the calmest direction that SmoothEdges still averages;
	/// raising it smooths more and keeps fewer edges.
	/// </summary>
	public static int Threshold = 32;

	/// <summary>
	/// Locks as Format24bppRgb whatever the bitmap's own format is, so the fixed 3 bytes per pixel
	/// matches the locked layout. The ref parameter is never reassigned; only the pixel memory
	/// changes.
	/// </summary>
	public static void CleanBitmap(ref Bitmap bitmap) {
		int height = bitmap.Height;
		int width = bitmap.Width;
		BitmapData data = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb );
		int bytesPerPixel = 3;
		int channels = bytesPerPixel;
		// Stride counts any row padding, so the array holds padding bytes too; the filters address
		// rows by stride and skip them.
		int size = data.Stride * data.Height;
		byte[] buffer = new byte[size];
		Marshal.Copy( data.Scan0, buffer, 0, size );
		buffer = ApplyKernel( buffer, height, width, channels, bytesPerPixel, data.Stride );
		for ( int n = 0; n < Iterations; n++ ) {
			buffer = SmoothEdges( buffer, height, width, channels, bytesPerPixel, data.Stride );
		}
		// The threshold comes from the buffer after sharpening and smoothing, so this call has to
		// sit between the smoothing loop and ApplyThreshold.
		int threshold = ThresholdCalculator.axfi( buffer, height, width, data.Stride );
		buffer = ApplyThreshold( buffer, height, width, channels, bytesPerPixel, data.Stride, threshold );
		// The array is a copy, so results reach the bitmap only through this copy back, which has
		// to happen before UnlockBits.
		Marshal.Copy( buffer, 0, data.Scan0, size );
		bitmap.UnlockBits( data );
	}

	/// <summary>
	/// Convolves the first byte of each interior pixel with SmoothingKernel and writes the result
	/// to all channels. It reads neighbours from the same buffer it writes to, so the row above and
	/// the pixel to the left already hold filtered values when a pixel is computed. The one-pixel
	/// border is never written, and an image narrower or shorter than 3 pixels comes back
	/// unchanged.
	/// </summary>
	public static byte[] ApplyKernel(byte[] buffer, int height, int width, int channels, int bytesPerPixel, int stride) {
		int lastRow = height - 1;
		int lastColumn = width - 1;
		for ( int y = 1; y < lastRow; y++ ) {
			for ( int x = 1; x < lastColumn; x++ ) {
				int sum = 0;
				for ( int dy = -1; dy < 2; dy++ ) {
					for ( int dx = -1; dx < 2; dx++ ) {
						sum += buffer[( y + dy ) * stride + ( x + dx ) * bytesPerPixel] * SmoothingKernel[dy + 1][dx + 1];
					}
				}
				// Negative sums become black before division. A centre of 50 among neighbours of
				// 200 gives 600 - 1600 = -1000, which becomes 0.
				if ( sum < 0 ) {
					sum = 0;
				}
				int value = sum / KernelDivisor;
				// Clamps the bright side. A centre of 200 among neighbours of 0 gives 2400 / 4 =
				// 600, which becomes 255.
				if ( value > 255 ) {
					value = 255;
				}
				// Copying one value into every channel makes the pixel grey; callers that pass 3
				// channels for 32-bit data leave the fourth byte alone.
				for ( int channel = 0; channel < channels; channel++ ) {
					buffer[y * stride + x * bytesPerPixel + channel] = ( byte ) value;
				}
			}
		}
		return buffer;
	}

	/// <summary>
	/// Locks in the bitmap's own format and runs one ApplyKernel pass. Bytes per pixel comes from
	/// the format's bit size divided by 8, so only formats with whole-byte pixels fit the indexing.
	/// </summary>
	public static void SmoothBitmap(ref Bitmap bitmap) {
		BitmapData data = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, bitmap.PixelFormat );
		int bytesPerPixel = Image.GetPixelFormatSize( bitmap.PixelFormat ) / 8;
		int channels = bytesPerPixel;
		// With 4-byte pixels only the first three bytes are written, which keeps the fourth (alpha
		// in 32bpp ARGB) as it was.
		if ( channels == 4 ) {
			channels--;
		}
		int size = data.Stride * data.Height;
		byte[] buffer = new byte[size];
		Marshal.Copy( data.Scan0, buffer, 0, size );
		buffer = ApplyKernel( buffer, bitmap.Height, bitmap.Width, channels, bytesPerPixel, data.Stride );
		Marshal.Copy( buffer, 0, data.Scan0, size );
		bitmap.UnlockBits( data );
	}

	/// <summary>
	/// For each interior pixel, sums the absolute differences from the centre to both neighbours
	/// along four lines: horizontal, vertical and the two diagonals. If the smallest sum is at most
	/// Threshold, the centre becomes the mean of itself and those two neighbours; otherwise it
	/// stays, which keeps edges. It works in place like ApplyKernel, and the border is never
	/// written.
	/// </summary>
	public static byte[] SmoothEdges(byte[] buffer, int height, int width, int channels, int bytesPerPixel, int stride) {
		// Reused for every pixel; all four entries are overwritten before they are read.
		int[] differences = new int[4];
		for ( int y = 1; y < height - 1; y++ ) {
			for ( int x = 1; x < width - 1; x++ ) {
				int center = buffer[y * stride + x * bytesPerPixel];
				int left = buffer[y * stride + ( x - 1 ) * bytesPerPixel];
				byte right = buffer[y * stride + ( x + 1 ) * bytesPerPixel];
				differences[0] = Math.Abs( right - center ) + Math.Abs( left - center );
				byte up = buffer[( y - 1 ) * stride + x * bytesPerPixel];
				byte down = buffer[( y + 1 ) * stride + x * bytesPerPixel];
				differences[1] = Math.Abs( down - center ) + Math.Abs( up - center );
				byte upLeft = buffer[( y - 1 ) * stride + ( x - 1 ) * bytesPerPixel];
				byte downRight = buffer[( y + 1 ) * stride + ( x + 1 ) * bytesPerPixel];
				differences[2] = Math.Abs( downRight - center ) + Math.Abs( upLeft - center );
				byte upRight = buffer[( y - 1 ) * stride + ( x + 1 ) * bytesPerPixel];
				byte downLeft = buffer[( y + 1 ) * stride + ( x - 1 ) * bytesPerPixel];
				differences[3] = Math.Abs( downLeft - center ) + Math.Abs( upRight - center );
				int smallest = differences[0];
				int direction = 0;
				// The comparison is strict, so on a tie the earliest direction wins: horizontal,
				// then vertical, then the main diagonal.
				for ( int i = 1; i < 4; i++ ) {
					if ( differences[i] < smallest ) {
						smallest = differences[i];
						direction = i;
					}
				}
				// Example: left 100, centre 110, right 120 gives a horizontal sum of 20. If that
				// is smallest and at most 32, the centre becomes 330 / 3 = 110.
				if ( differences[direction] <= Threshold ) {
					switch ( direction ) {
						case 0:
							center = ( right + left + center ) / 3;
							break;
						case 1:
							center = ( down + up + center ) / 3;
							break;
						case 2:
							center = ( downRight + upLeft + center ) / 3;
							break;
						case 3:
							center = ( downLeft + upRight + center ) / 3;
							break;
					}
					for ( int channel = 0; channel < channels; channel++ ) {
						buffer[y * stride + x * bytesPerPixel + channel] = ( byte ) center;
					}
				}
			}
		}
		return buffer;
	}

	/// <summary>
	/// Replaces each interior pixel with the median of its 3x3 neighbourhood, taken from first
	/// bytes, and works in place so earlier results feed later windows. The border stays as it was.
	/// </summary>
	public static byte[] MedianFilter(byte[] buffer, int height, int width, int channels, int bytesPerPixel, int stride) {
		byte[] window = new byte[9];
		for ( int y = 1; y < height - 1; y++ ) {
			for ( int x = 1; x < width - 1; x++ ) {
				int count = 0;
				for ( int dy = -1; dy < 2; dy++ ) {
					for ( int dx = -1; dx < 2; dx++ ) {
						window[count++] = buffer[( y + dy ) * stride + ( x + dx ) * bytesPerPixel];
					}
				}
				// After sorting the nine values, index 4 is the median. Every window entry is
				// overwritten each pixel, so no reset is needed.
				Array.Sort<byte>( window );
				for ( int channel = 0; channel < channels; channel++ ) {
					buffer[y * stride + x * bytesPerPixel + channel] = window[4];
				}
			}
		}
		return buffer;
	}

	/// <summary>
	/// Runs one SmoothEdges pass in the bitmap's own format, whatever Iterations says.
	/// </summary>
	public static void SmoothEdgesInPlace(ref Bitmap bitmap) {
		BitmapData data = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, bitmap.PixelFormat );
		int bytesPerPixel = Image.GetPixelFormatSize( bitmap.PixelFormat ) / 8;
		int channels = bytesPerPixel;
		if ( channels == 4 ) {
			channels--;
		}
		int size = data.Stride * data.Height;
		byte[] buffer = new byte[size];
		Marshal.Copy( data.Scan0, buffer, 0, size );
		buffer = SmoothEdges( buffer, bitmap.Height, bitmap.Width, channels, bytesPerPixel, data.Stride );
		Marshal.Copy( buffer, 0, data.Scan0, size );
		bitmap.UnlockBits( data );
	}

	/// <summary>
	/// Covers every pixel, including the border. The comparison is strict, so with a threshold of
	/// 128 a value of 128 becomes 0 and 129 becomes 255.
	/// </summary>
	public static void Binarize(ref Bitmap bitmap, int threshold) {
		BitmapData data = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, bitmap.PixelFormat );
		int bytesPerPixel = Image.GetPixelFormatSize( bitmap.PixelFormat ) / 8;
		int channels = bytesPerPixel;
		if ( channels == 4 ) {
			channels--;
		}
		int size = data.Stride * data.Height;
		byte[] buffer = new byte[size];
		Marshal.Copy( data.Scan0, buffer, 0, size );
		int height = bitmap.Height;
		int width = bitmap.Width;
		for ( int y = 0; y < height; y++ ) {
			for ( int x = 0; x < width; x++ ) {
				int value = 0;
				if ( buffer[y * data.Stride + x * bytesPerPixel] > threshold ) {
					value = 255;
				}
				for ( int channel = 0; channel < channels; channel++ ) {
					buffer[y * data.Stride + x * bytesPerPixel + channel] = ( byte ) value;
				}
			}
		}
		Marshal.Copy( buffer, 0, data.Scan0, size );
		bitmap.UnlockBits( data );
	}

	/// <summary>
	/// Same rule as Binarize, applied to a buffer the caller already holds. A threshold of 255 or
	/// more gives all black; a negative threshold gives all white.
	/// </summary>
	public static byte[] ApplyThreshold(byte[] buffer, int height, int width, int channels, int bytesPerPixel, int stride, int threshold) {
		for ( int y = 0; y < height; y++ ) {
			for ( int x = 0; x < width; x++ ) {
				byte pixel = buffer[y * stride + x * bytesPerPixel];
				int value = 0;
				if ( pixel > threshold ) {
					value = 255;
				}
				for ( int channel = 0; channel < channels; channel++ ) {
					buffer[y * stride + x * bytesPerPixel + channel] = ( byte ) value;
				}
			}
		}
		return buffer;
	}
}

/// <summary>
/// Subclass constructors lock the bitmap and copy its bytes into buffer. Dispose copies the buffer
/// back and unlocks, so edits reach the bitmap only after Dispose, for example at the end of a
/// using block.
/// </summary>
internal abstract class LockedBitmap : IDisposable {
	/// <summary>
	/// Makes every Dispose after the first do nothing.
	/// </summary>
	private bool disposed;
	protected Bitmap bitmap;
	protected int width;
	protected int height;
	protected BitmapData lockedData;
	protected IntPtr scan0;
	protected int stride;
	protected int byteCount;
	protected byte[] buffer;

	public int BufferSize {
		get {
			return byteCount;
		}
	}

	/// <summary>
	/// Records only the size; each subclass constructor must set lockedData, scan0, stride,
	/// byteCount and buffer, which Dispose uses.
	/// </summary>
	public LockedBitmap(Bitmap bitmap) {
		this.bitmap = bitmap;
		width = bitmap.Width;
		height = bitmap.Height;
	}

	/// <summary>
	/// Writes back and unlocks only when called from Dispose(); on the finalizer path it just marks
	/// the object disposed.
	/// </summary>
	private void Dispose(bool disposing) {
		if ( disposed ) {
			return;
		}
		if ( disposing ) {
			Marshal.Copy( buffer, 0, scan0, byteCount );
			bitmap.UnlockBits( lockedData );
		}
		disposed = true;
	}

	public void Dispose() {
		Dispose( true );
		// The write-back has already happened, so the finalizer is not needed.
		GC.SuppressFinalize( this );
	}

	~LockedBitmap() {
		Dispose( false );
	}
}

/// <summary>
/// Within a pixel the bytes run blue, green, red, alpha, as SetPixel and the offset helpers show.
/// </summary>
internal class Argb32Bitmap : LockedBitmap {
	private int redIndex;
	private int greenIndex;
	private int blueIndex;
	private int alphaIndex;

	public Argb32Bitmap(Bitmap bitmap) : base( bitmap ) {
		lockedData = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb );
		scan0 = lockedData.Scan0;
		stride = Math.Abs( lockedData.Stride );
		// A 32bpp row has no padding, so width 10 and height 5 give stride 40 and 200 bytes.
		byteCount = stride * height;
		buffer = new byte[byteCount];
		Marshal.Copy( scan0, buffer, 0, byteCount );
	}

	/// <summary>
	/// The channel's integer value is added as a byte offset within the 4-byte pixel.
	/// </summary>
	public byte this[int x, int y, ColorChannel channel] {
		get {
			return buffer[stride * y + x * 4 + ( int ) channel];
		}
		set {
			buffer[stride * y + x * 4 + ( int ) channel] = value;
		}
	}

	/// <summary>
	/// Raw access to the buffer, meant for offsets such as those GetRedOffset returns.
	/// </summary>
	public byte this[int index] {
		get {
			return buffer[index];
		}
		set {
			buffer[index] = value;
		}
	}

	/// <summary>
	/// With stride 40, pixel (3, 2) gives 80 + 12 + 2 = 94.
	/// </summary>
	public int GetRedOffset(int x, int y) {
		return stride * y + x * 4 + 2;
	}

	public int GetAlphaOffset(int x, int y) {
		return stride * y + x * 4 + 3;
	}

	/// <summary>
	/// Changes no pixel data; it only selects which pixel Red, Green, Blue and Alpha address. Until
	/// it is first called, all four indices are 0.
	/// </summary>
	public void SetPixel(int x, int y) {
		blueIndex = stride * y + x * 4;
		greenIndex = blueIndex + 1;
		redIndex = greenIndex + 1;
		alphaIndex = redIndex + 1;
	}

	public byte Red {
		get {
			return buffer[redIndex];
		}
		set {
			buffer[redIndex] = value;
		}
	}

	public byte Green {
		get {
			return buffer[greenIndex];
		}
		set {
			buffer[greenIndex] = value;
		}
	}

	public byte Blue {
		get {
			return buffer[blueIndex];
		}
		set {
			buffer[blueIndex] = value;
		}
	}

	public byte Alpha {
		get {
			return buffer[alphaIndex];
		}
		set {
			buffer[alphaIndex] = value;
		}
	}
}

internal class Rgb24Bitmap : LockedBitmap {
	private int redIndex;
	private int greenIndex;
	private int blueIndex;

	public Rgb24Bitmap(Bitmap bitmap) : base( bitmap ) {
		lockedData = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb );
		scan0 = lockedData.Scan0;
		stride = Math.Abs( lockedData.Stride );
		// Rows are padded to a multiple of 4 bytes, so a width of 5 needs 15 bytes but has stride
		// 16. Byte offsets must use stride, not width * 3.
		byteCount = stride * height;
		buffer = new byte[byteCount];
		Marshal.Copy( scan0, buffer, 0, byteCount );
	}

	public byte this[int x, int y, ColorChannel channel] {
		get {
			return buffer[stride * y + x * 3 + ( int ) channel];
		}
		set {
			buffer[stride * y + x * 3 + ( int ) channel] = value;
		}
	}

	public byte this[int index] {
		get {
			return buffer[index];
		}
		set {
			buffer[index] = value;
		}
	}

	public int GetRedOffset(int x, int y) {
		return stride * y + x * 3 + 2;
	}

	/// <summary>
	/// Selects the pixel that Red, Green and Blue read and write; it must be called before they are
	/// used.
	/// </summary>
	public void SetPixel(int x, int y) {
		blueIndex = stride * y + x * 3;
		greenIndex = blueIndex + 1;
		redIndex = greenIndex + 1;
	}

	public byte Red {
		get {
			return buffer[redIndex];
		}
		set {
			buffer[redIndex] = value;
		}
	}

	public byte Green {
		get {
			return buffer[greenIndex];
		}
		set {
			buffer[greenIndex] = value;
		}
	}

	public byte Blue {
		get {
			return buffer[blueIndex];
		}
		set {
			buffer[blueIndex] = value;
		}
	}
}

/// <summary>
/// One byte per pixel holding a palette index, not a colour.
/// </summary>
internal class Indexed8Bitmap : LockedBitmap {
	public Indexed8Bitmap(Bitmap bitmap) : base( bitmap ) {
		lockedData = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed );
		scan0 = lockedData.Scan0;
		stride = Math.Abs( lockedData.Stride );
		byteCount = stride * height;
		buffer = new byte[byteCount];
		Marshal.Copy( scan0, buffer, 0, byteCount );
	}

	public byte this[int x, int y] {
		get {
			return buffer[stride * y + x];
		}
		set {
			buffer[stride * y + x] = value;
		}
	}

	public byte this[int index] {
		get {
			return buffer[index];
		}
		set {
			buffer[index] = value;
		}
	}

	/// <summary>
	/// Row start plus x, since each pixel is exactly one byte.
	/// </summary>
	public int GetOffset(int x, int y) {
		return stride * y + x;
	}
}

/// <summary>
/// Packs eight pixels per byte, with the leftmost pixel in the most significant bit.
/// </summary>
internal class Bit1Bitmap : LockedBitmap {
	/// <summary>
	/// Scratch field that each indexer get or set overwrites.
	/// </summary>
	private byte currentByte;

	public Bit1Bitmap(Bitmap bitmap) : base( bitmap ) {
		lockedData = bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed );
		scan0 = lockedData.Scan0;
		stride = Math.Abs( lockedData.Stride );
		byteCount = stride * height;
		buffer = new byte[byteCount];
		Marshal.Copy( scan0, buffer, 0, byteCount );
	}

	public bool this[int x, int y] {
		get {
			currentByte = buffer[stride * y + x / 8];
			// For x = 10 the byte is stride * y + 1 and the shift is 7 - 2 = 5.
			return ( ( currentByte >> ( 7 - x % 8 ) ) & 1 ) == 1;
		}
		set {
			currentByte = buffer[stride * y + x / 8];
			if ( value ) {
				// Setting ORs in the pixel's bit and leaves the other seven pixels in the byte
				// untouched.
				buffer[stride * y + x / 8] = ( byte ) ( currentByte | ( 1 << ( 7 - x % 8 ) ) );
				return;
			}
			// Clearing ANDs with the inverted mask, so the other bits keep their values.
			buffer[stride * y + x / 8] = ( byte ) ( currentByte & ~( 1 << ( 7 - x % 8 ) ) );
		}
	}
}

internal static class RegexDefaults {
	public const RegexOptions DefaultOptions = RegexOptions.Compiled;
}

internal delegate T1 UnaryFunc<T0, T1>(T0 arg);
internal delegate T2 BinaryFunc<T0, T1, T2>(T0 first, T1 second);
internal delegate T3 TernaryFunc<T0, T1, T2, T3>(T0 first, T1 second, T2 third);
/// <summary>
/// The result type must be T0 itself or derive from it.
/// </summary>
internal delegate T1 SubtypeConverter<T0, T1>(T0 value) where T1 : T0;
/// <summary>
/// The parameters come in the order T1 then T0, the reverse of the type-parameter list, and the
/// result must be T1 or derive from it.
/// </summary>
internal delegate T2 ContravariantConverter<T0, T1, T2>(T1 first, T0 second) where T2 : T1;

internal interface IObjectFormatter {
	string Format(object value);
}

/// <summary>
/// The overload that runs follows the alias target, not the alias name: DocumentNode is
/// AliasEventInfo and StreamNode is ScalarEventInfo, for example.
/// </summary>
internal interface INodeWriter {
	void Write(DocumentNode node, IEventSink sink);
	void Write(StreamNode node, IEventSink sink);
	void Write(ScalarNode node, IEventSink sink);
	void Write(SequenceNode node, IEventSink sink);
	void Write(MappingNode node, IEventSink sink);
	void Write(AliasNode node, IEventSink sink);
}

internal interface IStringTransformer {
	string Transform(string value);
}

internal interface IValueResolver {
	/// <summary>
	/// nestedResolver lets an implementation hand inner values back to the caller's resolution; the
	/// result arrives through the out value.
	/// </summary>
	bool TryResolve(IEventReader reader, Type expectedType, BinaryFunc<IEventReader, Type, object> nestedResolver, out object value);
}

internal interface ITypeResolver {
	/// <summary>
	/// The type is passed by ref, so an implementation can replace it.
	/// </summary>
	bool TryResolveType(YamlTag tag, ref Type type);
}

internal interface IScalarInfo {
	object Value {
		get;
	}
	Type Type {
		get;
	}
	Type StaticType {
		get;
	}
	ScalarStyle Style {
		get;
	}
}

internal interface IInstanceFactory {
	object Create(Type type);
}

internal interface INodeEmitter {
	void Emit<T0>(IScalarInfo value, IEventVisitor<T0> visitor, T0 context);
}

internal interface IEventVisitor<T0> {
	bool Matches(IScalarInfo value, T0 context);
	bool ShouldSerialize(IScalarInfo key, IScalarInfo value, T0 context);
	bool ShouldSerialize(IMemberDescriptor member, IScalarInfo value, T0 context);
	void WriteScalar(IScalarInfo value, T0 context);
	void WriteTyped(IScalarInfo value, Type keyType, Type valueType, T0 context);
	void Write(IScalarInfo value, T0 context);
	void WriteWithType(IScalarInfo value, Type type, T0 context);
	void Finish(IScalarInfo value, T0 context);
}

internal interface IMemberDescriptor {
	string Name {
		get;
	}
	bool IsReadOnly {
		get;
	}
	Type PropertyType {
		get;
	}
	Type Type {
		get;
		set;
	}
	int Order {
		get;
		set;
	}
	ScalarStyle Style {
		get;
		set;
	}
	T0 GetAttribute<T0>() where T0 : Attribute;
	IScalarInfo GetScalar(object target);
	void SetValue(object target, object value);
}

internal interface ITypeRegistry<TBase> {
	void Register<T>() where T : TBase;
	void RegisterIfAbsent<T>() where T : TBase;
	void RegisterAlias<T>() where T : TBase;
	void Clear();
	void Reset();
}

internal interface IRegistryValidator<TBase> {
	void ValidateAll<T>() where T : TBase;
}

internal interface ITypeDescriptor {
	IEnumerable<IMemberDescriptor> GetProperties(Type type, object container);
	IMemberDescriptor GetProperty(Type type, object container, string name, bool ignoreUnmatched);
}

internal interface IUntypedResolver {
	Type ResolveType(Type staticType, object actualValue);
}

internal interface INodeDeserializer {
	object Deserialize(IEventReader reader, Type expectedType, DeserializerContext context, INodeDeserializer rootDeserializer);
}

internal interface INotifiable {
	event Action<object> Notified;
}

internal interface ITypedWriter {
	void Write(IEventSink sink, object value, Type type);
}

internal delegate object TypeFactory(Type type);

/// <summary>
/// The type argument can be omitted and then arrives as null.
/// </summary>
internal delegate void ValueConsumer(object value, Type type = null);

[Obsolete( "Please use IYamlConvertible instead" )]
internal interface ILegacyConvertible {
	void Read(IEventReader reader);
	void Write(IEventSink sink);
}

internal interface ITypeConverter {
	bool CanHandle(Type type);
	object ReadValue(IEventReader reader, Type type);
	void WriteValue(IEventSink sink, object value, Type type);
}

/// <summary>
/// Members are powers of two, so they combine with | and test with &amp;; None is 0.
/// </summary>
[Flags]
internal enum ScanFlags : int {
	None = 0,
	Option1 = 1,
	Option2 = 2,
	Option3 = 4,
	Option4 = 8,
	Option5 = 16,
}

internal interface IResettable {
	void Reset();
}

internal interface IYamlNodeVisitor {
	void Visit(YamlStream stream);
	void Visit(YamlDocument document);
	void Visit(YamlScalarNode scalar);
	void Visit(YamlSequenceNode sequence);
	void Visit(YamlMappingNode mapping);
}

internal enum TokenKind : int {
	Kind0 = 0,
	Kind1 = 1,
	Kind2 = 2,
	Kind3 = 3,
	Kind4 = 4,
	Kind5 = 5,
	Kind6 = 6,
	Kind7 = 7,
	Kind8 = 8,
	Kind9 = 9,
	Kind10 = 10,
	Kind11 = 11,
	Kind12 = 12,
	Kind13 = 13,
	Kind14 = 14,
	Kind15 = 15,
	Kind16 = 16,
	Kind17 = 17,
}

/// <summary>
/// YamlEvent is YamlDotNet's ParsingEvent.
/// </summary>
internal interface IEventSink {
	void Handle(YamlEvent yamlEvent);
}

/// <summary>
/// Shaped like an enumerator, with CurrentEvent beside MoveNext.
/// </summary>
internal interface IEventReader {
	YamlEvent CurrentEvent {
		get;
	}
	bool MoveNext();
}

internal enum Phase : int {
	Step0 = 0,
	Step1 = 1,
	Step2 = 2,
	Step3 = 3,
	Step4 = 4,
	Step5 = 5,
	Step6 = 6,
	Step7 = 7,
	Step8 = 8,
	Step9 = 9,
	Step10 = 10,
	Step11 = 11,
	Step12 = 12,
	Step13 = 13,
	Step14 = 14,
	Step15 = 15,
	Step16 = 16,
	Step17 = 17,
	Step18 = 18,
	Step19 = 19,
	Step20 = 20,
	Step21 = 21,
	Step22 = 22,
	Step23 = 23,
}

internal enum Level : int {
	Level0 = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
	Level6 = 6,
	Level7 = 7,
	Level8 = 8,
	Level9 = 9,
	Level10 = 10,
	Level11 = 11,
}

/// <summary>
/// The parameter aliases map onto other event classes: Visit(ScalarEvent) takes a StreamEnd and
/// Visit(SequenceEvent) takes a Scalar, so the overload is chosen by the alias target.
/// </summary>
internal interface INodeVisitor {
	void Visit(DocumentEvent e);
	void Visit(StreamEvent e);
	void Visit(ScalarEvent e);
	void Visit(AliasEvent e);
	void Visit(MappingEvent e);
	void Visit(SequenceEvent e);
	void Visit(ScalarValueEvent e);
	void Visit(TagEvent e);
	void Visit(CommentEvent e);
	void Visit(EndEvent e);
	void Visit(StartEvent e);
}

/// <summary>
/// ICryptoTransform here is the System.Security.Cryptography interface.
/// </summary>
internal interface ICipherFactory {
	int BlockSize {
		get;
	}
	ICryptoTransform CreateTransform(byte[] key, bool encrypt);
}

internal interface IKeyValueSink {
	void Put(int id, string name);
	void PutWithData(int id, string name, byte[] data);
}

internal enum Option : int {
	Option0 = 0,
	Option1 = 1,
}

/// <summary>
/// Flag values with no zero member, so an empty combination has no name.
/// </summary>
[Flags]
internal enum Permissions : int {
	Permission1 = 1,
	Permission2 = 2,
	Permission3 = 4,
	Permission4 = 8,
}

internal enum Level2 : int {
	Level0 = 0,
	Level1 = 1,
	Level22 = 2,
	Level3 = 3,
	Level4 = 4,
}

internal enum Mode : int {
	Mode0 = 0,
	Mode1 = 1,
}

/// <summary>
/// BigInteger here is BouncyCastle's, since System.Numerics is not imported. Subject is
/// AttributeCertificateHolder, Issuer is AttributeCertificateIssuer, CertificateEntry is
/// X509Attribute, and Populate takes an AsymmetricKeyParameter.
/// </summary>
internal interface ICertificateRecord : IAttributeSource {
	int Count {
		get;
	}
	BigInteger Number {
		get;
	}
	DateTime NotBefore {
		get;
	}
	DateTime NotAfter {
		get;
	}
	Subject Subject {
		get;
	}
	Issuer Issuer {
		get;
	}
	CertificateEntry[] GetEntries();
	CertificateEntry[] GetEntries(string name);
	bool[] GetFlags();
	bool IsValid {
		get;
	}
	bool IsWithin(DateTime time);
	void Refresh();
	void Refresh(DateTime time);
	byte[] GetEncoded();
	void Populate(CertificateExtension extension);
	byte[] GetSignature();
}

/// <summary>
/// The string overload is marked obsolete. big is DerObjectIdentifier, and both overloads return
/// Asn1OctetString through the DerOid alias.
/// </summary>
internal interface IAttributeSource {
	IExtendedList GetAttributes();
	IExtendedList GetAttributeSet();
	[Obsolete( "Use version taking a DerObjectIdentifier instead" )]
	DerOid GetAlgorithm(string oid);
	DerOid GetAlgorithm(big oid);
}

/// <summary>
/// Extends ICloneable, so every selector can also be copied.
/// </summary>
internal interface IMatchable : ICloneable {
	bool Matches(object candidate);
}

internal interface IFilterSource {
	ICollection Select(IMatchable selector);
}

internal interface ILinkable {
	ILinkable Next();
	void Link(ILinkable next);
}

/// <summary>
/// SessionKey is BouncyCastle's PemObject.
/// </summary>
internal interface ISessionFactory {
	SessionKey CreateSession();
}

internal interface ISessionResolver {
	object Resolve(SessionKey key);
}

internal interface ICodec {
	int Compress(byte[] data, int offset, int length, Stream output);
	int Decompress(byte[] data, int offset, int length, Stream output);
	int Write(string text, Stream output);
}

internal interface ICipher {
	int GetInputSize();
	int Encrypt(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);
	int GetOutputSize();
	int Decrypt(byte[] input, int inputOffset, int length, byte[] output, int outputOffset);
}

internal interface IExtendedList : ICollection, IEnumerable {
	void Add(object o);
	void AddRange(IEnumerable items);
	void Clear();
	bool Remove(object o);
	bool IsFixedSize {
		get;
	}
	bool IsReadOnly {
		get;
	}
	bool IsSorted {
		get;
	}
	void Insert(object o);
	void InsertRange(IEnumerable items);
}

internal interface ICharSource {
	char[] ReadChars();
}

/// <summary>
/// Value and Bits come from INumeric, which this extends.
/// </summary>
internal interface IRangedValue : INumeric {
	INumeric Inner {
		get;
	}
	int Depth {
		get;
	}
}

/// <summary>
/// Value uses BouncyCastle's BigInteger from Org.BouncyCastle.Math.
/// </summary>
internal interface INumeric {
	BigInteger Value {
		get;
	}
	int Bits {
		get;
	}
}

internal interface IIndexed {
	int Count {
		get;
	}
	int[] ToArray();
}

internal interface IComposite : IRangedValue, INumeric {
	IIndexed Indices {
		get;
	}
}

/// <summary>
/// BigValue is BouncyCastle's ECPoint, so the operation maps one point to another.
/// </summary>
internal interface IOperation {
	BigValue Transform(BigValue value);
}

/// <summary>
/// Takes an ECPoint and a BouncyCastle BigInteger exponent and returns an ECPoint.
/// </summary>
internal interface IPowerOperation {
	BigValue Exponentiate(BigValue value, BigInteger exponent);
}
