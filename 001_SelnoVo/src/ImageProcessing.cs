/// <summary>
/// Image-processing helpers for single-channel images held as byte arrays of width times height
/// values, row by row with no padding, plus conversion to and from System.Drawing bitmaps.
/// ExtractFirstChannel produces such an array and GrayBytesToBitmap turns one back into a gray
/// 24-bit bitmap. The filters only ever write interior pixels and leave the one-pixel border alone.
/// MedianFilter, BoxBlur, SobelEdges and InvertBinary overwrite the array they are given and return
/// it, while DilateBinary and ErodeBinary return a new array whose border is zero. SobelEdges
/// outputs 0/1 masks, which is the value range DilateBinary and ErodeBinary count on.
/// </summary>
class ImageProcessing
{
		public static byte[] ExtractFirstChannel(System.Drawing.Bitmap bitmap)
		{
			// The lock uses the bitmap's own pixel format, so the raw bytes come back unconverted.
			// It must be paired with the UnlockBits call below.
			System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
			int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
			// Stride can exceed Width times bytesPerPixel because of row padding, so the copy
			// covers the whole padded buffer.
			int size = data.Stride * data.Height;
			byte[] pixels = new byte[size];
			System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, size);
			byte[] channel = new byte[data.Width * data.Height];
			int index = 0;
			for (int y = 0; y < data.Height; y++)
			{
				int rowOffset = y * data.Stride;
				for (int x = 0; x < data.Width; x++)
				{
					// Each row is addressed through Stride, so the padding is skipped. The first
					// byte of each pixel is taken, and for GDI+ 24- and 32-bit formats that byte
					// is blue, since pixels are stored blue, green, red.
					channel[index++] = pixels[rowOffset + x * bytesPerPixel];
				}
			}

			bitmap.UnlockBits(data);
			return channel;
		}

		public static System.Drawing.Bitmap GrayBytesToBitmap(byte[] gray, int width, int height)
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
			int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
			int size = data.Stride * data.Height;
			byte[] pixels = new byte[size];
			int offset = 0; int y = 0;
			while (y < data.Height)
			{
				// Each row restarts at its Stride offset, so any padding bytes at the end of a row
				// stay zero. The gray array must hold at least width times height values.
				offset = y * data.Stride;
				for (int x = 0; x < data.Width; x++)
				{
					byte value = gray[y * width + x];
					// Writing the same value to all three color bytes gives a gray pixel.
					pixels[offset++] = value;
					pixels[offset++] = value;
					pixels[offset++] = value;
				}
                y++;
			}
			
			System.Runtime.InteropServices.Marshal.Copy(pixels, 0, data.Scan0, size);
			bitmap.UnlockBits(data);
			return bitmap;
		}

		public static byte[] MedianFilter(byte[] pixels, int width, int height)
		{
			// Work is done in place, so the neighbours above and to the left have already been
			// replaced by their medians when a window is read.
			for (int y = 1; y < height - 1; y++)
			{
				for (int x = 1; x < width - 1; x++)
				{
					byte[] window = new byte[] { pixels[(y - 1) * width + x - 1], pixels[y * width + (x - 1)], pixels[(y + 1) * width + (x - 1)],
						pixels[(y - 1) * width + x], pixels[y * width + x], pixels[(y + 1) * width + x],
						pixels[(y - 1) * width + x + 1], pixels[y * width + (x + 1)], pixels[(y + 1) * width + x + 1]
					};
					System.Array.Sort(window);
					// In a sorted window of nine values, index 4 is the median.
					pixels[y * width + x] = window[window.Length / 2];
				}
			}
			return pixels;
		}

		/// <summary>
		/// The blur keeps three column sums and slides them along the row. Rows above have already
		/// been blurred when a row is read.
		/// </summary>
		public static byte[] BoxBlur(byte[] pixels, int width, int height)
		{
			for (int y = 1; y < height - 1; y++)
			{
				int left, middle, right, sum, runningSum;
				left = pixels[(y - 1) * width] + pixels[y * width] + pixels[(y + 1) * width];
				middle = pixels[(y - 1) * width + 1] + pixels[y * width + 1] + pixels[(y + 1) * width + 1];
				right = pixels[(y - 1) * width + 2] + pixels[y * width + 2] + pixels[(y + 1) * width + 2];
				sum = left + middle + right;
				pixels[y * width + 1] = (byte)(sum / 9);
				runningSum = sum;
				for (int x = 2; x < width - 1; x++)
				{
					int next = pixels[(y - 1) * width + x + 1] + pixels[y * width + x + 1] + pixels[(y + 1) * width + x + 1];
					// The leftmost column sum is dropped and the next one added. At x = 2 the sum
					// covers columns 1 to 3.
					sum = runningSum - left + next;
					// Integer division truncates, so a sum of 100 gives 11.
					pixels[y * width + x] = (byte)(sum / 9);
					runningSum = sum;
					left = middle;
					middle = right;
					right = next;
				}
			}
			return pixels;
		}

		public static byte[] SobelEdges(byte[] pixels, int width, int height, byte threshold)
		{
			int[] edges = new int[pixels.Length]; int magnitude;
			int max = int.MinValue, min = int.MaxValue;
			for (int y = 1; y < height - 1; y++)
			{
				for (int x = 1; x < width - 1; x++)
				{
					// gx is the left column minus the right column and gy is the top row minus the
					// bottom row, each weighted 1, 2, 1. Signs don't matter because both are
					// squared.
					int gx = pixels[(y - 1) * width + x - 1] + 2 * pixels[y * width + (x - 1)] + pixels[(y + 1) * width + (x - 1)] - pixels[(y - 1) * width + x + 1] - 2 * pixels[y * width + (x + 1)] - pixels[(y + 1) * width + x + 1];
					int gy = pixels[(y - 1) * width + x - 1] + 2 * pixels[(y - 1) * width + x] + pixels[(y - 1) * width + x + 1] - pixels[(y + 1) * width + x - 1] - 2 * pixels[(y + 1) * width + x] - pixels[(y + 1) * width + x + 1];
					// Halving keeps the largest magnitude near byte range; edges stores the full
					// value so it matches min and max.
					magnitude = (int)System.Math.Sqrt((double)(gx * gx + gy * gy)) / 2;
					max = max < magnitude ? magnitude : max;
					min = min > magnitude ? magnitude : min;
					edges[y * width + x] = magnitude;
				}
			}
			// The scale maps the interior range min..max onto 0..255. For example, with min 0 and
			// max 700 the scale is about 0.364, so 350 becomes 127.
			float scale = (float)(0xFF) / (max - min);
			// The subtraction is cast to byte, so a threshold of 0 wraps upper to 255.
			byte upper = (byte)(threshold - 1);
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = (byte)((edges[i] - min) * scale);
				// For a threshold of 1 or more, this step and the next leave only 0 or 1. With
				// threshold 100, the value 127 becomes 1 and 99 becomes 0.
				pixels[i] = pixels[i] < threshold ? (byte)(0) : pixels[i];
				pixels[i] = pixels[i] > upper ? (byte)(1) : pixels[i];
			}
			return pixels;
		}

		public static byte[] DilateBinary(byte[] pixels, int width, int height)
		{
			// The result is a fresh array, so border pixels stay 0 and the input isn't changed.
			byte[] result = new byte[pixels.Length];
			int left, middle, right, sum, runningSum;
			for (int y = 1; y < height - 1; y++)
			{
				left = pixels[(y - 1) * width] + pixels[y * width] + pixels[(y + 1) * width];
				middle = pixels[(y - 1) * width + 1] + pixels[y * width + 1] + pixels[(y + 1) * width + 1];
				right = pixels[(y - 1) * width + 2] + pixels[y * width + 2] + pixels[(y + 1) * width + 2];
				sum = left + middle + right;
				// A sum above zero means at least one of the nine pixels is nonzero.
				if (sum > 0)
				{
					result[y * width + 1] = 1;
				}
				else
				{
					result[y * width + 1] = 0;
				}
				runningSum = sum;
				for (int x = 2; x < width - 1; x++)
				{
					int next = pixels[(y - 1) * width + x + 1] + pixels[y * width + x + 1] + pixels[(y + 1) * width + x + 1];
					if ((runningSum = runningSum - left + next) > 0)
					{
						result[y * width + x] = 1;
					}
					else
					{
						result[y * width + x] = 0;
					}
					left = middle;
					middle = right;
					right = next;
				}
			}
			return result;
		}

		public static byte[] ErodeBinary(byte[] pixels, int width, int height)
		{
			byte[] result = new byte[pixels.Length];
			int left, middle, right, sum, runningSum;
			for (int y = 1; y < height - 1; y++)
			{
				left = pixels[(y - 1) * width] + pixels[y * width] + pixels[(y + 1) * width];
				middle = pixels[(y - 1) * width + 1] + pixels[y * width + 1] + pixels[(y + 1) * width + 1];
				right = pixels[(y - 1) * width + 2] + pixels[y * width + 2] + pixels[(y + 1) * width + 2];
				sum = left + middle + right;
				// Only with 0/1 inputs does a sum above 8 mean all nine pixels are set. A single
				// 255 alone would pass.
				if (sum > 8)
				{
					result[y * width + 1] = 1;
				}
				else
				{
					result[y * width + 1] = 0;
				}
				runningSum = sum;
				for (int x = 2; x < width - 1; x++)
				{
					int next = pixels[(y - 1) * width + x + 1] + pixels[y * width + x + 1] + pixels[(y + 1) * width + x + 1];
					if ((runningSum = runningSum - left + next) > 8)
					{
						result[y * width + x] = 1;
					}
					else
					{
						result[y * width + x] = 0;
					}
					left = middle;
					middle = right;
					right = next;
				}
			}
			return result;
		}

		public static byte[] InvertBinary(byte[] pixels, int width, int height) {
			for (int i = 0; i < pixels.Length; i++)
			{
				byte value = pixels[i];
				// A byte can't be negative, so only 0 matches. The output is 0/255, not 0/1.
				if (value <= 0)
				{
					pixels[i] = 0xFF;
				}
				else
				{
					pixels[i] = 0;
				}
			}
			return pixels;
		}
		/// <summary>
		/// The bitmap is smoothed in place and the same object is returned. Border pixels keep
		/// their values.
		/// </summary>
		public static System.Drawing.Bitmap SmoothBitmap(System.Drawing.Bitmap bitmap) {
			System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);

			int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
			int channels = bytesPerPixel;

			// With four bytes per pixel, the fourth byte (alpha) is left unwritten.
			if (channels == 4) {
				channels -= 1;
			}
			int size = data.Stride * data.Height;
			byte[] pixels = new byte[size];
			System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, size);
			int lastRow = bitmap.Height - 1;
			int lastColumn = bitmap.Width - 1;
			int sum = 0;
			for (int y = 1; y < lastRow; y++)
				for (int x = 1; x < lastColumn; x++) {
					// Only the first byte of each of the nine pixels is averaged. Neighbours above
					// and to the left are already smoothed values. A sum of 900 writes 100 to
					// every color channel of the centre pixel.
					sum = pixels[(y - 1) * data.Stride + (x - 1) * bytesPerPixel] + pixels[y * data.Stride + (x - 1) * bytesPerPixel] + pixels[(y + 1) * data.Stride + (x - 1) * bytesPerPixel] + pixels[(y - 1) * data.Stride + x * bytesPerPixel] + pixels[y * data.Stride + x * bytesPerPixel] + pixels[(y + 1) * data.Stride + x * bytesPerPixel] + pixels[(y - 1) * data.Stride + (x + 1) * bytesPerPixel] + pixels[y * data.Stride + (x + 1) * bytesPerPixel] + pixels[(y + 1) * data.Stride + (x + 1) * bytesPerPixel];
					sum /= 9;
					for (int channel = 0; channel < channels; channel++)
						pixels[y * data.Stride + x * bytesPerPixel + channel] = (byte)sum;
				}
			// The edited buffer must be copied back before UnlockBits, or the bitmap keeps its old
			// pixels.
			System.Runtime.InteropServices.Marshal.Copy(pixels, 0, data.Scan0, size);
			bitmap.UnlockBits(data);
			return bitmap;
		}
}
