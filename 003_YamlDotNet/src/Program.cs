using System;
using System.IO;
using System.Windows.Forms;
using ByteScout.DocumentParser;

namespace TemplateEditor
{
    internal static class Program
    {
        /// <summary>
        /// Opens the template file named on the command line (its first template), else a new one.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Template template = new Template();
            if (args.Length > 0)
            {
                try
                {
                    template = Template.LoadFromString(File.ReadAllText(args[0]), Path.GetFileNameWithoutExtension(args[0]))[0];
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, Application.ProductName);
                }
            }
            Application.Run(new MainForm(template));
        }
    }
}
