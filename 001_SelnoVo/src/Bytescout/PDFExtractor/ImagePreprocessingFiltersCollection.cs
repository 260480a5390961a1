// The image preprocessing filters an extractor applies before OCR. In a profile (JSON) they are stored as the array
// "OCRImagePreprocessingFilters" of "Kind" or "Kind(argument)" texts; ConfigLoader reads them back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using PDFCore.Converter;

namespace Bytescout.PDFExtractor
{
    internal class ImagePreprocessingFiltersCollection : IEnumerable<ImageFilter>
    {
        internal const string ProfileKey = "OCRImagePreprocessingFilters";

        private readonly List<ImageFilter> items = new List<ImageFilter>();

        internal ImagePreprocessingFiltersCollection()
        {
        }

        internal ImagePreprocessingFiltersCollection(IEnumerable<ImageFilter> filters)
        {
            this.items.AddRange(filters);
        }

        internal void Add(ImageFilter filter)
        {
            this.items.Add(filter);
        }

        internal void AddRange(IEnumerable<ImageFilter> filters)
        {
            this.items.AddRange(filters);
        }

        // the filters the text panels add by name (a gamma of 1.4 is the filter editor's default)
        internal void AddDeskew() { this.items.Add(new ImageFilter(ImageProcessingFilterType.Deskew, new FilterParams())); }

        internal void AddDilate() { this.items.Add(new ImageFilter(ImageProcessingFilterType.Dilate, null)); }

        internal void AddVerticalLinesRemover() { this.items.Add(new ImageFilter(ImageProcessingFilterType.RemoveVerticalLines, null)); }

        internal void AddHorizontalLinesRemover() { this.items.Add(new ImageFilter(ImageProcessingFilterType.RemoveHorizontalLines, null)); }

        internal void AddMedian() { this.items.Add(new ImageFilter(ImageProcessingFilterType.Median, new MedianParams())); }

        internal void AddGammaCorrection(double gamma = 1.4) { this.items.Add(new ImageFilter(ImageProcessingFilterType.Gamma, new GammaParams(gamma))); }

        internal void Clear()
        {
            this.items.Clear();
        }

        internal List<ImageFilter> GetCollection()
        {
            return new List<ImageFilter>(this.items);
        }

        // the OCR settings analyser's (ImageFilterSettings.BuildFilters, OcrPageSettings)
        internal void AddGrayscale() { this.items.Add(new ImageFilter(ImageProcessingFilterType.Grayscale, null)); }

        internal void AddContrast(int contrast) { this.items.Add(new ImageFilter(ImageProcessingFilterType.Contrast, new ContrastParams(contrast))); }

        internal void SerializeForProfile(ref JsonObject json, bool a)
        {
            JArray array = new JArray();
            foreach (ImageFilter filter in this.items)
            {
                string argument = Argument(filter.brih);
                array.Add(argument == null ? filter.Type.ToString() : filter.Type + "(" + argument + ")");
            }
            json[ProfileKey] = array;
        }

        private static string Argument(FilterParams arguments)
        {
            if (arguments is GammaParams gamma) return gamma.bria.ToString(CultureInfo.InvariantCulture);
            if (arguments is ContrastParams contrast) return contrast.brib.ToString(CultureInfo.InvariantCulture);
            if (arguments is ScaleParams scale) return scale.brid.ToString(CultureInfo.InvariantCulture);
            if (arguments is FitParams fit) return fit.brif.ToString(CultureInfo.InvariantCulture);
            return null;
        }

        internal static ImageFilter Parse(string text)
        {
            int open = text.IndexOf('(');
            string name = open < 0 ? text : text.Substring(0, open);
            string argument = open < 0 ? null : text.Substring(open + 1).TrimEnd(')');
            ImageProcessingFilterType type = (ImageProcessingFilterType)Enum.Parse(typeof(ImageProcessingFilterType), name);
            FilterParams arguments;
            switch (type)
            {
                case ImageProcessingFilterType.Gamma: arguments = new GammaParams(double.Parse(argument, CultureInfo.InvariantCulture)); break;
                case ImageProcessingFilterType.Contrast: arguments = new ContrastParams(int.Parse(argument, CultureInfo.InvariantCulture)); break;
                case ImageProcessingFilterType.Scale: arguments = new ScaleParams(double.Parse(argument, CultureInfo.InvariantCulture)); break;
                case ImageProcessingFilterType.Fit: arguments = new FitParams(int.Parse(argument, CultureInfo.InvariantCulture)); break;
                case ImageProcessingFilterType.Median: arguments = new MedianParams(); break;
                case ImageProcessingFilterType.Deskew: arguments = new FilterParams(); break;
                default: arguments = null; break;
            }
            return new ImageFilter(type, arguments);
        }

        public IEnumerator<ImageFilter> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    // Loads a profile's filters into a collection.
    internal sealed class ConfigLoader : IDisposable
    {
        private readonly ImagePreprocessingFiltersCollection filters;

        internal ConfigLoader(ImagePreprocessingFiltersCollection filters)
        {
            this.filters = filters;
        }

        internal void Reload(string content)
        {
            JArray array = JObject.Parse(content)[ImagePreprocessingFiltersCollection.ProfileKey] as JArray;
            if (array == null)
            {
                return;
            }
            foreach (JToken item in array)
            {
                this.filters.Add(ImagePreprocessingFiltersCollection.Parse((string)item));
            }
        }

        public void Dispose()
        {
        }
    }
}
