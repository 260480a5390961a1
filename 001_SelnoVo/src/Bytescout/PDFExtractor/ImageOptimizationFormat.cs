/*
 * Declares three image optimization formats with implicit values 0, 1 and 2.
 */
namespace Bytescout.PDFExtractor
{
    public enum ImageOptimizationFormat
    {
        /// <summary>
        /// JPEG is value 0, so it is the enum's default.
        /// </summary>
        JPEG,  
        Fax,   
        Flate, 
    }
}
