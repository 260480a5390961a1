/// <summary>
/// Automatic binarization threshold for BitmapFilters.CleanBitmap: Otsu's method over the first
/// byte (blue) of each 24bpp pixel, the byte every filter pass reads and writes.
/// </summary>
internal static class ThresholdCalculator {
	public static int axfi(byte[] buffer, int height, int width, int stride) {
		int[] histogram = new int[256];
		for ( int y = 0; y < height; y++ ) {
			for ( int x = 0; x < width; x++ ) {
				histogram[buffer[y * stride + x * 3]]++;
			}
		}
		long total = ( long ) height * width;
		double sum = 0;
		for ( int i = 0; i < 256; i++ ) {
			sum += ( double ) i * histogram[i];
		}
		double sumBackground = 0;
		long background = 0;
		double best = -1;
		int threshold = 0;
		for ( int t = 0; t < 256; t++ ) {
			background += histogram[t];
			if ( background == 0 ) {
				continue;
			}
			long foreground = total - background;
			if ( foreground == 0 ) {
				break;
			}
			sumBackground += ( double ) t * histogram[t];
			double meanBackground = sumBackground / background;
			double meanForeground = ( sum - sumBackground ) / foreground;
			double between = ( double ) background * foreground * ( meanBackground - meanForeground ) * ( meanBackground - meanForeground );
			if ( between > best ) {
				best = between;
				threshold = t;
			}
		}
		return threshold;
	}
}
