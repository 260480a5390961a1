// The modes of the layout stage. TableExtractorBase casts the extractor's settings to them, so their numbering follows
// those settings: DetectionMode follows ColumnDetectionMode (ContentGroupsAndBorders, ContentGroups, Borders,
// BorderedTables, ContentGroupsAI), LayoutMode2 follows LineGroupingMode (None, GroupByRows, ...), ImageMode follows
// OCRMode (Off first), Alignment follows OCRCacheMode (Off, WholePage).

/// <summary>How the cell grid finds its columns.</summary>
internal enum DetectionMode
{
    Standard,
    Simple,
    FixedGrid,
    LineBreaking,
    Clustered,
    Grouped,
    UseIntersectingObjects,
    Disabled
}

/// <summary>How rows of the cell grid are grouped.</summary>
internal enum LayoutMode2
{
    None,
    Off = None,
    GridRows
}

/// <summary>The OCR mode of a page.</summary>
internal enum ImageMode
{
    None,
    Text,
    Excel,
    Csv,
    Json,
    Xml,
    Html,
    Table,
    Strict,
    StrictText,
    StrictColumns,
    StrictRows,
    StrictCells,
    StrictGrid,
    Default,
    // the OCR service's page kinds (how a page is drawn for OCR) and the OCR tools' modes
    Comics,
    Photo,
    Illustration,
    Manga,
    Graph,
    Painting,
    Scan,
    SmartPhoto,
    Poster,
    Grayscale,
    Ocr,
    Searchable,
    Combine
}

/// <summary>How cached OCR results are matched against the page area.</summary>
internal enum Alignment
{
    Exact,
    Inside
}

/// <summary>What a layout item is: text, or a part of a form.</summary>
internal enum FieldKind
{
    Text,
    TextField,
    Container,
    CheckBox,
    RadioButton,
    ComboBox,
    ListBox,
    Button,
    // a recognized word, which is not drawn
    Invisible
}
