/*
 * Converts the pages of a loaded PDF into raster images and writes them into a new PDF, one image
 * filling each page; it can also pack the images placed on pages into a ZIP archive. Every Save
 * and SaveToMemory overload ends in Save(Stream, string), which turns a page-range text into a bit
 * mask, renders each selected page through RenderPage at RenderingResolution, optionally grays it
 * and encodes it as JPEG, and adds the result to the output document or swaps it in. The page
 * objects are built lazily by Pages and reused across calls until Reset or a cancel disposes them.
 * Progress goes out through FireProgressChanged, and a cancel from the page callback ends as
 * OperationCancelledException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using System.Data.SqlTypes;
using System.ComponentModel;

internal class PageRenderer2 : ExtractorBase, IExportable
    {
    private DisposableList<LayoutEngine> pages;

    internal override DisposableList<LayoutEngine> Pages
    {
      get{
        // Pages are built on first access and cached; while no document is loaded the property
        // stays null and is retried on the next access.
        if(pages==null&&Document!=null)pages=new DisposableList<LayoutEngine>((IEnumerable<LayoutEngine>)ImageWriter.CreatePages(Document,ImageUtils.ImageType.png));
        return pages;}
      }
    [Description("Sets PDF page rendering resolution. The larger resolution - the larger output document, but better visual quality.")]
    [DefaultValue(300f)]
    public float RenderingResolution
    {
      get{
        return renderingResolution;}
      set{
        renderingResolution=value;}
      }
    [Description("Sets the image format to convert PDF pages to.")]
    [DefaultValue(Bytescout.PDFExtractor.EmbeddedImageFormat.PNG)]
    public Bytescout.PDFExtractor.EmbeddedImageFormat ImageFormat
    {
      get{
        return imageFormat;}
      set{
        imageFormat=value;}
      }
    [Description("Sets the quality of JPEG images. From 0 (min size) to 100 (max quality).")]
    [DefaultValue(false)]
    public int JPEGQuality
    {
      get{
        return jpegQuality;}
      set{
        jpegQuality=value;}
      }
    [Description("Sets whether to keep pages that are outside the range specified for the processing.")]
    [DefaultValue(false)]
    public bool KeepSkippedPages
    {
      get{
        return keepSkippedPages;}
      set{
        keepSkippedPages=value;}
      }
    [Description("Sets whether to make rendered pages grayscale.")]
    [DefaultValue(false)]
    public bool Grayscale
    {
      get{
        return grayscale;}
      set{
        grayscale=value;}
      }
    private float renderingResolution=300f;

    private Bytescout.PDFExtractor.EmbeddedImageFormat imageFormat=Bytescout.PDFExtractor.EmbeddedImageFormat.PNG;

    private int jpegQuality=90;

    private bool keepSkippedPages;

    private bool grayscale;

    public PageRenderer2():base()
{}

    
    public PageRenderer2(string a,string b):base(a,b)
{}

    
    public override void Reset()
{

      // Disposing the cached pages first makes the next Pages access rebuild them for whatever
      // document is loaded after the reset.
      ReleasePages();base.Reset();
     
    }

    private void ReleasePages()
{

      
    // The field is cleared even when it was already null, so a later Pages access always rebuilds
    // from the current Document.
    if(pages!=null)foreach(LayoutEngine page in pages)page.Dispose();pages=null;
    
    }

    public void Save(string fileName)
{

      // An end of -1 is widened to the last page by the Stream overload, so this saves the whole
      // document.
      Save(fileName,0,-1);
      
}

    public void Save(string fileName,int pageIndex)
{

      Save(fileName,pageIndex,pageIndex);
      
}

    public void Save(string fileName,int startPage,int endPage)
{

      // An IOException raised while opening or closing the file is rethrown as ExtractionException
      // with the original as inner exception.
      try{using(FileStream stream=new FileStream(fileName,FileMode.Create))Save((Stream)stream,startPage,endPage);}
    catch(IOException ex)
{

      throw new ExtractionException(StringDecoder.Lookup("NVl",60510),ex);
      
}
    
}

    public void Save(string fileName,string pageRanges)
{

      using(FileStream stream=new FileStream(fileName,FileMode.Create))Save((Stream)stream,pageRanges);
      
}

    [ComVisible(false)]
    public void Save(Stream stream)
{

      Save(stream,0,-1);
      
}

    [ComVisible(false)]
    public void Save(Stream stream,int pageIndex)
{

      Save(stream,pageIndex,pageIndex);
      
}

    [ComVisible(false)]
    public void Save(Stream stream,int startPage,int endPage)
{

    // Negative starts clamp to 0, and a negative or too large end becomes the last page. With 10
    // pages, (3, -1) becomes 3..9.
    if(startPage<0)startPage=0;
    if(endPage<0||endPage>Pages.Count-1)endPage=Pages.Count-1;
    
    if(startPage>endPage){throw new ExtractionException(StringDecoder.Lookup("NVl",63195));}
    
    // Indexes are zero-based here but the range text is one-based, so 3..9 is formatted with 4 and
    // 10; equal ends use the single-page pattern.
    Save(stream,startPage!=endPage?string.Format(StringDecoder.Lookup("NVl",57910),startPage+1,endPage+1):string.Format(StringDecoder.Lookup("NVl",61290),startPage+1));
    
}

    [ComVisible(false)]
    public void Save(Stream stream,string pageRanges)
{

      if(RegInfo.RestrictionEnabled&&!RegInfo.FeatureEnabled)throw new ExtractionException(StringDecoder.Lookup("NVl",62761));
      if(Document==null)throw new ExtractionException(StringDecoder.Lookup("NVl",60883));
      if(stream==null||!stream.CanWrite)throw new ArgumentException(StringDecoder.Lookup("NVl",62842),StringDecoder.Lookup("NVl",63490));
      ProcessDeferredProfiles();
      int pageCount=GetPageCount();
      
      string[] ranges;
      BitArray selected;
      // A trimmed text equal to the looked-up token selects all pages by building the list
      // "1".."pageCount"; anything else is split on commas.
      if(pageRanges.Trim()==StringDecoder.Lookup("NVl",61374))
{

      ranges=new string[pageCount];for(int i= 0;i<pageCount;i++)
{

      ranges[i]=(i+ 1).ToString();
      
}
      
}
      else ranges=pageRanges.Split(new char[]{',',},StringSplitOptions.RemoveEmptyEntries);
      // The mask is walked in ascending order later, so pages come out in document order, and a
      // page named twice is rendered once.
      selected=new BitArray(pageCount);
      // With 10 pages, "2-4,7-" gives indexes 1..3 and then 6..9, because an empty right side runs
      // to the last page and reversed ends like "5-2" are swapped.
      for(int r=0;r<ranges.Length;r++)
      {

      string range=ranges[r];int first=-1;
      int last ;last=-1;string[] parts=range.Split('-');
    if(parts.Length==1)last=first=ParsePageNumber(parts[0],pageCount);else
if(parts.Length==2)
{

      first=ParsePageNumber(parts[0],pageCount);
    if(parts[1].Trim().Length>0)last=ParsePageNumber(parts[1],pageCount);
    else last=pageCount-1;
    if(first>last){int swap=first;first=last;last=swap;}
    
}else
{

      // A part with more than one dash, or a range outside 0..pageCount-1, ends the loop, so
      // ranges after it are not applied.
      break;
      
}if(first<0||last>pageCount-1||first>last)break;for(int p=first;p<=last;p++)
{

      selected[p]=true;
      
}
      
}
      
      try{
      
      PdfDocument3 document=new PdfDocument3();
      
      // With KeepSkippedPages the source PDF is reopened so unselected pages stay as they were;
      // otherwise a fresh document gets only the selected pages plus copied metadata.
      if(KeepSkippedPages)document.LegacyReadFromStream(DocumentStream,Password);
      else{document.Info.Title=Document.Pdf.Information.Title;document.Info.Author=Document.Pdf.Information.Author;document.Info.Creator=Document.Pdf.Information.Creator;document.Info.Subject=Document.Pdf.Information.Subject;document.Info.Keywords=Document.Pdf.Information.Keywords;document.Info.CreationDate=DateTime.Now;document.Info.Producer=StringDecoder.Lookup("NVl",59315);}
      
      for(int t=0;t<pageCount;t++)
      {

      if(!selected[t])continue;ImageWriter page=(ImageWriter)Pages[t];
      // The loop variable is copied so each callback reports its own page rather than the value t
      // has when the callback runs.
      int pageIndex=t;
      page.CancelRequested=(double progress,ref bool cancel)=>
{

      // Overall progress is the finished pages plus this page's share. With 4 pages, page 2 at 50
      // reports 200/4 + 50/4 = 62.5.
      FireProgressChanged(ProgressStage.Processing,(float)(pageIndex*100)/(float)pageCount+progress/pageCount,ref cancel);
      if(cancel)AbortConversion();
      
};
      // The output page uses the same Width and Height that RenderPage scales by resolution/72, so
      // the image drawn at 0,0 covers it exactly.
      PdfPage pdfPage=new PdfPage((float)page.Width,(float)page.Height);
      Image image=RenderPage(page,RenderingResolution,Grayscale);
      EncodedImage encoded=ImageFormat==Bytescout.PDFExtractor.EmbeddedImageFormat.JPEG ?new EncodedImage(image,ImageCompression.Jpeg,JPEGQuality):new EncodedImage(image);
      image.Dispose();
      pdfPage.Canvas.DrawImage(encoded,0f,0f,(float)page.Width,(float)page.Height);
      // In keep mode the page at index t is removed and the rendered one inserted there, so
      // positions match the source.
      if(KeepSkippedPages){document.Pages.RemoveAt(t);document.Pages.Insert(t,pdfPage);}else
document.Pages.Add(pdfPage);
      
}
      
      document.Save(stream);
      document.Dispose();
      
      bool cancelled=false;
      // A final 100 is sent after saving, and a cancel at that point still aborts.
      FireProgressChanged(ProgressStage.Processing,100d,ref cancelled);
      if(cancelled)AbortConversion();
      
      
      }catch(CancelException){throw new OperationCancelledException();}catch(Exception ex){throw new ExtractionException(StringDecoder.Lookup("NVl",62137)+ex.Message,ex);}
      
}

    public object SaveToMemory()
{

      return SaveToMemory(0,-1);
      
}public object SaveToMemory(int pageIndex)
{

      // A single index goes through Save(Stream, int) and so becomes a one-page range; the bytes
      // are then handed to ByteConverter.aqjb.
      using(MemoryStream stream=new MemoryStream()){Save((Stream)stream,pageIndex);return ByteConverter.aqjb(stream.ToArray());}
      
}public object SaveToMemory(int startPage,int endPage)
{

      using(MemoryStream stream=new MemoryStream()){Save((Stream)stream,startPage,endPage);return ByteConverter.aqjb(stream.ToArray());}
      
}public object SaveToMemory(string pageRanges)
{

      using(MemoryStream stream=new MemoryStream()){Save((Stream)stream,pageRanges);return ByteConverter.aqjb(stream.ToArray());}
      
}

    /// <summary>Writes the images of a page into a ZIP archive, one file each.</summary>
    public void ExtractImagesAsZip(string fileName,int pageIndex)
{

      ExtractImagesAsZip(fileName,pageIndex,pageIndex);
      
}

    /// <summary>Writes the images of the pages (zero-based, -1 the last) into a ZIP archive, one file each
    /// (page<n>_image<k>, in ImageFormat at JPEGQuality), drawn as they stand on the page (turned, scaled,
    /// masked) at RenderingResolution.</summary>
    public void ExtractImagesAsZip(string fileName,int startPage,int endPage)
{

      if(Document==null)throw new ExtractionException("No document loaded.");
      int pageCount=GetPageCount();
      if(startPage<0)startPage=0;
      if(endPage<0||endPage>pageCount-1)endPage=pageCount-1;
      if(startPage>endPage)throw new ArgumentOutOfRangeException("startPage");
      bool jpeg=ImageFormat==Bytescout.PDFExtractor.EmbeddedImageFormat.JPEG;
      using(FileStream stream=new FileStream(fileName,FileMode.Create))
      using(System.IO.Compression.ZipArchive archive=new System.IO.Compression.ZipArchive(stream,System.IO.Compression.ZipArchiveMode.Create))
      {
      for(int p=startPage;p<=endPage;p++)
      {
      // Each entry pairs a value passed on to Render with the image bounds used for sizing.
      var images=Document.Raster.GetObjects(p,Pdfium.Image);
      for(int k=0;k<images.Count;k++)
      {
      RectangleF bounds=images[k].Value;
      // Bounds are taken as points, 72 per inch. A 144-point-wide image at 300 dpi gives 600
      // pixels; a size of at least 1 keeps Bitmap from rejecting tiny images.
      using(Bitmap image=new Bitmap(Math.Max(1,(int)Math.Round(bounds.Width/72f*RenderingResolution)),Math.Max(1,(int)Math.Round(bounds.Height/72f*RenderingResolution)),System.Drawing.Imaging.PixelFormat.Format32bppArgb))
      {
      Document.Raster.Render(p,image,bounds,PageObjects.All,images[k].Key,0);
      image.SetResolution(RenderingResolution,RenderingResolution);
      using(Stream entry=archive.CreateEntry(string.Format("page{0}_image{1}{2}",p+1,k+1,jpeg?".jpg":".png")).Open())
      {
      if(jpeg)SaveJpeg(image,entry,JPEGQuality);else image.Save(entry,System.Drawing.Imaging.ImageFormat.Png);
      }
      }
      }
      bool cancel=false;
      // Progress counts finished pages in the chosen span. For pages 2..5, finishing page 3
      // reports 2*100/4 = 50.
      FireProgressChanged(ProgressStage.Processing,(p-startPage+1)*100d/(endPage-startPage+1),ref cancel);
      // Throwing inside the using blocks still disposes the archive and file stream.
      if(cancel)throw new OperationCancelledException();
      }
      }
      
}

    // JPEG keeps no transparency: the image is laid on white
    private static void SaveJpeg(Image image,Stream stream,int quality)
{

      using(Bitmap flat=new Bitmap(image.Width,image.Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb))
      {
      flat.SetResolution(image.HorizontalResolution,image.VerticalResolution);
      using(Graphics graphics=Graphics.FromImage(flat)){graphics.Clear(Color.White);graphics.DrawImage(image,0,0,image.Width,image.Height);}
      var parameters=new System.Drawing.Imaging.EncoderParameters(1);
      parameters.Param[0]=new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality,(long)quality);
      // Quality goes to the encoder as a long, and the JPEG codec is found among the installed
      // GDI+ encoders by its MIME type.
      flat.Save(stream,Array.Find(System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders(),codec=>codec.MimeType=="image/jpeg"),parameters);
      }
      
}

    private void AbortConversion()
{

      // Cached pages are dropped before throwing, so a cancelled run leaves nothing half-rendered
      // for the next call; Save catches CancelException and rethrows it as
      // OperationCancelledException.
      ReleasePages();throw new CancelException();
      }
internal static Image RenderPage(ImageWriter page,float resolution,bool toGrayscale)
{

      // Page size is rounded to whole units, scaled by resolution/72, then rounded after adding
      // 0.5. A 595-wide page at 300 dpi gives 2479.17 + 0.5, which rounds to 2480 pixels.
      Bitmap bitmap=null;ImageWriter writer=page;writer.RebuildRequested=false;int width=(int)Math.Round(Math.Round(page.Width,0,MidpointRounding.AwayFromZero)/72d*resolution+0.5,0);int height=(int)Math.Round(Math.Round(page.Height,0,MidpointRounding.AwayFromZero)/72d*resolution+0.5,0);
      // Bitmap and graphics are passed by ref, so the page renderer may replace the bitmap; the
      // format check afterwards catches any bitmap that is no longer 24-bit RGB.
      bitmap=new Bitmap(width,height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);Graphics graphics=Graphics.FromImage(bitmap);graphics.Clear(Color.White);page.OutputWidth=width;page.FillColorSpace=ColorSpace.Rgb;page.StrokeColorSpace=ColorSpace.Rgb;page.ImageColorSpace=ColorSpace.Rgb;page.RenderTextObjects=true;page.RenderVectorObjects=true;page.RenderImageObjects=true;page.Kind=ImageMode.Default;page.Resampling=ResamplingMode.Default;page.RenderPage(ref graphics,ref bitmap);if((bitmap.PixelFormat!=System.Drawing.Imaging.PixelFormat.Format24bppRgb||toGrayscale))
{

      // Every output channel gets the same weighted sum 0.299R + 0.587G + 0.114B, so pure red 255
      // becomes gray 76; without grayscale the empty attributes only copy into a 24-bit bitmap.
      Bitmap converted=new Bitmap(bitmap.Width,bitmap.Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);using(Graphics convertedGraphics=Graphics.FromImage(converted)){System.Drawing.Imaging.ImageAttributes attributes=new System.Drawing.Imaging.ImageAttributes();if(toGrayscale){System.Drawing.Imaging.ColorMatrix matrix=new System.Drawing.Imaging.ColorMatrix(new float[][]{new float[]{0.299f,0.299f,0.299f,0,0,},new float[]{0.587f,0.587f,0.587f,0,0,},new float[]{0.114f,0.114f,0.114f,0,0,},new float[]{0,0,0,1,0,},new float[]{0,0,0,0,1,},});attributes.SetColorMatrix(matrix);}convertedGraphics.DrawImage(bitmap,new Rectangle(0,0,bitmap.Width,bitmap.Height),0,0,bitmap.Width,bitmap.Height,GraphicsUnit.Pixel,attributes);}ImageUtils.DisposeAndClear(ref bitmap);bitmap=converted;}bitmap.SetResolution(resolution,resolution);graphics.Dispose();return bitmap;
      }
internal override JsonObject SerializeForProfile()
{

      // Only values that differ from the field defaults (300, PNG, 90, false, false) are written,
      // which keeps profiles short.
      JsonObject a=base.SerializeForProfile();
      if(RenderingResolution!=300f)a.Add(StringDecoder.Lookup("NVl",61582),(OptionValue)RenderingResolution);
    if(ImageFormat!=Bytescout.PDFExtractor.EmbeddedImageFormat.PNG)a.Add(StringDecoder.Lookup("NVl",58047),(OptionValue)ImageFormat.ToString());
    if(JPEGQuality!=90)a.Add(StringDecoder.Lookup("NVl",62010),(OptionValue)JPEGQuality);
    if(KeepSkippedPages)a.Add(StringDecoder.Lookup("NVl",61810),(OptionValue)KeepSkippedPages);
    if(Grayscale)a.Add(StringDecoder.Lookup("NVl",61307),(OptionValue)Grayscale);
    return a;
    }
    internal static int ParsePageNumber(string text,int pageCount)
{

      text=text.Trim();
      // Text starting with the looked-up prefix counts from the end: with 10 pages a number of 2
      // gives index 8, while plain "3" gives index 2. Non-numeric text makes int.Parse throw
      // FormatException.
      bool fromEnd=text.StartsWith(StringDecoder.Lookup("NVl",63605),StringComparison.Ordinal);
      if(fromEnd)text=text.Substring(1);
      int number=int.Parse(text);
      if(fromEnd)return pageCount-number;return number-1;
      }
}
