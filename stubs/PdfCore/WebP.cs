// Stand-in for the PDF SDK's platform checks and WebP encoder (outside code) that 001's HTML page renderer
// (PageRenderer4) calls: oo.ogi (the system has no font families installed: the renderer draws with its own font
// programs), oo.ogk (a WebP encoder is there: Debian's libwebp.so.7, package libwebp7, which libgdiplus brings
// through libtiff6) and mh, which encodes an image as WebP through it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;

internal static class oo
{
	internal static bool ogi()
	{
		using (InstalledFontCollection fonts = new InstalledFontCollection())
			return fonts.Families.Length == 0;
	}

	internal static bool ogk()
	{
		try
		{
			return mh.WebPGetEncoderVersion() > 0;
		}
		catch (DllNotFoundException)
		{
			return false;
		}
		catch (EntryPointNotFoundException)
		{
			return false;
		}
	}
}

internal class mh : IDisposable
{
	[DllImport("libwebp.so.7")]
	internal static extern int WebPGetEncoderVersion();

	[DllImport("libwebp.so.7")]
	private static extern UIntPtr WebPEncodeBGRA(IntPtr bgra, int width, int height, int stride, float quality, out IntPtr output);

	[DllImport("libwebp.so.7")]
	private static extern void WebPFree(IntPtr pointer);

	/// <summary>The image as a WebP file at a quality (0 to 100).</summary>
	internal byte[] nct(Bitmap image, int quality)
	{
		BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		try
		{
			int size = (int)WebPEncodeBGRA(data.Scan0, image.Width, image.Height, data.Stride, quality, out IntPtr output);
			byte[] file = new byte[size];
			Marshal.Copy(output, file, 0, size);
			WebPFree(output);
			return file;
		}
		finally
		{
			image.UnlockBits(data);
		}
	}

	public void Dispose()
	{
	}
}
