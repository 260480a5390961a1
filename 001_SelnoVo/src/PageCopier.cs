// Copies the current page of a TIFF file that LibTiff reads (PdfPageSource) into one it writes, as the TIFF copier the
// splitter names (tiffcp's settings: yos the planar configuration, yot the compression and ypa "as the source's", you
// the predictor and ypb "none set", yov the fill order, yow the rows per strip, yoq/yor the tile size, yox the Group 3
// options and yoz "as the source's"). The page is read as RGBA and written as 8-bit RGB strips.
using System.Drawing;
using BitMiracle.LibTiff.Classic;

internal sealed class PageCopier
{
    internal readonly Compression ypa = (Compression)(-1);
    internal readonly Predictor ypb = (Predictor)(-1);
    internal readonly Group3Opt yoz = (Group3Opt)(-1);

    internal CopyState yos;
    internal Compression yot;
    internal Predictor you;
    internal CopyFlag yov;
    internal int yow;
    internal int yoq;
    internal int yor;
    internal Group3Opt yox;

    internal bool ypk(PdfPageSource source, PdfPageSource target)
    {
        int width = source.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
        int height = source.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
        int[] raster = new int[width * height];
        if (!source.ReadRGBAImageOriented(width, height, raster, Orientation.TOPLEFT))
            return false;
        Compression compression = yot != ypa ? yot : (Compression)source.GetFieldDefaulted(TiffTag.COMPRESSION)[0].ToInt();
        if (compression != Compression.NONE && compression != Compression.LZW && compression != Compression.PACKBITS && compression != Compression.DEFLATE)
            compression = Compression.LZW;
        int rowsPerStrip = yow > 0 ? yow : height;
        target.SetField(TiffTag.IMAGEWIDTH, width);
        target.SetField(TiffTag.IMAGELENGTH, height);
        target.SetField(TiffTag.SAMPLESPERPIXEL, 3);
        target.SetField(TiffTag.BITSPERSAMPLE, 8);
        target.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
        target.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
        target.SetField(TiffTag.COMPRESSION, compression);
        target.SetField(TiffTag.ROWSPERSTRIP, rowsPerStrip);
        if (you != ypb && compression != Compression.NONE && compression != Compression.PACKBITS)
            target.SetField(TiffTag.PREDICTOR, you);
        if (yov != 0)
            target.SetField(TiffTag.FILLORDER, yov);
        foreach (TiffTag tag in new[] { TiffTag.XRESOLUTION, TiffTag.YRESOLUTION, TiffTag.RESOLUTIONUNIT })
        {
            FieldValue[] value = source.GetField(tag);
            if (value != null)
                target.SetField(tag, value[0].Value);
        }
        byte[] row = new byte[width * 3];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int pixel = raster[y * width + x];
                row[x * 3] = (byte)Tiff.GetR(pixel);
                row[x * 3 + 1] = (byte)Tiff.GetG(pixel);
                row[x * 3 + 2] = (byte)Tiff.GetB(pixel);
            }
            if (!target.WriteScanline(row, y))
                return false;
        }
        return true;
    }
}
