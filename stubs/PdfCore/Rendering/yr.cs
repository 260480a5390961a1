// Stand-in for the PDF SDK's image decoder (outside code) that 001's HTML page renderer (PageRenderer4) calls: an image
// object as a bitmap (ryu: a JPEG as it is, an image the page read through PdfPig, else from its samples in gray, RGB
// or CMYK), and how its dictionary asks it to be drawn (ryv: a stencil mask painted in the item's fill colour, a soft
// mask as its transparency). It takes layout items, so SelnoVo compiles it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

internal static class yr
{
	internal static Bitmap ryu(SectionEntry entry, Document document)
	{
		if (entry == null)
			return null;
		string filter = entry.bqwb["/Filter"] ?? "";
		if (filter.Contains("DCTDecode"))
		{
			byte[] jpeg = entry.Image?.RawMemory.ToArray() ?? entry.bqwc;
			using (Image decoded = Image.FromStream(new MemoryStream(jpeg)))
				return new Bitmap(decoded);
		}
		if (entry.Image != null && entry.Image.TryGetPng(out byte[] png))
		{
			using (Image decoded = Image.FromStream(new MemoryStream(png)))
				return new Bitmap(decoded);
		}
		return FromSamples(entry, document);
	}

	// the samples of an image (as PdfPig decodes them, where the page read it): 1 to 8 bits a component, in gray, RGB or
	// CMYK (an ICC-based space by its /N)
	private static Bitmap FromSamples(SectionEntry entry, Document document)
	{
		nw image = entry.bqwb;
		int width = entry.Image?.WidthInSamples ?? (int)Value(image["/Width"]), height = entry.Image?.HeightInSamples ?? (int)Value(image["/Height"]);
		bool mask = entry.Image?.IsImageMask ?? image["/ImageMask"] == "true";
		int bits = mask ? 1 : entry.Image?.BitsPerComponent ?? (int)Value(image["/BitsPerComponent"] ?? "8");
		string space = image["/ColorSpace"] ?? "/DeviceGray";
		int number = Document.ReferenceNumber(space);
		if (number >= 0)
			space = document.oax(number);
		int components = space.Contains("RGB") ? 3 : space.Contains("CMYK") ? 4 : 1;
		if (space.Contains("ICCBased"))
			components = (int)Value(document.oab(Document.ReferenceNumber(System.Text.RegularExpressions.Regex.Match(space, @"\d+\s+\d+\s+R").Value))?["/N"] ?? "1");
		components = entry.Image?.ColorSpaceDetails?.NumberOfColorComponents ?? components;
		if (width <= 0 || height <= 0 || bits <= 0 || bits > 8)
			return null;
		byte[] data = entry.Image != null && entry.Image.TryGetBytesAsMemory(out Memory<byte> decoded) ? decoded.ToArray() : entry.bqwc;
		int stride = (width * components * bits + 7) / 8;
		int max = (1 << bits) - 1;
		int[] pixels = new int[width * height];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				double[] c = new double[components];
				for (int k = 0; k < components; k++)
				{
					int bit = (x * components + k) * bits, at = y * stride + bit / 8;
					int sample = at < data.Length ? (data[at] >> (8 - bits - bit % 8)) & max : 0;
					c[k] = sample / (double)max;
				}
				Func<double, int> v = d => (int)Math.Round(Math.Max(0d, Math.Min(1d, d)) * 255d);
				pixels[y * width + x] = components == 3 ? Color.FromArgb(v(c[0]), v(c[1]), v(c[2])).ToArgb()
					: components == 4 ? Color.FromArgb(v((1 - c[0]) * (1 - c[3])), v((1 - c[1]) * (1 - c[3])), v((1 - c[2]) * (1 - c[3]))).ToArgb()
					: Color.FromArgb(v(c[0]), v(c[0]), v(c[0])).ToArgb();
			}
		}
		return ToBitmap(pixels, width, height);
	}

	private static double Value(string text)
	{
		return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : 0d;
	}

	private static Bitmap ToBitmap(int[] pixels, int width, int height)
	{
		Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
		bitmap.UnlockBits(data);
		return bitmap;
	}

	private static int[] Pixels(Bitmap bitmap)
	{
		BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int[] pixels = new int[bitmap.Width * bitmap.Height];
		Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
		bitmap.UnlockBits(data);
		return pixels;
	}

	/// <summary>A stencil mask (/ImageMask) becomes the item's fill colour where it paints (its dark samples, or its
	/// light ones with /Decode [1 0]) and clear elsewhere; a soft mask (/SMask) gives the image its transparency.</summary>
	internal static void ryv(nw dictionary, Document document, ref Bitmap image, LayoutItem item)
	{
		int[] pixels = null;
		if (dictionary["/ImageMask"] == "true")
		{
			bool inverted = (dictionary["/Decode"] ?? "").Replace(" ", "").StartsWith("[1");
			Color paint = item.brdz.prd;
			pixels = Pixels(image);
			for (int i = 0; i < pixels.Length; i++)
			{
				bool dark = Color.FromArgb(pixels[i]).GetBrightness() < 0.5f;
				pixels[i] = dark != inverted ? paint.ToArgb() : Color.Transparent.ToArgb();
			}
		}
		else if (Document.ReferenceNumber(dictionary["/SMask"]) is int number && number >= 0)
		{
			using (Bitmap alpha = ryu(document.GetEntry(number), document))
			{
				if (alpha == null)
					return;
				using (Bitmap fitted = new Bitmap(alpha, image.Width, image.Height))
				{
					int[] mask = Pixels(fitted);
					pixels = Pixels(image);
					for (int i = 0; i < pixels.Length; i++)
						pixels[i] = (pixels[i] & 0xFFFFFF) | (Color.FromArgb(mask[i]).R << 24);
				}
			}
		}
		if (pixels == null)
			return;
		Bitmap result = ToBitmap(pixels, image.Width, image.Height);
		image.Dispose();
		image = result;
	}
}
