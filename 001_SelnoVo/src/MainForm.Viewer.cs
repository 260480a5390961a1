/*
 * Draws the viewer's overlay graphics and handles the viewer's context menu, page and selection
 * events, progress reporting, a placed page image, the recent-file drop-down and the license
 * dialog for MainForm. DrawOverlays paints in a fixed order, so later layers land on top of
 * earlier ones. All rectangles are kept in page coordinates and converted with
 * pdfViewer.TranslateRectangleFromPointsToPixels only at paint time, so the overlays follow zoom
 * and scrolling. Selection events feed two pieces of shared state: ImageBounds for the placed
 * image, and PageSelections, the per-page lists that RestorePageSelection puts back when the page
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Text;
using Bytescout.PDFViewer;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;

internal sealed partial class MainForm : Form
{
    /// <summary>
    /// Paint handler for the viewer. The order is: the page rectangle and its children, the
    /// selection references, the OCR text boxes, the placed image, the edit-mode table regions or
    /// page guides, and finally the three plain region lists. PrimaryRegions, BlueRegions and
    /// HighlightRegions are enumerated without null checks, so they must never be null.
    /// </summary>
    private void DrawOverlays(object sender, PaintEventArgs e)
    {
        // The highlight rectangles and column edges are drawn only inside this branch, so they
        // never show while PageRectangle is empty.
        if ( !PageRectangle.IsEmpty )
        {
            var rect = pdfViewer.TranslateRectangleFromPointsToPixels( PageRectangle );
            using ( var pen = new Pen( Color.FromArgb( 128, Color.DeepPink ), 2 ) )
            {
                // An inset pen keeps the 2-pixel border inside the translated rectangle instead of
                // straddling its edge.
                pen.Alignment = PenAlignment.Inset;
                e.Graphics.DrawRectangle( pen, rect );
            }

            if ( HighlightRectangles != null )
            {
                var fillColor = Color.FromArgb( 64, Color.DeepSkyBlue );
                
                using ( var penColumns = new Pen( Color.FromArgb( 128, Color.DeepSkyBlue ), 2 ) )
                using ( var brush      = new HatchBrush( HatchStyle.DarkUpwardDiagonal, fillColor, Color.Transparent ) )
                {
                    foreach ( var rectangles in HighlightRectangles )
                    {
                        foreach ( var bounds in rectangles )
                        {
                            penColumns.Alignment = PenAlignment.Inset;
                            var rect2 = pdfViewer.TranslateRectangleFromPointsToPixels( bounds );
                            // Shrinking by one pixel on every side keeps the borders of adjacent
                            // highlight cells from overlapping.
                            rect2.Inflate(-1, -1);
                            e.Graphics.FillRectangle( brush, rect2 );
                            e.Graphics.DrawRectangle( penColumns, rect2 );
                        }
                    }
                }
            }

            if ( TextColumnEdges != null )
            {
                using ( var penColumns = new Pen( Color.FromArgb( 128, Color.DeepPink ), 1 ) )
                {
                    penColumns.Alignment = PenAlignment.Inset;
                    foreach ( var xCoord in TextColumnEdges )
                    {
                        var topPoint    = pdfViewer.TranslatePointFromPointsToPixels( new PointF( xCoord, PageRectangle.Top ) );
                        // Bottom minus one keeps the column line inside the page rectangle's last
                        // row.
                        var bottomPoint = pdfViewer.TranslatePointFromPointsToPixels( new PointF( xCoord, PageRectangle.Bottom-1 ) );

                        e.Graphics.DrawLine( penColumns, topPoint, bottomPoint );
                    }
                }
            }
        }

        // Reference outlines are drawn only when the selection holds two or more references; a
        // single reference gets no outline.
        if ( CurrentSelection != null && CurrentSelection.bvfr != null && CurrentSelection.bvfr.Count > 1 )
        {
            foreach ( var reference in CurrentSelection.bvfr )
            {
                var rect = pdfViewer.TranslateRectangleFromPointsToPixels( reference.bvfj );
                e.Graphics.DrawRectangle( Pens.Blue, rect );
            }
        }

        // OCR words.
        if ( TextBlocks != null )
        {
            if (TextBlocks.Count > 0)
            {
                // Saves the graphics state so the text rendering hint set below does not leak into
                // the layers painted afterwards.
                var oldTransform = e.Graphics.Save();
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                foreach (var text in TextBlocks)
                {
                    double x = text.Left;
                    double y = text.Top;
                    double w = text.Width;
                    double h = text.Height;

                    // For non-PDF sources the OCR boxes are in image pixels, so they are rescaled
                    // to 96 units per inch before translation; for example, x = 300 at 300 dpi
                    // becomes 96.
                    if (!IsPdfFile)
                    {
                        x = (x / HorizontalDpi) * 96;
                        y = (y / VerticalDpi) * 96;
                        w = (w / HorizontalDpi) * 96;
                        h = (h / VerticalDpi) * 96;
                    }

                    var backRect = new RectangleF((float)x, (float)y, (float)w, (float)h);

                    var rect = pdfViewer.TranslateRectangleFromPointsToPixels(backRect);

                    using (Brush brush = new SolidBrush(Color.FromArgb(196, Color.White)))
                    {
                        e.Graphics.FillRectangle(brush, rect);
                    }

                    using (var pen = new Pen(Color.FromArgb(64, Color.BlueViolet)))
                    {
                        e.Graphics.DrawRectangle(pen, rect);
                    }

                    var stringFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.None;

                    // Determine orientation of rotated text
                    bool vertical = rect.Height > rect.Width && rect.Height > rect.Width * 3;

                    if (vertical)
                    {
                        stringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
                    }

                    // Text will be squeezed to the current box's height
                    float fontSize = vertical ? rect.Width : rect.Height;

                    if (fontSize < 1f)
                    {
                        fontSize = 1f;
                    }

                    using (var font = new Font(
                        FontFamily.GenericSansSerif,
                        fontSize,
                        FontStyle.Regular,
                        GraphicsUnit.Pixel
                        ))
                    {
                        e.Graphics.DrawString(text.Text, font, Brushes.BlueViolet, rect, stringFormat);
                    }
                }

                e.Graphics.Restore(oldTransform);
            }
        }

        if ( PageImage != null && !ImageBounds.IsEmpty )
        {
            var bitmapToDraw = (Bitmap) PageImage;
            // Transparency is applied to a clone, keyed on the colour of the top-left pixel, so
            // the stored PageImage keeps its original pixels. The clone is disposed right after
            // drawing.
            if ( MakeImageBackgroundTransparent )
            {
                bitmapToDraw = (Bitmap) PageImage.Clone();

                var color = bitmapToDraw.GetPixel( 0, 0 );
                bitmapToDraw.MakeTransparent( color );
            }
            
            var rect = pdfViewer.TranslateRectangleFromPointsToPixels( ImageBounds );
            e.Graphics.DrawImage( bitmapToDraw, rect, new Rectangle(0, 0, bitmapToDraw.Width, bitmapToDraw.Height), GraphicsUnit.Pixel );

            if ( bitmapToDraw != PageImage )
            {
                bitmapToDraw.Dispose();
            }
        }

        // Table regions take precedence; the page guides are drawn only in edit mode when there
        // are no table regions.
        if ( IsEditMode && TableRegions != null && TableRegions.Count > 0 )
        {
            using ( var penRegions = new Pen( Color.FromArgb( 128, Color.Green ) ) )
            {
                foreach ( var region in TableRegions )
                {
                    var r = pdfViewer.TranslateRectangleFromPointsToPixels( region.aqra );
                    // Only the top and bottom edges of each region are drawn. The vertical lines
                    // come from the region's aqrc edge positions, which run across the full height
                    // of aqra.
                    e.Graphics.DrawLine( penRegions, new Point( r.Left, r.Top ), new Point( r.Right, r.Top ) );
                    e.Graphics.DrawLine( penRegions, new Point( r.Left, r.Bottom ), new Point( r.Right, r.Bottom ) );

                    foreach ( double edge in region.aqrc )
                    {
                        var xCoord      = (float)edge;
                        var topPoint    = pdfViewer.TranslatePointFromPointsToPixels( new PointF( xCoord, region.aqra.Top ) );
                        var bottomPoint = pdfViewer.TranslatePointFromPointsToPixels( new PointF( xCoord, region.aqra.Bottom ) );

                        e.Graphics.DrawLine( penRegions, topPoint, bottomPoint );
                    }
                }
            }
        }
        else if (IsEditMode && PageGuides != null && PageGuides.Length != 0)
        {
            using (var penColumns = new Pen(Color.FromArgb(128, Color.Green), 1))
            {
                // The guides span from y = 0 to the page rectangle's height, so they cover the
                // whole page rather than only PageRectangle.
                var page = pdfViewer.GetPageRectangle();

                var maxY = page.Height;

                foreach (var x in PageGuides)
                {
                    var f1 = (float)x;

                    var topPoint = pdfViewer.TranslatePointFromPointsToPixels(new PointF(f1, 0));

                    var bottomPoint = pdfViewer.TranslatePointFromPointsToPixels(new PointF(f1, maxY));

                    e.Graphics.DrawLine(penColumns, topPoint, bottomPoint);
                }
            }
        }
        
        using ( var pen = new Pen( Color.FromArgb(128, Color.MediumVioletRed), 1 ) )
        {
            foreach ( var region in PrimaryRegions )
            {
                var r = pdfViewer.TranslateRectangleFromPointsToPixels( region );
                e.Graphics.DrawRectangle( pen, r );
            }
        }

        using (var pen = new Pen(Color.FromArgb(128, Color.Blue), 1))
        {
            foreach (var region in BlueRegions)
            {
                var r = pdfViewer.TranslateRectangleFromPointsToPixels(region);
                e.Graphics.DrawRectangle(pen, r);
            }
        }

        using (var pen = new Pen(Color.MediumTurquoise, 1))
        {
            foreach (var region in HighlightRegions)
            {
                var r = pdfViewer.TranslateRectangleFromPointsToPixels(region);
                e.Graphics.DrawRectangle(pen, r);
            }
        }
    }

    /// <summary>
    /// Adds entries to the viewer's context menu. The texts come from StringDecoder.Lookup, and
    /// each item's Enabled or Checked state is read from the viewer at the moment the menu opens.
    /// </summary>
    private void BuildContextMenu(object sender, ContextMenuStrip e)
    {
        var items = e.Items;

        items.Insert( 0, new ToolStripMenuItem( StringDecoder.Lookup( "", 57526 ), image: null, onClick: ClearViewerSelection ) { Enabled =  pdfViewer.SelectionInPoints.Length != 0 } );
        
        e.Items.Insert(1, new ToolStripSeparator());

        if ( SelectedObjectType == typeof(ExportPanel) ||
             SelectedObjectType == typeof(ExportControl) ||
             SelectedObjectType == typeof(ObjectSelectionEditor) )
        {
            // This insert also goes at index 0, so when it runs, the clear-selection item moves to
            // index 1 and the separator to index 2.
            e.Items.Insert( 0, new ToolStripMenuItem( StringDecoder.Lookup( "", 58972 ), image: null, onClick: RemoveActiveSelection ) { Enabled = pdfViewer.ActiveSelectionIndex != -1 } );
        }

        var showTextObjects = new ToolStripMenuItem( StringDecoder.Lookup( "", 63251 ), image: null, onClick: ToggleTextObjects ) { Enabled = pdfViewer.IsDocumentLoaded, Checked = pdfViewer.ShowTextObjects };
        var showImageObjects = new ToolStripMenuItem( StringDecoder.Lookup( "", 58619 ), image: null, onClick: ToggleImageObjects ) { Enabled = pdfViewer.IsDocumentLoaded, Checked = pdfViewer.ShowImageObjects };
        var showVectorObjects = new ToolStripMenuItem( StringDecoder.Lookup( "", 59323 ), image: null, onClick: ToggleVectorObjects ) { Enabled = pdfViewer.IsDocumentLoaded, Checked = pdfViewer.ShowVectorObjects };

        items.Add( new ToolStripSeparator() );
        items.Add( showTextObjects );
        items.Add( showImageObjects );
        items.Add( showVectorObjects );

        // Developer features
        if (AppStartup.WhiteLabel == null || !AppStartup.WhiteLabel.HideDeveloperTools)
        {
            items.Add(new ToolStripSeparator());

            var overlaySubmenu = new ToolStripMenuItem(StringDecoder.Lookup("", 58776));

            items.Add(overlaySubmenu);

            var editModeItem = new ToolStripMenuItem(StringDecoder.Lookup("", 63158), image: null, onClick: ToggleEditMode) {Enabled = pdfViewer.IsDocumentLoaded, Checked = IsEditMode};
            overlaySubmenu.DropDownItems.Add(editModeItem);

            var importFromText = new ToolStripMenuItem(StringDecoder.Lookup("", 58314), image: null, onClick: ImportSelectionFromText ) { Enabled = pdfViewer.IsDocumentLoaded };
            overlaySubmenu.DropDownItems.Add(importFromText);

            var loadFromXml = new ToolStripMenuItem(StringDecoder.Lookup("", 57645), image: null, onClick: LoadRegionsFromXml ) { Enabled = pdfViewer.IsDocumentLoaded };
            overlaySubmenu.DropDownItems.Add(loadFromXml);

            var loadFromJson = new ToolStripMenuItem(StringDecoder.Lookup("", 62086), image: null, onClick: LoadRegionsFromJson ) { Enabled = pdfViewer.IsDocumentLoaded };
            overlaySubmenu.DropDownItems.Add(loadFromJson);
        }
    }

    private void ToggleTextObjects(object sender, EventArgs e)
    {
        pdfViewer.ShowTextObjects = !pdfViewer.ShowTextObjects;
    }

    private void ToggleImageObjects(object sender, EventArgs e)
    {
        pdfViewer.ShowImageObjects = !pdfViewer.ShowImageObjects;
    }

    private void ToggleVectorObjects(object sender, EventArgs e)
    {
        pdfViewer.ShowVectorObjects = !pdfViewer.ShowVectorObjects;
    }

    /// <summary>
    /// On a page change the document state is reset and the viewer repainted before the stored
    /// selection for the page is restored.
    /// </summary>
    private void OnPageChanged(object sender, EventArgs e)
    {
        ResetDocumentState();
        RefreshViewer();
        
        RestorePageSelection(pdfViewer.CurrentPageIndex);
    }

    /// <summary>
    /// Restores a stored selection only when the selected object type is one of the three export or
    /// selection editors. When the page has no stored list, the viewer's selection is cleared. The
    /// lookup key is CurrentPageIndex, not the pageIndex argument.
    /// </summary>
    internal void RestorePageSelection(int pageIndex)
    {
        if (SelectedObjectType == typeof(ExportPanel) ||
            SelectedObjectType == typeof(ExportControl) ||
            SelectedObjectType == typeof(ObjectSelectionEditor))
        {
            if (PageSelections.ContainsKey(CurrentPageIndex))
            {
                pdfViewer.SelectionInPoints = PageSelections[CurrentPageIndex].ToArray();
            }
            else
            {
                pdfViewer.ClearSelection();
            }
        }
    }

    /// <summary>
    /// Does two separate jobs. While an image is placed, the first selection rectangle becomes
    /// ImageBounds, so moving or resizing the selection moves the image. For the editor types, the
    /// current page's stored list is replaced with the viewer's selection.
    /// </summary>
    private void OnSelectionChanged( object sender, SelectionChange selectionChange, int selectionCount)
    {
        RectangleF[] points;
        if ( PageImage != null )
        {
            points = pdfViewer.SelectionInPoints;

            if ( points.Length > 0 )
            {
                ImageBounds = points[0];
                RefreshViewer();
            }
        }
        
        if ( SelectedObjectType == typeof(ExportPanel) ||
             SelectedObjectType == typeof(ExportControl) ||
             SelectedObjectType == typeof(ObjectSelectionEditor))
        {
            // A Cleared change leaves the stored list untouched, so clearing the viewer does not
            // erase the page's saved selection.
            if ( selectionChange != SelectionChange.Cleared)
            {
                if (PageSelections.ContainsKey(pdfViewer.CurrentPageIndex) == false)
                {
                    PageSelections[pdfViewer.CurrentPageIndex] = new List<RectangleF>();
                }
                else
                {
                    PageSelections[pdfViewer.CurrentPageIndex].Clear();
                }
                
                PageSelections[pdfViewer.CurrentPageIndex].AddRange(pdfViewer.SelectionInPoints);
            }
        }
    }

    /// <summary>
    /// Replaces any placed image with the one from fileName. Any old image is disposed first, so on
    /// a read or decode failure PageImage stays null and nothing is drawn.
    /// </summary>
    internal void LoadImage( string fileName, RectangleF bounds )
    {
        if ( PageImage != null )
        {
            PageImage.Dispose();
            PageImage = null;

            ImageBounds = RectangleF.Empty;
        }

        try
        {
            // Reading all bytes up front means the file is closed again before decoding starts.
            PageImage = Image.FromStream( new MemoryStream( File.ReadAllBytes( fileName ) ) );
        }
        catch ( Exception exception )
        {
            MessageBox.Show( exception.Message, Application.ProductName );
        }

        if ( PageImage != null )
        {
            // With no bounds given, the image is sized from its pixels and dpi into 72-per-inch
            // units and placed at (10, 10). For example, 600 pixels at 300 dpi gives 144.
            if ( bounds.IsEmpty )
            {
                var size = new SizeF( PageImage.Width / PageImage.HorizontalResolution * 72, PageImage.Height / PageImage.VerticalResolution * 72 );
                bounds = new RectangleF( 10, 10, size.Width, size.Height );
            }

            ImageBounds = bounds;

            // Selecting the image bounds lets the user drag the image, and OnSelectionChanged
            // writes the new rectangle back into ImageBounds.
            pdfViewer.SelectionInPoints = new[] { ImageBounds };

            RefreshViewer();
        }
    }

    /// <summary>
    /// Does nothing when no image is placed; otherwise it also clears the viewer selection that
    /// LoadImage created.
    /// </summary>
    internal void ClearImage()
    {
        if ( PageImage != null )
        {
            PageImage.Dispose();
            PageImage = null;

            ImageBounds = RectangleF.Empty;

            pdfViewer.ClearSelection();

            RefreshViewer();
        }
    }

    internal void RefreshViewer()
    {
        pdfViewer.Refresh();
    }

    /// <summary>
    /// Rebuilds the split button's drop-down from ExcludedNames on each call. Each item stores its
    /// name in Tag and is wired to RemoveRecentFile. When the list is empty, a single disabled
    /// placeholder item is added instead.
    /// </summary>
    private void PopulateRecentFiles(object sender, EventArgs e)
    {
        var subItems = openSplitButton.DropDownItems;
        subItems.Clear();

        for ( var i = 0; i < ExcludedNames.Count; i++ )
        {
            var item = openSplitButton.DropDownItems.Add( ExcludedNames[i] );
            item.Tag   = ExcludedNames[i];
            item.Click += RemoveRecentFile;
        }

        if ( openSplitButton.DropDownItems.Count == 0 )
        {
            openSplitButton.DropDownItems.Add(StringDecoder.Lookup("", 57883)).Enabled = false;
        }
    }
    
    /// <summary>
    /// Only 90, 180 and 270 are acted on; any other value, including 0 and negative angles, leaves
    /// the page as it is.
    /// </summary>
    internal void RotatePage( int degrees )
    {
        switch ( degrees )
        {
            case 90:  pdfViewer.RotateRight(); break;
            case 180: pdfViewer.Rotate180();   break;
            case 270: pdfViewer.RotateLeft();  break;
        }
    }
    
    /// <summary>
    /// Called repeatedly during opening or parsing to update the status bar. The controls are
    /// hidden once percent is within 0.01 of 100; for example, 99.995 counts as finished.
    /// </summary>
    private void OnOngoingOperationProgress( object sender, OngoingOperation ongoingOperation, double percent, ref bool cancel )
    {
        StatusLabel.Text          = ongoingOperation == OngoingOperation.Opening ? "Opening PDF..." : "Parsing PDF...";
        StatusProgressBar.Visible = true;
        CancelButton.Visible      = true;
        StatusProgressBar.Value   = (int)Math.Round( percent );

        if ( StatusProgressBar.ProgressBar != null )
        {
            StatusProgressBar.ProgressBar.Refresh();
        }
        
        // hide Stop button and Progress bar if operation finished
        if ( Math.Abs( percent - 100 ) < 0.01 ) 
        {
            StatusLabel.Text          = "";
            CancelButton.Visible      = false;
            StatusProgressBar.Visible = false;
        }
        
        // DoEvents pumps the message loop, so a Stop click can run OnStopClicked in the middle of
        // the operation and set StopRequested before the check below. StopRequested is not reset
        // in this method.
        System.Windows.Forms.Application.DoEvents();

        if ( StopRequested )
        {
            cancel = true;
        }
    }

    /// <summary>
    /// Only sets the flag; the running operation is cancelled on its next progress callback.
    /// </summary>
    private void OnStopClicked( object sender, EventArgs e )
    {
        StopRequested = true;
    }

    /// <summary>
    /// The dialog is prefilled only when both a stored name and a stored key exist. On OK, the key
    /// is upper-cased and trimmed before it is checked.
    /// </summary>
    private void ShowLicenseDialog(object sender, EventArgs e)
    {
        using ( var form = new LicenseDialog() )
        {
            if ( !string.IsNullOrEmpty( AppStartup.MainConfig.LicenseName ) && !string.IsNullOrEmpty( AppStartup.MainConfig.LicenseKey ) )
            {
                form.bqet = AppStartup.MainConfig.LicenseName;
                form.bqeu = AppStartup.MainConfig.LicenseKey;
            }

            if ( form.ShowDialog() == DialogResult.OK )
            {
                var companyName = form.bqet.Trim();
                var licenseKey  = form.bqeu.ToUpper().Trim();
                // The first pattern has no end anchor, so the exact length checks of 23 and 33
                // below are what restrict the total key length.
                var c1          = @"^[A-Y0-9]{3}(-[A-Z0-9]{5}){3}[A-Y0-9]{2}";
                var c2          = @"^[A-Q]{3}(-[A-Z0-9]{5}){5}-[A-Z0-9]{5}[A-Y0-9]{2}$";

                var m1          = Regex.Match(licenseKey, c1);
                var m2          = Regex.Match(licenseKey, c2);

                // A key that matches neither pattern with its exact length clears both stored
                // values, so an invalid entry also removes a previously stored license. The title
                // is refreshed in both cases.
                if ( (m1.Success && licenseKey.Length == 23) || (m2.Success && licenseKey.Length == 33) )
                {
                    AppStartup.MainConfig.LicenseName  = companyName;
                    AppStartup.MainConfig.LicenseKey   = licenseKey;
                }
                else
                {
                    AppStartup.MainConfig.LicenseName  = string.Empty;
                    AppStartup.MainConfig.LicenseKey   = string.Empty;
                }

                UpdateTitle( Path.GetFileName( DocumentPath ) );
            }
        }
    }
}
