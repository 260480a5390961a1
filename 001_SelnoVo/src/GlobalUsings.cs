// Names under which the code calls served-package classes.
global using OptionValue = Newtonsoft.Json.Linq.JToken;
global using JsonArray = Newtonsoft.Json.Linq.JArray;
global using FieldFormat = Newtonsoft.Json.Formatting;
global using JsonProperty = Newtonsoft.Json.Linq.JProperty;
global using JsonValue = Newtonsoft.Json.Linq.JValue;
global using SettingValue = Newtonsoft.Json.Linq.JToken;
global using SkipSerialization = Newtonsoft.Json.JsonIgnoreAttribute;
global using FlagBase = Org.BouncyCastle.Crypto.ICipherParameters;
global using JsonTextWriter = Newtonsoft.Json.JsonTextWriter;
global using JsonSerializer = Newtonsoft.Json.JsonSerializer;

// One class under two renamings: the root family's names for the SDK family's classes,
// and the SDK family's names for the PDF core's (stubs/PdfCore).
global using ExtractorBase = Bytescout.PDFExtractor.BaseExtractor;
global using DiffSettings = RegistrationInfo;
global using DocumentInfo2 = Bytescout.PDFViewer.LicenseInfo;
global using LicenseInformation = Bytescout.PDFViewer.LicenseInfo;
global using InternalDocument = Document;
global using DocumentDecryptor = PdfDocument3;
global using WrongPasswordException = EncryptedStreamException;
global using DocumentOptions = IExportPanel;
global using ImageRenderOptions = Bytescout.PDFRenderer.RenderingOptions;
global using DocumentSecurity = RegistrationInfo;
global using DocumentInfo = Bytescout.PDFViewer.LicenseInfo;
global using DocumentException = ExtractionException;
global using DocumentLockedException = ExtractionCancelledException;
global using OperationCancelledException = ExtractionCancelledException;
global using LoadException = DocumentLoadingException;
global using PasswordException = InvalidPasswordException;
global using ProgressStage = OperationType;
global using UtilityParams = ExportSettings;
// LibTiff.NET's names (BitMiracle.LibTiff.NET) as the TIFF writers call them
global using PdfPageSource = BitMiracle.LibTiff.Classic.Tiff;
global using CopyState = BitMiracle.LibTiff.Classic.PlanarConfig;
global using CopyFlag = BitMiracle.LibTiff.Classic.FillOrder;

// The SDK family's names for the spreadsheet writer (XLSXWorkbook is ChannelWriter).
global using XLSXWorkbook = ChannelWriter;
global using XLSXWorksheet = Worksheet;
global using IXLSXRangeCell = Cell;
global using ExtractorEngine = Bytescout.PDFExtractor.TextExtractor;
global using InternalPage = LayoutEngine;
global using PDFPage = LayoutEngine;
global using TextPage = PageData;
global using PDFTextPage = PageData;
global using RegionMode = AreaUsageMode;
global using PDFWordMatchingMode = Bytescout.PDFExtractor.EWordMatchingMode;
global using ImageObject = ContentRange;
global using OutlineCollection = Bytescout.Internal.ComHelper;

// The other version's panels (namespace SelnoVo): their one panel interface and their one settings dialog.
global using IOwnerForm = SelnoVo.IPropertiesControl;
global using ILoadableUserControl = SelnoVo.IPropertiesControl;
global using PropertiesExtractTextAsCSV_imagePreprocessing = SelnoVo.DialogOCRSettings;
global using FormJSONViewer = SelnoVo.DialogOCRSettings;

// The root family's names for the SDK family's text engines (one copy is built: the one the panels reach).
global using CsvTextExtractor = Bytescout.PDFExtractor.CSVExtractor;
global using ListDocument = Bytescout.PDFExtractor.JSONExtractor;

// The HTML extractor's types (the other version's namespace Bytescout.PDF2HTML); the JSON extractor and the root
// family use them too.
global using OutputImageFormat = Bytescout.PDF2HTML.OutputImageFormat;
global using ImageHandling = Bytescout.PDF2HTML.ImageHandling;
global using HTMLExtractor = HtmlExtractor;
global using CssPage = PageRenderer4;
global using TextOrderMode = Bytescout.PDFExtractor.ColumnDetectionMode;
global using LineGroupingMode2 = Bytescout.PDF2HTML.LineGroupingMode;
