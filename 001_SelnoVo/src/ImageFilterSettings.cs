// Holds image preprocessing filter options used for text recognition.
internal class ImageFilterSettings
{
    /// <summary>
    /// Set once in the constructor; each flag enables one filter in BuildFilters.
    /// </summary>
    private readonly bool m_deskew;
    private readonly bool m_grayscale;
    private readonly bool m_horizontalLinesRemover;
    private readonly bool m_verticalLinesRemover;
    private readonly bool m_dilate;
    /// <summary>
    /// Adds a second dilate filter after the first, so with both flags set dilation is applied
    /// twice.
    /// </summary>
    private readonly bool m_secondDilate;
    /// <summary>
    /// NaN means no gamma filter. Any other value, 1.0 included, adds one.
    /// </summary>
    private readonly double m_gammaCorrection;
    /// <summary>
    /// Zero means no contrast filter. Any nonzero value, negative included, is passed through.
    /// </summary>
    private readonly int m_contrast;

    internal ImageFilterSettings(
        bool deskew,
        bool grayscale,
        bool horizontalLinesRemover,
        bool verticalLinesRemover,
        bool dilate,
        bool secondDilate,
        double gammaCorrection,
        int contrast
    )
    {
        m_deskew = deskew;
        m_grayscale = grayscale;
        m_horizontalLinesRemover = horizontalLinesRemover;
        m_verticalLinesRemover = verticalLinesRemover;
        m_dilate = dilate;
        m_secondDilate = secondDilate;
        m_gammaCorrection = gammaCorrection;
        m_contrast = contrast;
    }

    public bool Deskew { get { return m_deskew; } }

    public bool Grayscale { get { return m_grayscale; } }

    public bool HorizontalLinesRemover { get { return m_horizontalLinesRemover; } }

    public bool VerticalLinesRemover { get { return m_verticalLinesRemover; } }

    public bool Dilate { get { return m_dilate; } }

    public bool SecondDilate { get { return m_secondDilate; } }

    public double GammaCorrection { get { return m_gammaCorrection; } }

    public int Contrast { get { return m_contrast; } }

    public Bytescout.PDFExtractor.ImagePreprocessingFiltersCollection BuildFilters()
    {
        // A fresh collection is built on every call in a fixed order: deskew, grayscale,
        // horizontal and vertical line removal, dilate, second dilate, gamma, contrast. With every
        // flag off, NaN gamma and zero contrast, the collection is empty.
        Bytescout.PDFExtractor.ImagePreprocessingFiltersCollection result = new Bytescout.PDFExtractor.ImagePreprocessingFiltersCollection();
        if(m_deskew)
        {
            result.AddDeskew();
        }

        if (m_grayscale)
        {
            result.AddGrayscale();
        }

        if (m_horizontalLinesRemover)
        {
            result.AddHorizontalLinesRemover();
        }

        if(m_verticalLinesRemover)
        {
            result.AddVerticalLinesRemover();
        }

        if (m_dilate)
        {
            result.AddDilate();
        }

        if (m_secondDilate)
        {
            result.AddDilate();
        }

        if(!double.IsNaN(m_gammaCorrection))
        {
            result.AddGammaCorrection(m_gammaCorrection);
        }

        if (m_contrast != 0)
        {
            result.AddContrast(m_contrast);
        }

        return result;
    }

    public string Serialize(string ocrLanguage, bool format = false, bool singleQuotes = false, bool alreadyListed = false)
    {
        Bytescout.PDFExtractor.ImagePreprocessingFiltersCollection filters = BuildFilters();
        JsonObject json = new JsonObject();
        // The filters write their settings into the JSON object passed by reference.
        filters.SerializeForProfile(ref json, false);

        if (!alreadyListed)
        {
            // Unless the caller already supplies the list, the filter object is wrapped as a
            // property with an empty name. That property holds an array with one object, which
            // maps the OCR language to the filters.
            json = new JsonObject { 
                            new JsonProperty("", new JsonArray {
                                new JsonObject {
                                    new JsonProperty(ocrLanguage, json)
                            } })
            };
        }

        using (System.IO.StringWriter writer = new System.IO.StringWriter())
        using(JsonTextWriter jsonWriter = new JsonTextWriter(writer))
        {
            jsonWriter.Formatting = format ? FieldFormat.Indented : FieldFormat.None;
            // Invariant culture keeps a dot as the decimal separator for values such as gamma,
            // whatever the machine's locale.
            jsonWriter.Culture = System.Globalization.CultureInfo.InvariantCulture;
            if (singleQuotes)
            {
                // Switches the quote character from double quotes to apostrophes for both keys and
                // strings.
                jsonWriter.QuoteChar = '\'';
            }

            JsonSerializer serializer = new JsonSerializer();
            serializer.Serialize(jsonWriter, json);
            return writer.ToString();
        }
    }
}
