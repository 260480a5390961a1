/*
 * Starts the WinForms application. Main installs exception handlers, registers a design-time
 * editor and display settings, then loads an optional encoded white-labeling file and an optional
 * plain custom settings file from the executable's folder into static fields. Main returns without
 * showing MainForm in three cases: the white-label expiration precedes the build date, the host is
 * flagged as blocked, or the trial check returns a positive count. DecodeXorBase64 prepares the
 * white-labeling text for ConfigDeserializer.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Bytescout.PDFExtractor;
using SelnoVo;
using SelnoVo.Properties;
using System.Text;
using System.Globalization;

internal static class AppStartup
{
    internal static Config MainConfig = new Config();

    /// <summary>
    /// Stays null when its file is absent or fails to load, and CustomSettings below behaves the
    /// same way, so readers must check both for null.
    /// </summary>
    internal static WhiteLabelingConfig WhiteLabel = null;

    internal static CustomConfig CustomSettings = null;

    internal static string PrimaryLabel =
        "https://bytescout.com/download/web-installer/pdf_multitool_latest/pdftransformdata.js";

    internal static string SecondaryLabel =
        "https://bytescout.com/getinfopdfmultitool.html";

    internal static string TertiaryLabel =
        "https://bytescout.com/download/web-installer/pdf_multitool_latest/pdftransformdata.js";

    internal static string QuaternaryLabel = "https://bytescout.com/downloads/pdfmultitool/";

    internal static string QuinaryLabel =
        "https://bytescout.com/download/web-installer/pdf_multitool_latest/pdftransformdata.js";

    internal static string SenaryLabel =
        "https://bytescout.com/download/web-installer/pdf_multitool_latest/appcast.xml";

    [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
    extern static bool SetProcessDPIAware();

    [STAThread]
    private static void Main(string[] args)
    {
        string license = "";

        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        Application.ThreadException += Application_ThreadException;

        // Attaches an editor attribute to ImagePreprocessingFiltersCollection at runtime, so
        // property grids edit that type through the filters form.
        TypeDescriptionProvider td = TypeDescriptor.AddAttributes(
            typeof(ImagePreprocessingFiltersCollection),
            new EditorAttribute(typeof(ImagePreprocessingFiltersForm.ImagePreprocessingFiltersEditor), typeof(UITypeEditor)));

        // user32 is there on Windows only
        if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
        {
            // Runs only on Windows NT 6 or later and before any window is created, so DPI scaling
            // applies from the start.
            SetProcessDPIAware();
        }
        Application.EnableVisualStyles();
        // Must run before the first window is created, or WinForms throws
        // InvalidOperationException.
        Application.SetCompatibleTextRenderingDefault(false);

        // READ WHITE LABELING CONFIG:
        string applicationDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "";

        string whiteLabelingConfigFile = Path.Combine(applicationDir, Resources.WhiteLabelingDataFileName);
        string customConfigFile = Path.Combine(applicationDir,  Resources.CustomConfigFileName);

       
        if (File.Exists(whiteLabelingConfigFile))
        {
            // A read, decode or parse failure shows the exception text and continues with
            // WhiteLabel still null, which skips the expiration check below.
            try
            {
                // Convert data to the Config structure:
                WhiteLabel =
                    ConfigDeserializer.Deserialize<WhiteLabelingConfig>(
                        DecodeXorBase64(File.ReadAllText(whiteLabelingConfigFile), license));
            }
            catch(Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }

            // Check trial limitations
            if (WhiteLabel != null && WhiteLabel.LicenseExpirationDate != null)
            { 
                // Both dates must match yyyy-MM-dd exactly, otherwise ParseExact throws
                // FormatException, and this call sits outside the try block.
                DateTime expirationDate = DateTime.ParseExact(WhiteLabel.LicenseExpirationDate,
                    "yyyy-MM-dd",
                    CultureInfo.InvariantCulture);

                DateTime curDate = DateTime.ParseExact(BuildInfo.BuildDate,
                "yyyy-MM-dd",
                CultureInfo.InvariantCulture);

                // Compares the build date, not today's date; a build dated on the expiration day
                // passes, while one dated a day later returns before any form opens.
                if (curDate > expirationDate)
                {
                    MessageBox.Show(Resources.BuildHasExpired);
                    return;
                }
            }
        }

        // Read as plain text, without the XOR decoding applied to the white-labeling file.
        if (File.Exists(customConfigFile))
        {
            try
            {
                // Convert data to the Config structure:
                CustomSettings =
                    ConfigDeserializer.Deserialize<CustomConfig>(
                        System.IO.File.ReadAllText(customConfigFile));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        if (RuntimeFlags.IsHostBlocked)
        {
            MessageBox.Show(Resources.HostBlockedBanner, Resources.TrialConfigurationTitle);
            return;
        }

        int trialRemainingDays = ProcessMatcher.FindProcessId();


        // A positive return shows the count in a message and ends Main without the main form; zero
        // or a negative value starts MainForm with the command-line arguments.
        if (trialRemainingDays > 0)
        {
            MessageBox.Show(string.Format(Resources.TrialRemainingDaysBanner, trialRemainingDays), Resources.TrialConfigurationTitle);
        }
        else
        {
            Application.Run(new MainForm(args));
        }
    }

    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        object exception = e.ExceptionObject;
        // The body runs at most once because of the break; choosing Abort calls Application.Exit,
        // and any other choice returns.
        while (exception != null)
        {
            ThreadExceptionDialog eDlg = new ThreadExceptionDialog((Exception)e.ExceptionObject);
            if (eDlg.ShowDialog() == DialogResult.Abort)
            {
                Application.Exit();
            }

            break;
        }
    }


    static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        Exception exception = e.Exception;
        // Same single-pass pattern for UI-thread exceptions, where Abort exits the application.
        while (exception != null)
        {
            ThreadExceptionDialog designExeptionDialog = new ThreadExceptionDialog(e.Exception);

            if (designExeptionDialog.ShowDialog() == DialogResult.Abort)
            {
                Application.Exit();
            }

            break;
        }
    }

    internal static string DecodeXorBase64(string value, string key)
    {
        // Decodes Base64 to bytes and reads them as UTF-8, then XORs each character with the key
        // character at index modulo key length, so index 5 with a 3-character key uses key[2].
        byte[] b64 = Convert.FromBase64String(value);
        string protectedString = System.Text.Encoding.UTF8.GetString(b64);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < protectedString.Length; i++)
        {
            sb.Append((char)(protectedString[i] ^ key[i % key.Length]));
        }

        return sb.ToString();
    }
}
