// The licence state: the extractors' registration (BaseExtractor.RegInfo; the root family names the same object
// ConfigFlags, Settings or Info, and its type DiffSettings). This copy is an unregistered evaluation copy: no name or
// key is checked or accepted, every flag that unlocks a feature answers false and every flag that restricts one answers
// true. Only a test's own call sets Licensed.
using System.Reflection;
using Bytescout.PDFViewer;

internal class RegistrationInfo
{
    internal static bool Licensed { get; set; }

    internal string Name { get; set; }

    internal string Key { get; set; }

    internal bool IsRegistered => Licensed;

    internal bool IsUnlocked => Licensed;

    internal bool IsValidated => Licensed;

    internal bool IsActivated => Licensed;

    internal bool IsKeyValid => Licensed;

    internal bool LicenseValid => Licensed;

    internal bool FeatureEnabled => Licensed;

    internal bool OcrLicensed => Licensed;

    internal bool AllowCsv => Licensed;

    internal bool SpreadsheetAllowed => Licensed;

    // the spreadsheet writer's names (ChannelWriter's Checks)
    internal bool IsValid => Licensed;

    internal bool IsEnabled => Licensed;

    internal bool IsAvailable => Licensed;

    internal bool IsAllowed => Licensed;

    internal bool RequiresValidation => !Licensed;

    internal bool RequiresActivation => !Licensed;

    internal bool LicenseRequired => !Licensed;

    internal bool IsRestricted => !Licensed;

    internal bool IsLimited => !Licensed;

    internal bool RestrictionEnabled => !Licensed;

    internal bool OcrRestricted => !Licensed;

    // The renderer's evaluation state (a reader's EvaluationMode): an evaluation copy in its trial (the start's
    // expiry check lets it run), whose features are those of its licence.
    internal bool EvaluationMode => !Licensed;

    internal bool IsExpired => false;

    internal System.Collections.Generic.List<string> SupportedFeatures => new System.Collections.Generic.List<string> { GetLicenseInfo().LicenseType };

    internal bool TextExtractionAllowed => Licensed;

    internal bool IncludesJSONExtractor => Licensed;

    // where the trial counts from: the table detector sets it back to 0 on each load (the stand-in keeps no trial)
    internal void SetOffset(long offset)
    {
    }

    internal LicenseInfo GetLicenseInfo()
    {
        return new LicenseInfo
        {
            LicenseType = Licensed ? "Licensed" : "Evaluation",
            LicenseKey = Key,
            DLLVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString()
        };
    }
}
