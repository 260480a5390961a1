using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
namespace Bytescout.PDFRenderer
{
    /// <summary>Specifies various rendering options</summary>
    internal class RenderingOptions : RenderingOptionsBase
    {
		
		#region Protected/Private/Internal fields

		private GraphicsTransformationQuality _textSmoothingMode = GraphicsTransformationQuality.HighQuality;
		private GraphicsTransformationQuality _vectorSmoothingMode = GraphicsTransformationQuality.HighQuality;
		private GraphicsTransformationQuality _imageInterpolationMode = GraphicsTransformationQuality.HighQuality;
		private bool _renderTextObjects = true;
		private bool _renderVectorObjects = true;
		private bool _renderImageObjects = true;
		private bool _renderCurveVectorObjects = true;
		private bool _preferSystemFonts = false;
		private int _jpegQuality = 80;
		private TIFFCompression _tiffCompression = TIFFCompression.LZW;
		private RotateFlipType _rotateFlipType = Bytescout.PDFRenderer.RotateFlipType.Rotate180FlipXY;
		private ImageBitsPerPixel _imageBitsPerPixel = ImageBitsPerPixel.BPP24;
		private OneBitConversionAlgorithm _oneBitConversionAlgorithm = OneBitConversionAlgorithm.OtsuThreshold;
		private FontHintingMode _fontHintingMode = FontHintingMode.Default;
		private float _resolutionOverride = 0;
		private bool _nightMode = false;

		#endregion Protected/Private/Internal fields
		
        #region Public properties

        /// <summary>Gets or sets the text smoothing mode. Default value is 'GraphicsTransformationQuality.HighQuality'</summary>
#if !REMOVE_CODE
    [Description("Sets the text smoothing mode.")]
    [Category("Drawing")]
    [DefaultValue(GraphicsTransformationQuality.HighQuality)]
#endif
        public GraphicsTransformationQuality TextSmoothingMode
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _textSmoothingMode; }
            set { _textSmoothingMode = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the vector smoothing mode. Default value is 'GraphicsTransformationQuality.HighQuality'</summary>
        #if !REMOVE_CODE
    [Description("Sets the vector smoothing mode.")]
    [Category("Drawing")]
    [DefaultValue(GraphicsTransformationQuality.HighQuality)]
        #endif
        
        public GraphicsTransformationQuality VectorSmoothingMode
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _vectorSmoothingMode; }
            set { _vectorSmoothingMode = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the image interpolation mode. Default value is 'GraphicsTransformationQuality.HighQuality'</summary>
#if !REMOVE_CODE
    [Description("Sets the image interpolation mode.")]
    [Category("Drawing")]
    [DefaultValue(GraphicsTransformationQuality.HighQuality)]
#endif
        public GraphicsTransformationQuality ImageInterpolationMode
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _imageInterpolationMode; }
            set { _imageInterpolationMode = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets whether to render text objects. Default value is 'true'</summary>
        #if !REMOVE_CODE
    [Description("Sets whether to render text objects.")]
    [Category("Drawing")]
    [DefaultValue(true)]
        #endif
        public bool RenderTextObjects
        {
            get { return _renderTextObjects; }
            set { _renderTextObjects = value; }
        }

        /// <summary>Gets or sets whether to render vector objects. Default value is 'true'</summary>
        #if !REMOVE_CODE
    [Description("Sets whether to render vector objects.")]
    [Category("Drawing")]
    [DefaultValue(true)]
        #endif
        public bool RenderVectorObjects
        {
            get { return _renderVectorObjects; }
            set { _renderVectorObjects = value; }
        }

        /// <summary>Gets or sets whether to render image objects. Default value is 'true'</summary>
#if !REMOVE_CODE
    [Description("Sets whether to render image objects.")]
    [Category("Drawing")]
    [DefaultValue(true)]
#endif
        public bool RenderImageObjects
        {
            get { return _renderImageObjects; }
            set { _renderImageObjects = value; }
        }

        /// <summary>Gets or sets whether to render curve vector objects. Default value is 'true'. Set 'false' if you need to hide curves but keep straight lines.</summary>
#if !REMOVE_CODE
    [Description("Sets whether to render curve vector objects. Set 'false' if you need to hide curves but keep straight lines.")]
    [Category("Drawing")]
    [DefaultValue(true)]
#endif
        public bool RenderCurveVectorObjects
        {
            get { return _renderCurveVectorObjects; }
            set { _renderCurveVectorObjects = value; }
        }

        /// <summary>Gets or sets whether to prefer the system's fonts when rendering input PDF documents with embedded fonts. Default value is 'false'</summary>
        [Obsolete]
#pragma warning disable CS0618 // Type or member is obsolete
        [Browsable(false)]
        public bool PreferSystemFonts
        {
            get { return _preferSystemFonts; }
            set { _preferSystemFonts = value; }
        }
#pragma warning restore CS0618 // Type or member is obsolete

        /// <summary>Gets or sets the quality of output JPEG images. Value should be in range between 0 (lowest) and 100 (highest). Default value is '80'</summary>
#if !REMOVE_CODE
    [Description("Sets the quality of output JPEG images.")]
    [Category("Output")]
    [DefaultValue(80)]
#endif
        public int JPEGQuality
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _jpegQuality; }
            set { _jpegQuality = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the compression type of output TIFF images. Default value is 'TIFFCompression.LZW'</summary>
#if !REMOVE_CODE
    [Description("Sets the compression type of output TIFF images.")]
    [Category("Output")]
    [DefaultValue(TIFFCompression.LZW)]
#endif
        public TIFFCompression TIFFCompression
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _tiffCompression; }
            set { _tiffCompression = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the rotation of output image. Default value is 'RotateFlipType.Rotate180FlipXY' which means that such images will not be rotated</summary>
#if !REMOVE_CODE
    [Description("Sets the rotation of output image.")]
    [Category("Output")]
    [DefaultValue(RotateFlipType.Rotate180FlipXY)]
#endif
        public RotateFlipType RotateFlipType
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _rotateFlipType; }
            set { _rotateFlipType = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets output images pixel format (bits per pixel). Default value is 'ImageBitsPerPixel.BPP24'</summary>
#if !REMOVE_CODE
    [Description("Sets output images pixel format (bits per pixel).")]
    [Category("Output")]
    [DefaultValue(ImageBitsPerPixel.BPP24)]
#endif
        public ImageBitsPerPixel ImageBitsPerPixel
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _imageBitsPerPixel; }
            set { _imageBitsPerPixel = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the algorithm to use for conversion to 1-bit (black and white) image. Default value is 'OneBitConversionAlgorithm.OtsuThreshold'</summary>
        #if !REMOVE_CODE
    [Description("The algorithm to use for conversion to 1-bit (black and white) image.")]
    [Category("Output")]
    [DefaultValue(OneBitConversionAlgorithm.OtsuThreshold)]
        #endif
        
        public OneBitConversionAlgorithm OneBitConversionAlgorithm
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _oneBitConversionAlgorithm; }
            set { _oneBitConversionAlgorithm = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the font hinting mode. Default value is 'FontHintingMode.Default'</summary>
        #if !REMOVE_CODE
    [Description("Sets the font hinting mode. Affects the appearance of small fonts.")]
    [Category("Drawing")]
    [DefaultValue(FontHintingMode.Default)]
        #endif
        
        public FontHintingMode FontHintingMode
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _fontHintingMode; }
            set { _fontHintingMode = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets the resolution of the output image in DPI. If not specified, resolution is set based on the PDF page size. Use this property if you need to override the resolution field of the generated image.</summary>
        #if !REMOVE_CODE
    [Description("se this property if you need to override the resolution field of the generated image.")]
    [Category("Output")]
    [DefaultValue(0f)]
        #endif
        public float ResolutionOverride
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _resolutionOverride; }
            set { _resolutionOverride = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>Gets or sets whether the 'Night Mode' is enabled. In the night mode document is rendered with black background, black text becomes white, images are dimmed.</summary>
        #if !REMOVE_CODE
    [Description("Gets or sets whether the 'Night Mode' is enabled. In the night mode document is rendered with black background, black text becomes white, images are dimmed.")]
    [Category("Output")]
    [DefaultValue(false)]
        #endif
        public bool NightMode
        {
#pragma warning disable CS0618 // Type or member is obsolete
            get { return _nightMode; }
            set { _nightMode = value; }
#pragma warning restore CS0618 // Type or member is obsolete
        }

        #endregion Public properties

    }
}
