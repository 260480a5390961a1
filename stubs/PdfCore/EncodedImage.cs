// Stand-in for the PDF SDK writer's image: a picture encoded for a PDF page, as PNG (lossless) or JPEG of a
// quality (0 to 100).
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

internal sealed class EncodedImage
{
    internal EncodedImage(Image image) : this(image, ImageCompression.Flate, 100)
    {
    }

    internal EncodedImage(Image image, ImageCompression compression, int quality)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            if (compression == ImageCompression.Jpeg)
            {
                ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(stream, codec, parameters);
            }
            else
            {
                image.Save(stream, ImageFormat.Png);
            }
            Data = stream.ToArray();
        }
    }

    // an encoded picture as it stands (PNG, JPEG, ...)
    internal EncodedImage(Stream stream)
    {
        using (MemoryStream copy = new MemoryStream())
        {
            stream.CopyTo(copy);
            Data = copy.ToArray();
        }
    }

    internal byte[] Data { get; }
}
