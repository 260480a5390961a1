/*
 * Stamps one or more raster images onto a range of pages of a PDF and writes the result to another
 * file or stream; it can also count a PDF's pages. Path-based overloads check that the source file
 * exists, open the source for reading and the destination for creation, then pass both streams on.
 * Overloads that take image file names load each file into an Image first. Every placing path ends
 * in PlaceImagesCore, which checks the licence state held in the shared settings object, validates
 * the arguments, loads the PDF, draws the images on each page in the range and saves. The
 * PasswordRequested event is raised only by CountPages, when the PDF stream is encrypted.
 */
using System;

using System.IO;




using System.Drawing;



using System.Windows.Forms;

using System.Threading;
using System.Linq;



using System.Reflection;
using System.Reflection.Emit;

using System.Collections.Generic;

using System.Xml.Linq;



using System.Web;

internal class MultiPageImageWriter : WriterBase, System.IDisposable
{
    /// <summary>
    /// Backing delegate for PasswordRequested. The event accessors below update it atomically, and
    /// CountPages reads it to decide whether a password can be asked for.
    /// </summary>
    private PasswordRequestHandler passwordRequested;
    private bool transparentBackground;
    public event PasswordRequestHandler PasswordRequested
    {
        add
        {
            // Lock-free add: read the current delegate, build the combined one, and publish it
            // only if the field still holds what was read. If another thread changed the field in
            // between, CompareExchange returns the newer value and the loop retries with it, so no
            // concurrent subscription is lost.
            var localHandler = passwordRequested;
            while(true)
            {
                var comparedHandler = localHandler;
                var combinedHandler = (PasswordRequestHandler)System.Delegate.Combine(comparedHandler, value);
                localHandler = System.Threading.Interlocked.CompareExchange(ref passwordRequested, combinedHandler, comparedHandler);
                // CompareExchange returns the value it found, so equality means the swap took
                // place.
                if(localHandler == comparedHandler)
                {
                    break;
                }
            }
        }

        remove
        {
            // Same retry loop for removal. Delegate.Remove returns the list unchanged when the
            // handler was never subscribed, so that case ends after one swap.
            var localHandler = passwordRequested;
            while(true)
            {
                var comparedHandler = localHandler;
                var removedHandler = (PasswordRequestHandler)System.Delegate.Remove(comparedHandler, value);
                localHandler = System.Threading.Interlocked.CompareExchange(ref passwordRequested, removedHandler, comparedHandler);
                if(localHandler == comparedHandler)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Holds the licence name and key and produces the licence info. PlaceImagesCore checks its
    /// IsRestricted and FeatureEnabled flags before doing any work.
    /// </summary>
    internal DiffSettings settings = new DiffSettings();

    private bool isEnabled = true;

    public MultiPageImageWriter()
    {

    }

    /// <summary>
    /// Stores both credentials in settings through the property setters below; nothing is validated
    /// here.
    /// </summary>
    public MultiPageImageWriter(string username, string apiKey)
    {
        this.LicenseName = username;
        this.LicenseKey = apiKey;
    }

    public void Dispose()
    {

    }

    /// <summary>
    /// Pass-through to settings.Name, with no copy kept in this class; LicenseKey works the same
    /// way with settings.Key.
    /// </summary>
    public string LicenseName {
      get { return this.settings.Name; }
      set { this.settings.Name = value; }
    }


    public string LicenseKey {
      get { return this.settings.Key; }
      set { this.settings.Key = value; }
    }


    /// <summary>
    /// Read from the executing assembly's identity, so it reports the version of the assembly this
    /// class is compiled into.
    /// </summary>
    public string AssemblyVersion
    {
      get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    }


    /// <summary>
    /// Recomputed by settings.GetLicenseInfo on every read.
    /// </summary>
    public DocumentInfo2 Status {
      get { return this.settings.GetLicenseInfo(); }
    }

    public bool IsEnabled
    {
        get { return this.isEnabled; }
        set { this.isEnabled = value; }
    }

    /// <summary>
    /// When true, PlaceImagesCore makes the top-left pixel's colour transparent in each image
    /// before drawing it.
    /// </summary>
    public bool TransparentBackground
    {
        get { return this.transparentBackground; }
        set { this.transparentBackground = value; }
    }

    public int CountPages(string sourcePDF)
    {
        // A missing file is reported as ArgumentException before anything is opened; the actual
        // counting happens in the stream overload.
        if(!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¤¥¥¦¦¥¨¦§¥§©¥©¦¨¨¤©¦¥¦¨£§§¨§©©¥¦££¢ ¢£©¨¦§¤ ¦¤¦£ ¡¨¤§¥¢¥¢¡£§¡¤ §©", 58894), StringDecoder.Lookup("¤¤¥¤¦§¡¥¨§¡¦£©¦¢©¦©¥¢£¨¢¤¦£¢£|¡¥¡¦¨¦¢£¤¢£¦£©¢£¤¦¡§¥¢¦¦§¦¡§£¤¤¦¡¡£¨¥§¦§§¨¡¦¡¤£¦© ¡£¥¦¡§§§£©¨¡£¢¤ ¤£¡ ¦¨¤¡", 61348));
        }


        // The stream opened here is disposed in the finally block, whether counting succeeds or
        // throws.
        System.IO.Stream pdfSource = System.IO.File.OpenRead(sourcePDF);

        try
        {
            return this.CountPages(pdfSource);
        }
        finally
        {
            if (pdfSource != null)
                pdfSource.Dispose();
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public int CountPages(System.IO.Stream source)
    {
        // A null stream is rejected before any parsing is attempted.
        if (source == null)
        {
            throw new System.ArgumentException(StringDecoder.Lookup("   (- ¥¤&0..  5.!  **  9-- 16 9.¥67¥¢¡£¡¨ ¤¦ ¡¦£¡ ¥¨£¦¦£©¦¨¥¨ ¨¥§© £¨§ ¨£¡¢£¡¥§¡¨ ¤©¥¦¨¢£©¢¡¤© £¤&0..  5.!  #-6'- #-'¢£$1  05233¨¢©©¥©£¢£¢¤¨¥§¤¡¥¦¤ §§¢ §£¢¢", 63207), StringDecoder.Lookup("6 $$5%( .$1 2#03$/ #/&6##! 6#'! &/#/!'' %6 '% '4(54**145+!%%-4'5!5 (/'(!./!-&/'#$4# -#'('$( &%''-' !./¨¤£¦¡§©£¤§¢¨ ©£¥§ ¡¦§£¨¡ ©§§¦©©¨££¡ £¢£¡ ©¥£¦¢¡¡¥¨£¦ ©¢¡¨£¡¡§¤£¡©§", 57911));
        }

        PdfDocument3 document = null;
        try
        {
            try
            {
                document = new PdfDocument3(source);
            }
            catch (EncryptedStreamException)
            {
                // An encrypted PDF is opened a second time only when a PasswordRequested handler
                // is subscribed. The handler receives this writer, a prompt string and the
                // password by ref, which starts empty, and whatever value it leaves there is used
                // for the second open.
                string password = string.Empty, userPassword = password;
                if(this.passwordRequested != null) 
                {
                  this.passwordRequested(this, ", * '$!!#,)'& . %1* &( $- .$0¥ +1, )/' %. &-/ %& -", ref userPassword);
                  // This second open runs inside a catch block, so anything it throws, such as for
                  // a wrong password, is not caught by the sibling catch below and propagates to
                  // the caller.
                  document = new PdfDocument3(source, userPassword);
                }
            }
            catch (InvalidFormatException)
            {
                // Malformed content surfaces as PdfParseException rather than
                // InvalidFormatException; the original exception is not attached as an inner
                // exception.
                throw new PdfParseException(StringDecoder.Lookup("41 1-)67 /¥46+ #-/41 7", 63097));
            }
            // The document is null here only in the encrypted case with no subscribed handler.
            if (document == null)
            {
                throw new NullDocumentException(StringDecoder.Lookup("5%!  )75  05%,    5!%5  )4-    9(! &39 5!   70)+9--((&3 $75( &974$ 7-)!23  39¬,,-*,)&*0¨¬%05*#¨¡¥¤££¡¢¤¢¨£¥¥§©¡¢©¡¥¤¢¡©¢%!*,(&-&¨$¨¢§¤§¦¥¢£§©¥¢¥ ¡¢%,%)!¬¬", 60343));
            }

            // The count is read before the finally block disposes the document.
            return document.Pages.Count;
        }
        finally
        {
            // Null-conditional because construction may have failed before the document was
            // assigned.
            document?.Dispose();
        }
    }

#region Source files

    /// <summary>
    /// All eight path overloads share this pattern. The existence check gives ArgumentException for
    /// a missing source. FileMode.Create creates the destination, or truncates an existing one,
    /// before any PDF work starts, so a later failure leaves it empty or incomplete. Only
    /// IOException is wrapped, into ExtractionException with the original as the inner exception;
    /// other exceptions pass through unchanged.
    /// </summary>
    public void PlaceImages(string sourcePDF, string destPDF, string sourceImage, PointF location, int firstpage, int lastpage)
    {
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("§¦¤¡¨¨¦¤¢¤¢¡¤£¤¥§¥¨¤©¦¢§£¦¦£¥¥£¨£¥¢£¤¦¡§§£ ¥ ¢¥ ¢¡¥£§¤ ¢¨¨¨ ¨¦ ¡¨¤¤¡ ©¤¥¤¢§©§¤¤¥¢£", 58555), StringDecoder.Lookup("¥¥¥¡£££¥¡¡¥¡¥¥£¥¦¢¢¦£¥¢¡££¦¤¢¦¥¡¨£¤¡£¤¢§¤§©¨ ¥£¤¥¤¦È£¨¦¨££§£    £¨©¡ ¥¡££§ ££§ ¥¤¤ §£©£¡¥¨¦ §§£¢££¡¥ £££", 59196));
        }


        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImage, location, firstpage, lastpage);
                }
            }
         }
         catch(System.IO.IOException ex)
         {
             throw new ExtractionException(StringDecoder.Lookup("   &%,- %( )'1!++' , '. (+++% .,  %'%###,+¨ -  .'  ,-)&.#¨,.* - &10  (#/))0.!+' ¡¨.,!+' )%*£¤¨¤¥£¤¢¨¨ ¢£¨¥§© ¦¦¦¨¥£¥¦¤£¤©§£££¢¥£¦¢¨¡¢¨ § ¨¦££¡¦¤¦¢§ ¤¥(, ', (%)%&  %,¨(1 )', #,)¨ ,!,.", 60153), (System.Exception)ex);
         }
    }

    /// <summary>
    /// The arrays are forwarded as they are; their lengths are compared with each other only in
    /// PlaceImagesCore.
    /// </summary>
    public void PlaceImages(string sourcePDF, string destPDF, string[] sourceImages, PointF[] locations, int firstpage, int lastpage)
    {
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¡¢¢¦¡§¤ ¢¡£¤¤¥§¦¢ ¤¡£¡¥¤£¡¤¦£¢¦¥£¤§¡§¡§£¨£¤¢ ¦¤§%¨,((&%4¤-*/.ª¬¨©¨© ¨¡§§ ¢  ¦¤¥¤¡¤£ ¢ ¢¢ª²", 59996), StringDecoder.Lookup("©¡¤¤ §¤ ¨£ §£¡ § ¦£¦¢ ¨¢¤¢¢© ¢§¥©¤£££¤¦¤£¤¢¤£  ¢ ©¡© ¨¤¡¤ ¢§ ¡§¡¦ ¨ ¥¤¢ £§ ¤¤§¤ ¤¢ ¢¤¡§ §¤ ¨£¨ ¦¦£ £¤¢ ¢£", 58040));
        }


        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImages, locations, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup(")", 57953), (System.Exception)ex);
        }
    }

    /// <summary>
    /// ComVisible(false) keeps this overload out of the COM-exposed surface; overloads without the
    /// attribute are not affected by it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(string sourcePDF, string destPDF, string sourceImage, RectangleF r, int firstpage, int lastpage)
    {
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¥¢¤¤¡¢¡¢¥¡¨£¨¢¢¡¨§ ¢¦¢¡¡ ¨£¦¡¥¤¤©¦ £¨¢¨¥¤¤ ¥¤¥¥¤£¦¤£¢££¨¨£¢¢¡£¥¥? : ??", 57737), StringDecoder.Lookup("!! ¡¡%$ %#    $ ## ' #%$! %$ !¦¦    &     & % ¨   $¨ ¨£ %¨##) ! #» » ¢  ¤ ££%$$#% ¦ %£ ##$  #$¦ ¤ £&£$¥ %!- ||%£$)", 57380));
        }


        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImage, r, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("¢¢§¥¢¢ ¥§ ¤¨££¡¤¥¦£¦£¡¤¢¢£¥¤£¤¨¢£ ¨£¦£ ££ §£¢£¦¨£¤§¤£ £¤¡¡¢£¥¡¤", 60814), (System.Exception)ex);
        }
    }

    /// <summary>
    /// Rectangles give each image an explicit position and size, instead of only a position.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(string sourcePDF, string destPDF, string[] sourceImages, RectangleF[] rectangles, int firstpage, int lastpage)
    {
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¥¢££ ¡¢¡ ¡ ¨¨¡¨£ £¨¡¢¡ ¨¥§¤§¡§¦¨¤¨¡£¥£¡¤¤¡£ £ ¤£¥¥¤¡¦ @,´+%- 0", 58776), StringDecoder.Lookup("*%$%  #!  %+#///  -## /!  .+*%/*files,& 1ýÇÈ|$|", 62619));
        }


        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImages, rectangles, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("%(//&)',%/,&.%-£ª©££ ¢¡ £ /%1.,.¡ ¨¡¥£ ¡.( ,(22', !,.&¦¦¦¦#¡,¡£ ,+ ¡££¥¨£ £¥£ £¡ ¥£¢¥¡¥¥¡££¥£¡ ¨¡    ¨¡  ¢ ¡£¨¨ ¥¡.", 63390), (System.Exception)ex);
        }
    }
#endregion

#region Source Images for watermarking
/// <summary>
    /// Adds watermarks to the PDF document.
    /// </summary>
    /// <param name="sourcePDF">Filename of the source PDF document</param>
    /// <param name="destPDF">Filename of the PDF document to save with watermarks</param>
    /// <param name="sourceImage">Image to use as watermark</param>
    /// <param name="location">Location to place the watermark.</param>
    /// <param name="firstpage">The first page to apply the watermark to.</param>
    /// <param name="lastpage">The last page to apply the watermark to.</param>
    public void PlaceImages(string sourcePDF, string destPDF, Image sourceImage, PointF location, int firstpage, int lastpage)
    {
        // The caller keeps ownership of the Image and must dispose it. When TransparentBackground
        // is set, the image object passed in is modified.
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("##$&%&(&¨%$(&$% $'¤($& #(££ £!¤(¤(%) ¥$¢(¥$(¢£ & ¢¦¥)) *«,, -»ÏÈ|", 63035), StringDecoder.Lookup("+,,,«¨¨«¬+¬,-¢,¥,«+,©«,¬¬«,,³¼ª¯ª¥ ª¥¨,¬+«¬¨ ¤ ¬©¨ ¤¥ ©¥ ª¤¨¬¬«¬ ª¤«¬«¬,«¬«¬¬,¬¨+»ÅÅÆÇ", 61666));
        }

        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImage, location, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 63185), (System.Exception)ex);
        }
    }

    /// <summary>
    /// Each image is matched to the location with the same index.
    /// </summary>
    public void PlaceImages(string sourcePDF, string destPDF, Image[] sourceImages, PointF[] locations, int firstpage, int lastpage)
    {
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("­¬¬ ®¯°²¨®¬®10«£ «¡ ®­¨¬°®®­¯¨¬ª­¯¯­¬¬£­¬­¯¬¨» §³¯+³´°%µ¶´µ¯³³³µ°±µ¶´¶¶¯µ±³¯¯©¯¶¯³¯¡³¯³°¯¯¥", 58308), StringDecoder.Lookup("¯¯¯±µµ²²µ¯·¯¯°±°¯Œ±¯±³µµ°­¯°±¯µ¯°°±°¯µ´¶¯°¯³¯¯¯³³´¯©» => | }& ){('", 61446));
        }

        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImages, locations, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("³²³¯µ·´]1¤¨§©(­¦;4¯¯§¨¤¥¥¦¯¡¯¨¦¦¨§§¦¨¥¦|¨¨¨©©ª%%§­654¯¨©", 58294), (System.Exception)ex);
        }
    }

    /// <summary>
    /// Adds watermarks to the PDF document.
    /// </summary>
    /// <param name="sourcePDF">Filename of the source PDF document</param>
    /// <param name="destPDF">Filename to save watermarked PDF document as</param>
    /// <param name="sourceImage">Image to be used as a watermark</param>
    /// <param name="r">Destination Rectangle.</param>
    /// <param name="firstpage">The first page to apply the watermark to.</param>
    /// <param name="lastpage">The last page to apply the watermark to.</param>
    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(string sourcePDF, string destPDF, Image sourceImage, RectangleF r, int firstpage, int lastpage)
    {
        // The rectangle sets both the position and the drawn size of the image.
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¡¨££¦¦©¥   ¦¦¡¨£¥¥£¦¡ ¡£¡ ¤£££ ² ¦¦¥§¡ §¯  ¤|00,-³®06", 59445), StringDecoder.Lookup("0- ´² /,» - 1º¬³ ·³  » .. ²» , ¥¨ ª¤ ± § ¨¥§ ¡¢ ¬´ª§§´¸¼¼ª³³³³¤¥¡£®,¾»¿¨¼££¢", 57819));
        }

        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImage, r, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 63167), (System.Exception)ex);
        }
    }

    /// <summary>
    /// Adds watermarks to the PDF document.
    /// </summary>
    /// <param name="sourcePDF">Filename of the source PDF document</param>
    /// <param name="destPDF">Filename to save watermarked PDF document as</param>
    /// <param name="sourceImages">Images to be used as watermarks</param>
    /// <param name="rectangles">Destination Rectangles.</param>
    /// <param name="firstpage">The first page to apply the watermark to.</param>
    /// <param name="lastpage">The last page to apply the watermark to.</param>
    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(string sourcePDF, string destPDF, Image[] sourceImages, RectangleF[] rectangles, int firstpage, int lastpage)
    {
        // Images and rectangles are paired by index, and their counts must match.
        if (!System.IO.File.Exists(sourcePDF))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¥¨¦¦¬¥¬³¥´§¦¡³§³ ª´³º³33¥³¥¡£……¡ °³¶¶¸o£¤¥._`¤» ", 58181), StringDecoder.Lookup("", 59789));
        }

        try
        {
            using (System.IO.FileStream fs = System.IO.File.OpenRead(sourcePDF))
            {
                using (System.IO.FileStream output = new System.IO.FileStream(destPDF, System.IO.FileMode.Create))
                {
                    PlaceImages(fs, output, sourceImages, rectangles, firstpage, lastpage);
                }
            }
        }
        catch (System.IO.IOException ex)
        {
            throw new ExtractionException(StringDecoder.Lookup("¥³¤¡¥¦¦¦·´µ·+¡¨«¬²¡£¡´´µ£­³|0}||!..±¬±31³³³³³", 63390), (System.Exception)ex);
        }
    }
#endregion 

    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, string sourceImage, PointF location, int firstpage, int lastpage)
    {
        // A single image and point are wrapped into one-element arrays so the array overload does
        // the work.
        PlaceImages(source, dest, new string[] { sourceImage }, new PointF[] { location }, firstpage, lastpage);
    }

    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, string[] sourceImages, PointF[] locations, int firstpage, int lastpage)
    {
        // Slots stay null until their file is loaded. If opening or decoding a file fails, the
        // finally block skips the files never reached and still releases the ones already loaded.
        Image[] images = new Image[sourceImages.Length];
        try
        {
            for (int i = 0; i < sourceImages.Length; i++)
            {
                // Each file stream is stored in the image's Tag and kept open, because GDI+ needs
                // the stream behind Image.FromStream for the image's lifetime. The stream is
                // closed only in the finally block, after drawing.
                System.IO.FileStream imageStream = System.IO.File.OpenRead(sourceImages[i]);
                images[i] = Image.FromStream(imageStream);
                images[i].Tag = imageStream;
            }

            // Passing locations with null rectangles selects point placement in the core.
            PlaceImagesCore(source, dest, images, locations, null, firstpage, lastpage);
        }
        finally
        {
            foreach (Image image in images)
            {
                if (image != null)
                {
                    // Tag is read before the image is disposed; the image is released first, then
                    // its stream.
                    System.IO.Stream imageStream = (System.IO.Stream)image.Tag;
                    image.Dispose();
                    imageStream?.Dispose();
                }
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, string sourceImage, RectangleF r, int firstpage, int lastpage)
    {
        // Single-rectangle form, wrapped into one-element arrays.
        PlaceImages(source, dest, new string[] { sourceImage }, new RectangleF[] { r }, firstpage, lastpage);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, string[] sourceImages, RectangleF[] rectangles, int firstpage, int lastpage)
    {
        // Same load-then-release scheme as the point variant above, with rectangles passed on
        // instead.
        Image[] images = new Image[sourceImages.Length];
        try
        {
            for (int i = 0; i < sourceImages.Length; i++)
            {
                System.IO.FileStream imageStream = System.IO.File.OpenRead(sourceImages[i]);
                images[i] = Image.FromStream(imageStream);
                images[i].Tag = imageStream;
            }

            // Null locations with non-null rectangles selects sized placement.
            PlaceImagesCore(source, dest, images, null, rectangles, firstpage, lastpage);
        }
        finally
        {
            foreach (Image image in images)
            {
                if (image != null)
                {
                    System.IO.Stream imageStream = (System.IO.Stream)image.Tag;
                    image.Dispose();
                    imageStream?.Dispose();
                }
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, Image sourceImage, PointF location, int firstpage, int lastpage)
    {
        // The Image is not disposed here; ownership stays with the caller.
        PlaceImages(source, dest, new Image[] { sourceImage }, new PointF[] { location }, firstpage, lastpage);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, Image[] sourceImages, PointF[] locations, int firstpage, int lastpage)
    {
        // Forwards directly, with no loading or disposal of images.
        PlaceImagesCore(source, dest, sourceImages, locations, null, firstpage, lastpage);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, Image sourceImage, RectangleF r, int firstpage, int lastpage)
    {
        PlaceImages(source, dest, new Image[] { sourceImage }, new RectangleF[] { r }, firstpage, lastpage);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void PlaceImages(System.IO.Stream source, System.IO.Stream dest, Image[] sourceImages, RectangleF[] rectangles, int firstpage, int lastpage)
    {
        PlaceImagesCore(source, dest, sourceImages, null, rectangles, firstpage, lastpage);
    }

    /// <summary>
    /// Gets the size of an image in points
    /// </summary>
    /// <param name="path">The path of the image</param>
    /// <returns>The image size in points</returns>
    public SizeF GetImageSize(string path)
    {
        // The stream and the image are both released once the size has been computed.
        using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
        {
            using (Image img = Image.FromStream(fs))
            {
                return this.GetImageSize(img);
            }
        }
    }

    /// <summary>
    /// Gets the size of an image in points
    /// </summary>
    /// <param name="img">The image to get the size of in points</param>
    /// <returns>The image size in points</returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public SizeF GetImageSize(Image img)
    {
        // Pixels divided by dots per inch give inches, and inches times 72 give points. For
        // example, a 300×150 pixel image at 150 dpi in both directions is 2×1 inches, which is
        // 144×72 points.
        return new SizeF(img.Width / img.HorizontalResolution * 72.0f, img.Height / img.VerticalResolution * 72.0f);
    }

    private void PlaceImagesCore(System.IO.Stream source, System.IO.Stream dest, System.Drawing.Image[] sourceImages, PointF[] locations, RectangleF[] suppRectangles, int first, int last)
    {
        // The licence gate runs first, so a restricted setup without the feature enabled is
        // rejected before the arguments are checked or the source is read.
        if (this.settings.IsRestricted && !this.settings.FeatureEnabled)
        {
            throw new ExtractionException(StringDecoder.Lookup("¦¦¦¦¥¦¨¦£ ¦¥¦¨£¢¦£¤¦¦¥¤¨¨¥¦¦¦¨£§¦¦£££¥¦¦¨¦¨£¨¥¤¦¦£ §¨§¦¦¦££¦¦¦¦¦¦¦¦§¨¦£¦¦¦¦¨¥£¨¦¦§ ¨§¦¦§¨§¦§§¦¥¤£¦¥¥¦§¦¦¦¨ ¦¤¤¦¡§£¨¨¨-!'(%$-&²´µÏÉÆ|||", 62806));
        }

        if (source == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Lookup(" ~21- 4  4.2004@ 0-   2 2000 5253 9/=", 57345));
        }


        if (dest == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Lookup("1 3\" +* #,-,\".#, # 00, # & # ,$    & & % $ & $-! ##,-$-%,', -#$!%', \"-!/.··", 61365));
        }

        // The source must be readable and the destination writable; these checks are made before
        // the PDF is parsed.
        if (!source.CanRead)
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¦¨££¤¤¤¦§¤©§¤¦¨§£¢¤££¨¤«¨¥¤¨¥¤¨§¤§§¥¨¥¥¢¦§£¦©©¦¥¨¤¨ ¨¨£¤¡¦§£¥¢£§¨¦¡¤§©¨¡¥£¨¥¤¡¤£ £¢", 63184), StringDecoder.Lookup("}!&)%.(#+¨-3/ 7.! !2-2! »#######± «¨³%,1'´(%(%#///!%(**##!-¡  ³±·³¯°¯¯·³È.+!,%,%(+¨£%%.", 57345));
        }


        if (!dest.CanWrite)
        {
            throw new System.ArgumentException(StringDecoder.Lookup("¦§§§¤¢£!%!-»!/) '-32³´¹¸ ¯»²((¥¢£¨§¦¢§¥ ¥¢¦¦¤ § £¢¤¥¤¡¢£¥£¡¢¤ ¤££¤¨¦£¤¤¦¤¤¡¤ ¥ ¡, ¡° ²¢³38!(¥£, ¡£¥§¨ ¯³³³³", 59871), StringDecoder.Lookup("»)+'%! *,/.-·- -³,.²³ ´#%)%(,,- ³¤¦¥¦§Ê¦¦¦¦¨¥£§¦¦¦¨© ¥ ¦ ¦§¢¢¦£ ¦¤¥§¨ ¥£¦¡", 61365));
        }


        if (sourceImages == null)
        {
            throw new System.ArgumentNullException(StringDecoder.Lookup("£¤¢¥©¥¡¢§ ¨£¥¤¡¨¨£ ¡¨ ¡ ¢ ¦¡¨¦¡¨ ¥¡¨ ¡ £¨   ¡ ", 63095));
        }


        // At least one placement array is required. If both are given, both lengths are checked,
        // but the locations are the ones used when drawing.
        if (locations == null && suppRectangles == null)
        {
            throw new System.ArgumentNullException();
        }


        // Each non-null array must have exactly one entry per image; for example, 3 images with 2
        // locations throws.
        if ((locations != null && sourceImages.Length != locations.Length) || (suppRectangles != null && sourceImages.Length != suppRectangles.Length))
        {
            throw new System.ArgumentException(StringDecoder.Lookup("«¬¢¡¤¡¡§¦ ¦¦£¢¡ ¢££¡¡¨¥¤¤¡¦¨¨§¨¥¢ ¤§¥¦ ¤¤£¡¥¢¤¡¦¥§¡£¡¨£¤£¥£¡ ¨¥¦¥¡££¡¡¨¤¢£¦ £¤» ³³¡±¯±·³´¡¡¡¡¡¡¡¡¡¡¡", 60510));
        }

        // The whole PDF is loaded from source. No password request is made here, so encrypted
        // input fails with whatever the constructor throws.
        PdfDocument3 document = new PdfDocument3(source);
        int pageCount = document.Pages.Count;
        // first must be a valid zero-based page index. For a document with zero pages, pageCount -
        // 1 is -1, so every value of first throws.
        if (first < 0 || first > pageCount - 1)
        {
            throw new System.IndexOutOfRangeException(StringDecoder.Lookup("«¨¥¤¡¨¢ ¦£¢§-¯³¯³³¯³³³³³¯¯¶¯³³³£££  ¡£¦¡§ & ª", 60451));
        }


        // last is either -1, meaning through the final page, or a zero-based index. For example,
        // with 5 pages, first 1 and last -1 stamp pages 1 to 4, which are the second through fifth
        // pages. If first is greater than last, no page is stamped and the document is saved
        // unchanged.
        if (last < -1 || last > pageCount - 1)
        {
            throw new System.IndexOutOfRangeException(StringDecoder.Lookup("    ¡¥¤¢£¥¤¥¡¢  ¢ , »¯±·¯± ¶ ³³³³³³¯³¯³³±³³³³³¯´¯¯³³³³³³³³³£££  ¡£¦¡§ & ª", 60451));
        }

        // first has already been checked to be non-negative, so startPage equals first.
        int startPage = first < 0 ? 0 : first;
        int endPage = last == -1 ? pageCount - 1 : last;
        int k = startPage;
        while (k <= endPage)
        {
            PdfPage page = document.Pages[k];

            // The graphics state is saved per page, so the rotation transform below applies only
            // to this page's images and is undone by RestoreState.
            page.Canvas.SaveState();
            PageRotation pageOrient = page.Rotation;
            // For rotated pages, the canvas gets a rotation opposite to the page's rotation,
            // paired with a shift by the page's width or height so that the rotated coordinate
            // area lines up with the page again. Unrotated pages, and any other rotation value,
            // keep the plain canvas.
            switch (pageOrient)
            {
            case PageRotation.Rotate90:
                page.Canvas.Rotate(-90.0f);
                page.Canvas.Translate(-page.Size.Height, 0.0f);
                break;
            case PageRotation.Rotate180:
                page.Canvas.Rotate(180.0f);
                page.Canvas.Translate(-page.Size.Width, -page.Size.Height);
                break;
            case PageRotation.Rotate270:
                page.Canvas.Rotate(-270.0f);
                page.Canvas.Translate(0.0f, -page.Size.Width);
                break;
            }


            // Every image is drawn on every page in the range, in array order, so later images
            // paint over earlier ones.
            for (int i = 0; i < sourceImages.Length; i++)
            {
                // A null entry is found only when the loop reaches it on the first page processed.
                // Images before it are already drawn on the in-memory document, but nothing has
                // been saved yet.
                if (sourceImages[i] == null)
                {
                    throw new System.ArgumentNullException(StringDecoder.Lookup("«¯²¯±³±¯°±£|×ÑÒÝs}~", 63095), StringDecoder.Lookup("«|®¯¥¤« £¤¥¤¡¢ ¡¡ ¤¥¡¡¤¢ ¦ ¤¦£¦£¦£§£££ ¡¡¨¨¡ £¡¥¢¦¡£¦££££¡ ££¡¡¡¡¡ £££", 62671));
                }


                Image image = sourceImages[i];

                if (TransparentBackground)
                {
                    // The image is treated as a Bitmap, and the colour of its top-left pixel
                    // becomes transparent wherever it occurs. This changes the image object
                    // itself, including an image supplied by the caller, and the change is applied
                    // again on each page.
                    Bitmap bmp = (Bitmap)image;
                    Color pixelColor = bmp.GetPixel(0,0);
                    bmp.MakeTransparent(pixelColor);
                }

                // A fresh EncodedImage is built for each image on each page, after any
                // transparency change.
                EncodedImage encodedImg = new EncodedImage(image);

                // A location sets only the drawing position; a rectangle also sets the width and
                // height.
                if (locations != null)
                {
                    page.Canvas.DrawImage(encodedImg, locations[i].X, locations[i].Y);
                }
                else
                {
                    page.Canvas.DrawImage(encodedImg, suppRectangles[i].X, suppRectangles[i].Y, suppRectangles[i].Width, suppRectangles[i].Height);
                }
            }

            page.Canvas.RestoreState();

            k++;
        }

        // Output is written only after every page has been processed. Flush after Save pushes any
        // buffered bytes into dest; this method does not close dest.
        document.Save(dest);
        document.Dispose();
        dest.Flush();
    }
}
