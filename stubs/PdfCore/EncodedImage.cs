// Stand-in for the PDF SDK writer's image (EncodedImage): a picture encoded for a page, as PNG (lossless, with
// its transparency) or as JPEG at a quality; PDFsharp reads it back when it is drawn.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;

internal sealed class EncodedImage
{
    private readonly byte[] data;

    internal EncodedImage(Image image) : this(image, ImageCompression.Flate, 100)
    {
    }

    internal EncodedImage(Image image, ImageCompression compression, int quality)
    {
        using (var stream = new MemoryStream())
        {
            if (compression == ImageCompression.Jpeg)
            {
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(stream, ImageCodecInfo.GetImageEncoders().First(codec => codec.MimeType == "image/jpeg"), parameters);
            }
            else
            {
                image.Save(stream, ImageFormat.Png);
            }
            data = stream.ToArray();
        }
    }

    internal XImage ToXImage()
    {
        return XImage.FromStream(new MemoryStream(data));
    }
}
