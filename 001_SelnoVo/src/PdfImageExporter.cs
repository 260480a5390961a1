using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using TiffCompressionScheme = BitMiracle.LibTiff.Classic.Compression;
using TiffPhotometric = BitMiracle.LibTiff.Classic.Photometric;
using TiffJpegColorMode = BitMiracle.LibTiff.Classic.JpegColorMode;
using TiffJpegTablesMode = BitMiracle.LibTiff.Classic.JpegTablesMode;
using TiffFileType = BitMiracle.LibTiff.Classic.FileType;
using RotateFlipType = System.Drawing.RotateFlipType;
using Bytescout.PDFRenderer;

/// <summary>
/// PDF Renderer Class
/// </summary>
internal class PdfImageExporter : RenderableDocument, DocumentBase, System.IDisposable
{
    /// <summary>
    /// Creates a new instance of the <see cref="PdfImageExporter"/> class without any PDF document.
    /// </summary>
    public PdfImageExporter() : base()
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="PdfImageExporter"/> class and initializes PDF document from file.    
    /// </summary>
    /// <param name="filename">The name of PDF document to load</param>
    public PdfImageExporter(string filename, string password) : base(filename, password)
    {
    }

    #region Public methods - Get Images

    /// <summary>
    /// Renders a .Net 2.0 Image object from specified pdf document page
    /// </summary>   
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
	public Image RenderImage(int pageIndex, float resolution)
    {
		return RenderImage(pageIndex, resolution, null);
	}

    /// <summary>
    /// Renders a .Net 2.0 Image object from specified pdf document page
    /// </summary>   
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
	public Image RenderImage(int pageIndex, float resolution, ImageRenderOptions parameters)
    {
		return GetImage(pageIndex, resolution, -1, -1, parameters);
	}

    /// <summary>
    /// Renders a .Net 2.0 Image object from specified pdf document page
    /// </summary>   
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
	public Image RenderImage(int pageIndex, int setWidth, int setHeight)
    {
		return RenderImage(pageIndex, setWidth, setHeight, null);
	}

    /// <summary>
    /// Renders a .Net 2.0 Image object from specified pdf document page
    /// </summary>   
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
	public Image RenderImage(int pageIndex, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
		return GetImage(pageIndex, 96, setWidth, setHeight, parameters);
	}

    private Image GetImage(int pageIndex, float resolution, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
        if (Security.IsEnabled && !Security.IsAllowed)
            throw new DocumentException(StringDecoder.Lookup("", 59751));

        if (reader == null)
            throw new DocumentException(StringDecoder.Lookup("", 60106));

        if (!PageIndexChecker.IsSameOrInBounds(reader.PageCount, pageIndex))
            throw new System.IndexOutOfRangeException("Invalid page number");

        if (parameters == null)
            parameters = defaultOptions;

        ApplyRenderOptions(parameters);

		try
        {
			using (ImageWriter page = ImageWriter.Create(pageIndex, reader, ImageUtils.ImageType.png))
            {
                page.CancelRequested = new LayoutEngine.CancelCallback(cancelHandler);
                page.RebuildRequested = true;

                ApplyClip(page, pageBounds);

                int imageWidth;
                int imageHeight;

                double pageAspectRatio = page.Width / page.Height;

                float verificationResolution = 0;
                if (setWidth > 0)
                {
                    imageWidth = setWidth;
                    imageHeight = setHeight > 0 ? setHeight : PageIndexChecker.AsInt(setWidth / pageAspectRatio);
                    verificationResolution = (float)((double)imageWidth / page.Width * 72.0);
                }
                else if (setHeight > 0)
                {
                    imageWidth = setWidth > 0 ? setWidth : PageIndexChecker.AsInt(setHeight * pageAspectRatio);
                    imageHeight = setHeight;
                    verificationResolution = (float)((double)imageHeight / page.Height * 72.0);
                }
                else
                {
                    imageWidth = PageIndexChecker.AsInt(page.Width / 72 * resolution);
                    imageHeight = PageIndexChecker.AsInt(page.Height / 72 * resolution);
                    verificationResolution = resolution;
                }

                Bitmap img = new Bitmap(imageWidth, imageHeight, PixelFormat.Format24bppRgb);

                Graphics g = Graphics.FromImage(img);
                try
                {
                    g.Clear(parameters.NightMode ? Color.Black : Color.White);

                    page.RenderTextObjects = parameters.RenderTextObjects;
                    page.RenderImageObjects = parameters.RenderImageObjects;
                    page.RenderVectorObjects = parameters.RenderVectorObjects;
                    page.DisableBeziers = !parameters.RenderCurveVectorObjects;

                    page.OutputWidth = imageWidth;
                    page.SmoothingQuality = (ColorSpace)parameters.VectorSmoothingMode;
                    page.InterpolationQuality = (ColorSpace)parameters.ImageInterpolationMode;
                    page.TextQuality = (ColorSpace)parameters.TextSmoothingMode;
                    page.InvertColors = parameters.NightMode;

                    if (parameters.TextSmoothingMode == GraphicsTransformationQuality.HighSpeed)
                    {
                        FontRenderSettings.TextFontHinting = FontHinting.None;
                    }
                    else
                    {
                        switch (parameters.FontHintingMode)
                        {
                            case FontHintingMode.Stronger:
                                FontRenderSettings.TextFontHinting = FontHinting.InRendererStrong;
                                break;
                            case FontHintingMode.Default:
                                FontRenderSettings.TextFontHinting = FontHinting.InRendererWeak;
                                break;
                        }
                    }

                    if (Security.EvaluationMode)
                    {
                        string renderText;
                        if (Security.IsExpired)
                        {
                            renderText = StringDecoder.Lookup("", 63317);
                        }
                        else if (Security.SupportedFeatures.Count > 0)
                        {
                            renderText = StringDecoder.Lookup("", 60569);
                        }
                        else
                        {
                            throw new DocumentException(StringDecoder.Lookup("", 59251));
                        }
                        using (Font textFont = new Font(StringDecoder.Lookup("", 63741), 0.11111111f * verificationResolution, FontStyle.Regular, GraphicsUnit.Point))
                        {
                            using (Brush brush = new SolidBrush(Color.Gray))
                            {
                                g.DrawString(renderText, textFont, brush, 30, 30);
                            }
                        }
                    }
                    else
                    {
                        page.RenderPage(ref g, ref img);
                    }
                }
                finally
                {
                    g.Dispose();
                }

                img.RotateFlip((RotateFlipType)parameters.RotateFlipType);

                ImageBitsPerPixel bitPix = parameters.ImageBitsPerPixel;
                if (parameters.TIFFCompression == Bytescout.PDFRenderer.TIFFCompression.CCITT3 || parameters.TIFFCompression == Bytescout.PDFRenderer.TIFFCompression.CCITT4)
                    bitPix = ImageBitsPerPixel.BPP1;

                switch (bitPix)
                {
                    case ImageBitsPerPixel.BPP1:
                        if (parameters.OneBitConversionAlgorithm == 0)
                        {
                            Bitmap newIMG = (Bitmap)img.Clone();
                            PageIndexChecker.Monochrome.SlowGrayscale(newIMG);
                            int threshold = PageIndexChecker.Monochrome.BinLum(newIMG);
                            PageIndexChecker.Monochrome.Threshold(newIMG, threshold);

                            Bitmap dithered = newIMG.Clone(new Rectangle(0, 0, img.Width, img.Height), PixelFormat.Format1bppIndexed);
                            newIMG.Dispose();
                            img.Dispose();

                            img = dithered;
                        }
                        else if (parameters.OneBitConversionAlgorithm == OneBitConversionAlgorithm.BayerOrderedDithering)
                        {
                            PageIndexChecker.Convert24bbpTo1bpp(ref img);
                        }

                        break;
                    case ImageBitsPerPixel.BPP8:
                        Bitmap dithered2 = img.Clone(new Rectangle(0, 0, img.Width, img.Height), PixelFormat.Format8bppIndexed);
                        img.Dispose();
                        img = dithered2;
                        break;
                    case ImageBitsPerPixel.BPP32:
                        Bitmap dithered3 = img.Clone(new Rectangle(0, 0, img.Width, img.Height), PixelFormat.Format32bppArgb);
                        img.Dispose();
                        img = dithered3;
                        break;
                }

                if (parameters.ResolutionOverride > 0)
                    img.SetResolution(parameters.ResolutionOverride, parameters.ResolutionOverride);
                else
                    img.SetResolution(verificationResolution, verificationResolution);

                return img;
			}
        }
        catch (CancelException)
        {
            throw new DocumentLockedException();
        }
        catch (DocumentException)
        {
            throw;
        }
        catch (System.Exception ex)
        {
            throw new DocumentException("Renderer Engine Exception: " + ex.Message, ex);
        }
    }
    #endregion

    #region Public Methods - Save as Image

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="filename">File name of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    public void Export(string filename, OutputFormat format, int pageIndex, float resolution)
    {
        Export(filename, format, pageIndex, resolution, null);
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="filename">File name of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    public void Export(string filename, OutputFormat format, int pageIndex, float resolution, ImageRenderOptions parameters)
    {
        using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
        {
            Export(fs, format, pageIndex, resolution, parameters);
            fs.Dispose();
        }
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="filename">File name of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    public void Export(string filename, OutputFormat format, int pageIndex, int setWidth, int setHeight)
    {
        Export(filename, format, pageIndex, setWidth, setHeight, null);
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="filename">File name of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    public void Export(string filename, OutputFormat format, int pageIndex, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
        using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
        {
            Export(fs, format, pageIndex, setWidth, setHeight, parameters);
            fs.Dispose();
        }
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="stream">Stream of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
    public void Export(Stream stream, OutputFormat format, int pageIndex, float resolution)
    {
        Export(stream, format, pageIndex, resolution, null);
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="stream">Stream of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
    public void Export(Stream stream, OutputFormat format, int pageIndex, float resolution, ImageRenderOptions parameters)
    {
        using (Image img = RenderImage(pageIndex, resolution, parameters))
        {
            SaveImage(img, stream, format, parameters);
        }
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="stream">Stream of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
    public void Export(Stream stream, OutputFormat format, int pageIndex, int setWidth, int setHeight)
    {
        Export(stream, format, pageIndex, setWidth, setHeight, null);
    }

    /// <summary>
    /// Saves rendered PDF document page into .Net 2.0 Image object. For example, .bmp image
    /// </summary>
    /// <param name="stream">Stream of saved image</param>
    /// <param name="format">An output format</param>
    /// <param name="pageIndex">The index of page (from 0 to GetPageCount())</param>
    [ComVisible(false)]
    public void Export(Stream stream, OutputFormat format, int pageIndex, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
        using (Image img = RenderImage(pageIndex, setWidth, setHeight, parameters))
        {
            SaveImage(img, stream, format, parameters);
        }
    }

    private void SaveImage(Image img, Stream stream, OutputFormat format, ImageRenderOptions parameters)
    {
        if (parameters == null)
            parameters = defaultOptions;

        try
        {
            if (format == OutputFormat.JPEG)
            {
                // Get an ImageCodecInfo object that represents the JPEG codec.
                ImageCodecInfo imageCodecInfo = null;
                ImageCodecInfo[] imgEncoders = ImageCodecInfo.GetImageEncoders();

                for (int i = 0; i < imgEncoders.Length; i++)
                    if (imgEncoders[i].MimeType == "image/jpeg")
                        imageCodecInfo = imgEncoders[i];

                // Create an EncoderParameters object.
                // An EncoderParameters object has an array of EncoderParameter
                // objects. In this case, there is only one
                // EncoderParameter object in the array.
                EncoderParameters encoderParameters = new EncoderParameters(1);

                // Save the bitmap
                encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)parameters.JPEGQuality);
                img.Save(stream, imageCodecInfo, encoderParameters);
            }
            else
                img.Save(stream, GetImageFormat(format));

            stream.Flush();
        }
        catch (System.Exception ex)
        {
            throw new DocumentException("An error has occurred while saving to image", ex);
        }
    }

    private ImageFormat GetImageFormat(OutputFormat format)
    {
        switch (format)
        {
            case OutputFormat.BMP:
                return ImageFormat.Bmp;

            case OutputFormat.GIF:
                return ImageFormat.Gif;

            case OutputFormat.JPEG:
                return ImageFormat.Jpeg;

            case OutputFormat.PNG:
                return ImageFormat.Png;

            case OutputFormat.TIFF:
                return ImageFormat.Tiff;

            default:
                return ImageFormat.Png;
        }
    }
    #endregion

    #region Public Methods - Save as Multipage TIFF

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image to a specified file.
    /// </summary>
    /// <param name="filename">Saved image file name</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    public void ExportPages(string filename, int fromPageIndex, int toPageIndex, float resolution)
    {
        ExportPages(filename, fromPageIndex, toPageIndex, resolution, new ImageRenderOptions());
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image to a specified file.
    /// </summary>
    /// <param name="filename">Saved image file name</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    public void ExportPages(string filename, int fromPageIndex, int toPageIndex, float resolution, ImageRenderOptions parameters)
    {
        using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
        {
            ExportPages(fs, fromPageIndex, toPageIndex, resolution, parameters);
            fs.Dispose();
        }
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image to a specified file.
    /// </summary>
    /// <param name="filename">Saved image file name</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    public void ExportPages(string filename, int fromPageIndex, int toPageIndex, int setWidth, int setHeight)
    {
        ExportPages(filename, fromPageIndex, toPageIndex, setWidth, setHeight, new ImageRenderOptions());
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image to a specified file.
    /// </summary>
    /// <param name="filename">Saved image file name</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    public void ExportPages(string filename, int fromPageIndex, int toPageIndex, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
        using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
        {
            ExportPages(fs, fromPageIndex, toPageIndex, setWidth, setHeight, parameters);
            fs.Dispose();
        }
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image.
    /// </summary>
    /// <param name="stream">Saved image stream</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    [ComVisible(false)]
    public void ExportPages(Stream stream, int fromPageIndex, int toPageIndex, float resolution)
    {
        ExportPages(stream, fromPageIndex, toPageIndex, resolution, new ImageRenderOptions());
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image.
    /// </summary>
    /// <param name="stream">Saved image stream</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    [ComVisible(false)]
    public void ExportPages(Stream stream, int fromPageIndex, int toPageIndex, float resolution, ImageRenderOptions parameters)
    {
        SaveAsTIFF(stream, fromPageIndex, toPageIndex, -1, -1, resolution, parameters);
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image.
    /// </summary>
    /// <param name="stream">Saved image stream</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    [ComVisible(false)]
    public void ExportPages(Stream stream, int fromPageIndex, int toPageIndex, int setWidth, int setHeight)
    {
        ExportPages(stream, fromPageIndex, toPageIndex, setWidth, setHeight, new ImageRenderOptions());
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image.
    /// </summary>
    /// <param name="stream">Saved image stream</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    [ComVisible(false)]
    public void ExportPages(Stream stream, int fromPageIndex, int toPageIndex, int setWidth, int setHeight, ImageRenderOptions parameters)
    {
        SaveAsTIFF(stream, fromPageIndex, toPageIndex, setWidth, setHeight, 96f, parameters);
    }

    /// <summary>
    /// Save rendered PDF document as multi-page TIFF image.
    /// </summary>
    /// <param name="stream">Saved image stream</param>
    /// <param name="fromPageIndex">A start page index from 0</param>
    /// <param name="toPageIndex">An ending page index to GetPageCount()-1</param>
    private void SaveAsTIFF(Stream stream, int fromPageIndex, int toPageIndex, int setWidth, int setHeight, float resolution, ImageRenderOptions parameters)
    {
        if (reader == null)
            throw new DocumentException(StringDecoder.Lookup("", 63227));

        if (!PageIndexChecker.IsSameOrInBounds(reader.PageCount, fromPageIndex))
            throw new System.IndexOutOfRangeException("Invalid page number");

        if (toPageIndex == -1)
            toPageIndex = GetPageCount() - 1;

        if (!PageIndexChecker.IsSameOrInBounds(reader.PageCount, toPageIndex))
            throw new System.IndexOutOfRangeException("Invalid page number");

        if (fromPageIndex > toPageIndex)
            throw new System.ArgumentException("Invalid page numbers");

        if (parameters == null)
            parameters = defaultOptions;

        ApplyRenderOptions(parameters);

        if (parameters.TIFFCompression == Bytescout.PDFRenderer.TIFFCompression.JPEG)
        {
            // TIFF with JPEG 

            int count = toPageIndex - fromPageIndex + 1;

            using (PdfPageSource tiff = PdfPageSource.ClientOpen("tiff", "w", stream, new StreamAdapter()))
            {
                int outPageNumber = 0, i;
                for (i = fromPageIndex; i <= toPageIndex; i++)
                {
                    using (Bitmap image = (Bitmap)GetImage(i, resolution, setWidth, setHeight, parameters))
                    {
                        byte[] imageData = memoryBitmap(image, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                        tiff.SetField(TiffTag.IMAGEWIDTH, image.Width);
                        tiff.SetField(TiffTag.IMAGELENGTH, image.Height);
                        tiff.SetField(TiffTag.ROWSPERSTRIP, image.Height);
                        tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                        tiff.SetField(TiffTag.BITSPERSAMPLE, 8);

                        tiff.SetField(TiffTag.XRESOLUTION, parameters.ResolutionOverride > 0 ? parameters.ResolutionOverride : resolution);
                        tiff.SetField(TiffTag.YRESOLUTION, parameters.ResolutionOverride > 0 ? parameters.ResolutionOverride : resolution);

                        tiff.SetField(TiffTag.PHOTOMETRIC, TiffPhotometric.YCBCR);
                        tiff.SetField(TiffTag.PLANARCONFIG, CopyState.CONTIG);

                        tiff.SetField(TiffTag.COMPRESSION, TiffCompressionScheme.JPEG);
                        tiff.SetField(TiffTag.JPEGCOLORMODE, TiffJpegColorMode.RGB);
                        tiff.SetField(TiffTag.JPEGTABLESMODE, TiffJpegTablesMode.NONE);
                        tiff.SetField(TiffTag.JPEGQUALITY, parameters.JPEGQuality);

                        tiff.SetField(TiffTag.SUBFILETYPE, TiffFileType.PAGE);
                        tiff.SetField(TiffTag.PAGENUMBER, outPageNumber, count);

                        FlipRBChannels(imageData, image.Width, image.Height);

                        RotateRGBImage(imageData, image.Width, image.Height);

                        tiff.WriteEncodedStrip(0, imageData, image.Height * image.Width * 3);

                        tiff.WriteDirectory();
                    }
                    outPageNumber++;
                }

                tiff.Flush();
                stream.Flush();
            }
        }
        else
        {
            // LZW, RLE, CCITT3, CCITT4 and non-compressed TIFF, through LibTiff as well (libgdiplus writes no
            // multi-frame TIFF): CCITT pages in black and white (1 is black), the others in colour
            Compression compression = GetTIFFCompression(parameters.TIFFCompression);
            bool bilevel = compression == Compression.CCITTFAX3 || compression == Compression.CCITTFAX4;
            int count = toPageIndex - fromPageIndex + 1;

            using (PdfPageSource tiff = PdfPageSource.ClientOpen("tiff", "w", stream, new StreamAdapter()))
            {
                for (int frame = fromPageIndex; frame <= toPageIndex; frame++)
                {
                    using (Bitmap image = (Bitmap)GetImage(frame, resolution, setWidth, setHeight, parameters))
                    {
                        byte[] imageData = memoryBitmap(image, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        float dpi = parameters.ResolutionOverride > 0 ? parameters.ResolutionOverride : image.HorizontalResolution;

                        tiff.SetField(TiffTag.IMAGEWIDTH, image.Width);
                        tiff.SetField(TiffTag.IMAGELENGTH, image.Height);
                        tiff.SetField(TiffTag.ROWSPERSTRIP, image.Height);
                        tiff.SetField(TiffTag.XRESOLUTION, dpi);
                        tiff.SetField(TiffTag.YRESOLUTION, dpi);
                        tiff.SetField(TiffTag.PLANARCONFIG, CopyState.CONTIG);
                        tiff.SetField(TiffTag.COMPRESSION, compression);
                        tiff.SetField(TiffTag.SUBFILETYPE, TiffFileType.PAGE);
                        tiff.SetField(TiffTag.PAGENUMBER, frame - fromPageIndex, count);

                        int rowLength = imageData.Length / image.Height;
                        if (bilevel)
                        {
                            int packedRow = (image.Width + 7) / 8;
                            byte[] bits = new byte[packedRow * image.Height];
                            for (int y = 0; y < image.Height; y++)
                                for (int x = 0; x < image.Width; x++)
                                {
                                    int at = y * rowLength + x * 3;
                                    if (imageData[at] * 114 + imageData[at + 1] * 587 + imageData[at + 2] * 299 < 128000)
                                        bits[y * packedRow + x / 8] |= (byte)(0x80 >> (x % 8));
                                }
                            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                            tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
                            tiff.SetField(TiffTag.PHOTOMETRIC, TiffPhotometric.MINISWHITE);
                            tiff.WriteEncodedStrip(0, bits, bits.Length);
                        }
                        else
                        {
                            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                            tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                            tiff.SetField(TiffTag.PHOTOMETRIC, TiffPhotometric.RGB);
                            FlipRBChannels(imageData, image.Width, image.Height);
                            RotateRGBImage(imageData, image.Width, image.Height);
                            tiff.WriteEncodedStrip(0, imageData, image.Height * image.Width * 3);
                        }
                        tiff.WriteDirectory();
                    }
                }

                tiff.Flush();
                stream.Flush();
            }
        }
    }

    #region Helper Method - for JPEG TIFF

    private static byte[] memoryBitmap(System.Drawing.Bitmap image, System.Drawing.Imaging.PixelFormat format)
    {
        Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
        byte[] data;
        try
        {
            BitmapData bmpData = image.LockBits(rect, ImageLockMode.ReadWrite, format);

            data = new byte[bmpData.Stride * bmpData.Height];
            System.Runtime.InteropServices.Marshal.Copy(bmpData.Scan0, data, 0, data.Length);

            image.UnlockBits(bmpData);
        }
        catch
        {
            return null;
        }
        return data;
    }

    private static void FlipRBChannels(byte[] dat, int datWidth, int datHeight)
    {
        int rowLen = dat.Length / datHeight;

        for (int y = 0; y < datHeight; y++)
        {
            int x = y * rowLen;
            int xstop = x + datWidth * 3;
            for (; x < xstop; x += 3)
            {
                byte temp = dat[x + 2];
                dat[x + 2] = dat[x];
                dat[x] = temp;
            }
        }
    }

    private static void RotateRGBImage(byte[] dat, int datWidth, int datHeight)
    {
        int rowLen = dat.Length / datHeight;
        int effectiveWidth = datWidth * 3;
        for (int y = 1; y < datHeight; y++)
        {
            System.Buffer.BlockCopy(dat, y * rowLen, dat, y * effectiveWidth, effectiveWidth);
        }
    }
    #endregion

    #region Helper Method - Get TIFF Compression mode

    private Compression GetTIFFCompression(Bytescout.PDFRenderer.TIFFCompression compressionMode)
    {
        switch (compressionMode)
        {
            case Bytescout.PDFRenderer.TIFFCompression.None:
                return Compression.NONE;
            case Bytescout.PDFRenderer.TIFFCompression.LZW:
                return Compression.LZW;
            case Bytescout.PDFRenderer.TIFFCompression.CCITT3:
                return Compression.CCITTFAX3;
            case Bytescout.PDFRenderer.TIFFCompression.CCITT4:
                return Compression.CCITTFAX4;
            case Bytescout.PDFRenderer.TIFFCompression.RLE:
                return Compression.PACKBITS;
            default:
                return Compression.LZW;
        }
    }
    #endregion
    #endregion

    private void cancelHandler(double per, ref bool flag)
    {
        OnProgress(ProcessStage.Cancel, per, ref flag);
    }
}
