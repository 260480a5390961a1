// Picks the OCR language, as the code of its language data file (for example "eng"; several joined by '+'). The list
// holds the languages whose data files the program's tessdata folder and the system's hold; any code can be typed.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal class LanguagePicker : UserControl
{
    private readonly ComboBox languages = new ComboBox();

    internal LanguagePicker()
    {
        languages.Dock = DockStyle.Fill;
        languages.DropDownStyle = ComboBoxStyle.DropDown;
        string[] folders = { Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) ?? "", "tessdata"), "/usr/share/tesseract-ocr/5/tessdata" };
        foreach (string code in folders.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*.traineddata"))
            .Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(code => code))
        {
            languages.Items.Add(code);
        }
        languages.TextChanged += (sender, e) => LanguageChanged?.Invoke(this, EventArgs.Empty);
        Controls.Add(languages);
        Height = languages.Height;
    }

    public event EventHandler LanguageChanged;

    public string Language
    {
        get { return languages.Text; }
        set { languages.Text = value ?? ""; }
    }
}
