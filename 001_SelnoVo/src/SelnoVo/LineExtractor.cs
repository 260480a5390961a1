/*
 * Finds line outlines on one page and returns them as placements in page units. ExtractPaths
 * checks licensing, the loaded Document and the page index, then gets a page bitmap and passes it
 * to ContourAnalysis to collect the outline kinds that PathMode asks for. It scales each outline
 * back from pixels into the result. Pages is not used by ExtractPaths; it lazily builds a list of
 * layout engines for the current Document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace SelnoVo
{
    internal class LineExtractor : ExtractorBase, IPathSource
    {
        /// <summary>
        /// Cache behind Pages; it stays null until Pages is read while a Document is set.
        /// </summary>
        private DisposableList<LayoutEngine> pr___pre_lines;

        internal override DisposableList<LayoutEngine> Pages
        {
            get
            {
                // Built only once, so OwnsItems reflects PageDataCaching at creation and later
                // changes to PageDataCaching have no effect; with no Document the getter returns
                // null.
                if (pr___pre_lines == null && Document != null)
                {
                    pr___pre_lines = new DisposableList<LayoutEngine>(PageData.CreatePages(Document));
                    pr___pre_lines.OwnsItems = PageDataCaching == ExtractionMode.Normal;
                }

                return pr___pre_lines;
            }
        }

        public LineExtractor()
        {
        }

        public LineExtractor(string source, string password)
            : base(source, password)
        {
        }

        public PlacementList ExtractPaths(int lineIndex_, PathMode mode_)
        {
            if (RegInfo.LicenseRequired && !RegInfo.LicenseValid)
            {
                throw new ExtractionException(StringDecoder.Lookup("", 63414));
            }

            if (Document == null)
            {
                throw new ExtractionException(StringDecoder.Lookup("", 62897));
            }

            if (!ByteConverter.BelongsTo(Document.PageCount, lineIndex_))
            {
                throw new IndexOutOfRangeException(StringDecoder.Lookup("", 58833));
            }

            ProcessDeferredProfiles();

            Bitmap _newPageImage;

            // Factor from bitmap pixels to page units. It is 1 for a raster page; otherwise it is
            // 72/300 = 0.24, so a blob at pixel x = 1000 lands at 240.
            float _lineRotation = 0;

            if (Document.nvz == ContextMode.Raster)
            {
                _lineRotation = 1f;
                _newPageImage = Document.GetPageImage(lineIndex_);
            }
            else
            {
                float _newResolution = 300;

                _lineRotation = 72f / _newResolution;
                using (ImageWriter _rasterizer = ImageWriter.Create(lineIndex_, Document, ImageUtils.ImageType.png))
                {
                    _rasterizer.RenderAnnotations = false;
                    _rasterizer.RenderFormFields = false;
                    // Converts points to pixels at 300 per inch. For example, PageWidth 595 gives
                    // 595/72*300 = 2479.17, plus 0.5 is 2479.67, which rounds to 2480.
                    int _pixelWidth = (int)Math.Round(_rasterizer.PageWidth / 72d * _newResolution + 0.5, 0);
                    int _pixelHeight = (int)Math.Round(_rasterizer.PageHeight / 72d * _newResolution + 0.5, 0);
                    _newPageImage = new Bitmap(_pixelWidth, _pixelHeight, PixelFormat.Format24bppRgb);
                    // A new 24bpp bitmap starts black, so it is cleared to white before the page
                    // is drawn on it.
                    Graphics _graphics = Graphics.FromImage(_newPageImage);
                    _graphics.Clear(Color.White);
                    _rasterizer.OutputWidth = _pixelWidth;
                    _rasterizer.ObjectsColorSpace = ColorSpace.Rgb;
                    _rasterizer.SurfaceColorSpace = ColorSpace.Rgb;
                    _rasterizer.Kind = ImageMode.Default;
                    _rasterizer.Render(ref _graphics, ref _newPageImage);
                    // Stamps the rendered bitmap with the 300 DPI used to size it.
                    _newPageImage.SetResolution(_newResolution, _newResolution);
                    _graphics.Dispose();
                }
            }

            // A list exists only for the kinds the mode requests; a kind whose list is still null
            // after detection is skipped below, so with neither list the result has no items.
            List<ContourAnalysis.ContourBlob> crossUnitsOutlines_ = mode_ == PathMode.CrossUnitsOutlines || mode_ == PathMode.All ? new List<ContourAnalysis.ContourBlob>() : null;
            List<ContourAnalysis.ContourBlob> unitsOutlines_ = mode_ == PathMode.UnitsOutlines || mode_ == PathMode.All ? new List<ContourAnalysis.ContourBlob>() : null;
            ContourAnalysis.DetectOutlines(ref _newPageImage, ref crossUnitsOutlines_, ref unitsOutlines_);

            PlacementList lineResult_ = new PlacementList();
            var _linesResults_ = lineResult_.GetItems();

            if (crossUnitsOutlines_ != null)
            {
                // Blobs are optimized before scaling, so only the reduced set is converted to page
                // units.
                crossUnitsOutlines_ = ContourAnalysis.Optimize(crossUnitsOutlines_);

                foreach (ContourAnalysis.ContourBlob _vector_ in crossUnitsOutlines_)
                {
                    PointF _start_ = new PointF(_vector_.Location.X * _lineRotation, _vector_.Location.Y * _lineRotation);
                    PointF _end_ = new PointF(_vector_.End.X * _lineRotation, _vector_.End.Y * _lineRotation);
                    float _width = _vector_.Width * _lineRotation;
                    // The blob width, scaled by the same factor as the points, is stored in Angle.
                    _linesResults_.Add(new Placement
                    {
                        Source = CaptureState.DivideUnitsLine,
                        Start = _start_,
                        End = _end_,
                        Angle = _width
                    });
                }
            }

            // Units outlines are appended after the cross-unit ones, so the result is grouped by
            // Source in that order.
            if (unitsOutlines_ != null)
            {
                unitsOutlines_ = ContourAnalysis.Optimize(unitsOutlines_);

                foreach (ContourAnalysis.ContourBlob _vector in unitsOutlines_)
                {
                    PointF _start = new PointF(_vector.Location.X * _lineRotation, _vector.Location.Y * _lineRotation);
                    PointF _end = new PointF(_vector.End.X * _lineRotation, _vector.End.Y * _lineRotation);
                    float _width = _vector.Width * _lineRotation;
                    _linesResults_.Add(new Placement
                    {
                        Source = CaptureState.UnitsLine,
                        Start = _start,
                        End = _end,
                        Angle = _width
                    });
                }
            }

            // Disposed in both branches, including the bitmap that came from GetPageImage.
            _newPageImage.Dispose();

            return lineResult_;
        }
    }
}
