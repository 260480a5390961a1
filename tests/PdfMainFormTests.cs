using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelnoVo;
using Xunit;

namespace Tests
{
    // 001's main window: open, view and navigate, password prompt, and the toolbar's dialogs (print: PdfRenderingToolsTests).
    [Collection("PdfMainForm")]
    public class PdfMainFormTests : IDisposable
    {
        private readonly MainForm form;

        public PdfMainFormTests()
        {
            // the side bar reads a hidden resource name (it would stop on a message box): hide it
            AppStartup.WhiteLabel = new WhiteLabelingConfig { HideSideBar = true };
            form = new MainForm(new string[0]);
            form.CreateControl();
        }

        public void Dispose()
        {
            form.Dispose();
            AppStartup.WhiteLabel = null;
            if (Directory.Exists(PdfTestFiles.Folder))
                Directory.Delete(PdfTestFiles.Folder, true);
        }

        internal static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        // Runs an action that shows a modal dialog; answers the dialog with `answer` and returns its type.
        internal static Type Answer(Action action, Action<Form> answer)
        {
            Type shown = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Modal)
                    {
                        timer.Stop();
                        shown = open.GetType();
                        answer(open);
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void OpenShowsTheDocumentAndPutsItFirstInTheRecentList()
        {
            string path = PdfTestFiles.Plain(3);
            form.OpenDocument(path);

            Assert.True(form.IsDocumentLoaded);
            Assert.Equal(3, form.PageCount);
            Assert.Equal(0, form.CurrentPageIndex);
            Call(form, "PopulateRecentFiles", form, EventArgs.Empty);
            Assert.Equal(path, Get<ToolStripSplitButton>(form, "openSplitButton").DropDownItems[0].Tag);
        }

        [Fact]
        public void EachPageKeepsItsOwnSelection()
        {
            form.OpenDocument(PdfTestFiles.Plain(2));
            form.SelectedObjectType = typeof(ExportPanel);
            var area = new RectangleF(10, 10, 50, 40);
            form.SelectionInPoints = new[] { area };

            form.CurrentPageIndex = 1;
            Assert.Empty(form.SelectionInPoints);

            form.CurrentPageIndex = 0;
            Assert.Equal(new[] { area }, form.SelectionInPoints);
        }

        [Fact]
        public void ContextMenuClearsTheSelection()
        {
            form.OpenDocument(PdfTestFiles.Plain(1));
            form.SelectionInPoints = new[] { new RectangleF(10, 10, 50, 40) };
            var menu = new ContextMenuStrip();
            Call(form, "BuildContextMenu", form, menu);

            Assert.True(menu.Items[0].Enabled);
            menu.Items[0].PerformClick();

            Assert.Empty(form.SelectionInPoints);
        }

        [Fact]
        public void OverlayMenuDrawsTheRegionsOfAJsonFile()
        {
            form.OpenDocument(PdfTestFiles.Plain(2));
            string json = Path.Combine(PdfTestFiles.Folder, "regions.json");
            File.WriteAllText(json, "{ 'properties': { }, 'page_elements': [ { 'class': 'default', 'selection_rect': [ { 'x': 10, 'y': 20, 'w': 30, 'h': 40 } ] }, " +
                "{ 'id': 0, 'selection_rect': [ { 'x': 1, 'y': 2, 'w': 3, 'h': 4 }, { 'x': 5, 'y': 6, 'w': 7, 'h': 8 }, { 'x': 11, 'y': 12, 'width': 13, 'height': 14 } ], 'highlight_rect': [ { 'x': 9, 'y': 8, 'w': 7, 'h': 6 } ] } ] }");
            // the overlay submenu (the context menu's last item), its fourth item, answered in Mono's open dialog
            Action load = () =>
            {
                var menu = new ContextMenuStrip();
                Call(form, "BuildContextMenu", form, menu);
                Answer(() => menu.Items.OfType<ToolStripMenuItem>().Last().DropDownItems[3].PerformClick(), dialog =>
                {
                    var controls = new System.Collections.Generic.List<Control>();
                    Action<Control> walk = null;
                    walk = parent => { foreach (Control child in parent.Controls) { controls.Add(child); walk(child); } };
                    walk(dialog);
                    controls.Single(control => control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown).Text = json;
                    controls.OfType<Button>().First(button => button.Text.Contains("Open")).PerformClick();
                });
            };

            load();
            Assert.Equal(new[] { new RectangleF(1, 2, 3, 4), new RectangleF(5, 6, 7, 8) }, Get<System.Collections.Generic.List<RectangleF>>(form, "PrimaryRegions"));
            Assert.Equal(new[] { new RectangleF(9, 8, 7, 6) }, Get<System.Collections.Generic.List<RectangleF>>(form, "HighlightRegions"));
            // an object with width and height is drawn as the second kind of region
            Assert.Equal(new[] { new RectangleF(11, 12, 13, 14) }, Get<System.Collections.Generic.List<RectangleF>>(form, "BlueRegions"));
            // another page takes the default entry
            form.CurrentPageIndex = 1;
            load();
            Assert.Equal(new[] { new RectangleF(10, 20, 30, 40) }, Get<System.Collections.Generic.List<RectangleF>>(form, "PrimaryRegions"));
            Assert.Empty(Get<System.Collections.Generic.List<RectangleF>>(form, "HighlightRegions"));
        }

        [Fact]
        public void EncryptedDocumentAsksForItsPassword()
        {
            Type asked = Answer(() => form.OpenDocument(PdfTestFiles.Encrypted()), dialog =>
            {
                Get<TextBox>(dialog, "inputTextBox").Text = "secret";
                dialog.DialogResult = DialogResult.OK;
            });

            Assert.Equal(typeof(TextInputDialog), asked);
            Assert.True(form.IsDocumentLoaded);
            Assert.Equal("secret", form.DocumentPassword);
        }

        [Theory]
        [InlineData("preferencesButton", typeof(AboutForm))]
        [InlineData("openButton", typeof(StartupOptionsForm))]
        [InlineData("supportButton", typeof(LicenseDialog))]
        public void ToolbarButtonOpensItsDialog(string button, Type dialog)
        {
            Assert.Equal(dialog, Answer(() => Get<ToolStripButton>(form, button).PerformClick(), shown => shown.DialogResult = DialogResult.Cancel));
        }

        [Fact]
        public void MalformedLicenceKeyIsNotKept()
        {
            AppStartup.MainConfig.LicenseName = "";
            AppStartup.MainConfig.LicenseKey = "";
            Answer(() => Call(form, "ShowLicenseDialog", form, EventArgs.Empty), shown =>
            {
                var dialog = (LicenseDialog)shown;
                dialog.bqet = "Someone";
                dialog.bqeu = "not-a-key";
                dialog.DialogResult = DialogResult.OK;
            });

            Assert.Equal("", AppStartup.MainConfig.LicenseKey);
            Assert.Equal("", AppStartup.MainConfig.LicenseName);
        }
    }

    // PDF files the 001 tests open: a plain one with numbered pages and one whose user password is "secret".
    internal static class PdfTestFiles
    {
        internal static string Plain(int pages)
        {
            var objects = new System.Collections.Generic.List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(i => (4 + 2 * i) + " 0 R")) + "] /Count " + pages + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            for (int i = 0; i < pages; i++)
            {
                string content = "BT /F1 24 Tf 20 150 Td (Page " + (i + 1) + ") Tj ET 0 0 1 rg 20 20 160 100 re f";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new System.Collections.Generic.List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Write(Encoding.ASCII.GetBytes(pdf.ToString()));
        }

        internal static string Encrypted()
        {
            return Write(System.Convert.FromBase64String(EncryptedPdf));
        }

        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "pdftests");

        private static string Write(byte[] data)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, System.Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, data);
            return path;
        }

        // One page (a blue square), RC4 128-bit, user password "secret", owner password "owner".
        private const string EncryptedPdf =
            "JVBERi0xLjcKJcfsj6IKJSVJbnZvY2F0aW9uOiBncyAtcSAtc0RFVklDRT1wZGZ3cml0ZSAtc093bmVyUGFzc3dvcmQ9PyAtc1Vz" +
            "ZXJQYXNzd29yZD0/IC1kRW5jcnlwdGlvblI9MyAtZEtleUxlbmd0aD0xMjggPyA/ID8KNSAwIG9iago8PC9MZW5ndGggNiAwIFIv" +
            "RmlsdGVyIC9GbGF0ZURlY29kZT4+CnN0cmVhbQr3W4iqjqz7WzTFS3JDwZVG3a43AlcvoTvvzbn+1ig7eaSvz/zxVMp/UExlbmRz" +
            "dHJlYW0KZW5kb2JqCjYgMCBvYmoKNDIKZW5kb2JqCjQgMCBvYmoKPDwvVHlwZS9QYWdlL01lZGlhQm94IFswIDAgMTAwIDEwMF0K" +
            "L1BhcmVudCAzIDAgUgovUmVzb3VyY2VzPDwvUHJvY1NldFsvUERGXQo+PgovQ29udGVudHMgNSAwIFIKPj4KZW5kb2JqCjMgMCBv" +
            "YmoKPDwgL1R5cGUgL1BhZ2VzIC9LaWRzIFsKNCAwIFIKXSAvQ291bnQgMQo+PgplbmRvYmoKMSAwIG9iago8PC9UeXBlIC9DYXRh" +
            "bG9nIC9QYWdlcyAzIDAgUgovTWV0YWRhdGEgNyAwIFIKPj4KZW5kb2JqCjcgMCBvYmoKPDwvVHlwZS9NZXRhZGF0YQovU3VidHlw" +
            "ZS9YTUwvTGVuZ3RoIDExNzM+PnN0cmVhbQo8P3hwYWNrZXQgYmVnaW49J++7vycgaWQ9J1c1TTBNcENlaGlIenJlU3pOVGN6a2M5" +
            "ZCc/Pgo8P2Fkb2JlLXhhcC1maWx0ZXJzIGVzYz0iQ1JMRiI/Pgo8eDp4bXBtZXRhIHhtbG5zOng9J2Fkb2JlOm5zOm1ldGEvJyB4" +
            "OnhtcHRrPSdYTVAgdG9vbGtpdCAyLjkuMS0xMywgZnJhbWV3b3JrIDEuNic+CjxyZGY6UkRGIHhtbG5zOnJkZj0naHR0cDovL3d3" +
            "dy53My5vcmcvMTk5OS8wMi8yMi1yZGYtc3ludGF4LW5zIycgeG1sbnM6aVg9J2h0dHA6Ly9ucy5hZG9iZS5jb20vaVgvMS4wLyc+" +
            "CjxyZGY6RGVzY3JpcHRpb24gcmRmOmFib3V0PSIiIHhtbG5zOnBkZj0naHR0cDovL25zLmFkb2JlLmNvbS9wZGYvMS4zLycgcGRm" +
            "OlByb2R1Y2VyPSdHUEwgR2hvc3RzY3JpcHQgMTAuMDAuMCcvPgo8cmRmOkRlc2NyaXB0aW9uIHJkZjphYm91dD0iIiB4bWxuczp4" +
            "bXA9J2h0dHA6Ly9ucy5hZG9iZS5jb20veGFwLzEuMC8nPjx4bXA6TW9kaWZ5RGF0ZT4yMDI2LTEyLTEzVDEyOjEzOjIzWjwveG1w" +
            "Ok1vZGlmeURhdGU+Cjx4bXA6Q3JlYXRlRGF0ZT4yMDI2LTEyLTEzVDEyOjEzOjIzWjwveG1wOkNyZWF0ZURhdGU+Cjx4bXA6Q3Jl" +
            "YXRvclRvb2w+VW5rbm93bkFwcGxpY2F0aW9uPC94bXA6Q3JlYXRvclRvb2w+PC9yZGY6RGVzY3JpcHRpb24+CjxyZGY6RGVzY3Jp" +
            "cHRpb24gcmRmOmFib3V0PSIiIHhtbG5zOnhhcE1NPSdodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvbW0vJyB4YXBNTTpEb2N1" +
            "bWVudElEPSd1dWlkOjI0NmNhZDM4LTJmMGItMTFmZC0wMDAwLTNiZTcwOWUzNWU4YicvPgo8cmRmOkRlc2NyaXB0aW9uIHJkZjph" +
            "Ym91dD0iIiB4bWxuczpkYz0naHR0cDovL3B1cmwub3JnL2RjL2VsZW1lbnRzLzEuMS8nIGRjOmZvcm1hdD0nYXBwbGljYXRpb24v" +
            "cGRmJz48ZGM6dGl0bGU+PHJkZjpBbHQ+PHJkZjpsaSB4bWw6bGFuZz0neC1kZWZhdWx0Jz5VbnRpdGxlZDwvcmRmOmxpPjwvcmRm" +
            "OkFsdD48L2RjOnRpdGxlPjwvcmRmOkRlc2NyaXB0aW9uPgo8L3JkZjpSREY+CjwveDp4bXBtZXRhPgogICAgICAgICAgICAgICAg" +
            "ICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAg" +
            "ICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCjw/eHBhY2tldCBlbmQ9J3cnPz4K" +
            "ZW5kc3RyZWFtCmVuZG9iagoyIDAgb2JqCjw8L1Byb2R1Y2VyKCNcMjAxLlwzNjIgXDMxM1wzNDFcMjEyXDAyMlwzNDZcMjI3XDM0" +
            "MFV6XDMwMlwwMzRcMjQyJUJcMjAyXDMyMFwwMjZcMzUwKQovQ3JlYXRpb25EYXRlKCBcMzUzUFwzNDJVXDIyNVwyNzdcMzEzV1wy" +
            "NDZcMzA1XDI0MFxyOVwyMDRcMDE3XDMxMSVcXFwyMjVcMzIwXGJcMzc3KQovTW9kRGF0ZSggXDM1M1BcMzQyVVwyMjVcMjc3XDMx" +
            "M1dcMjQ2XDMwNVwyNDBccjlcMjA0XDAxN1wzMTElXFxcMjI1XDMyMFxiXDM3Nyk+PmVuZG9iago4IDAgb2JqCjw8L0ZpbHRlciAv" +
            "U3RhbmRhcmQgL1YgMiAvTGVuZ3RoIDEyOCAvUiAzIC9QIDQyOTQ5NjcyOTIgL08gKFxytYVfxTJlaedlkGyvZORCmkwg1umW/e+W" +
            "PptQgPnggykKL1UgKM6OlVxuWFE/rkd3hID8nDI/XCi/Tl5OdYpBZABOVv/6AQgpPj4KZW5kb2JqCnhyZWYKMCA5CjAwMDAwMDAw" +
            "MDAgNjU1MzUgZiAKMDAwMDAwMDQyOSAwMDAwMCBuIAowMDAwMDAxNzQyIDAwMDAwIG4gCjAwMDAwMDAzNzAgMDAwMDAgbiAKMDAw" +
            "MDAwMDI1NiAwMDAwMCBuIAowMDAwMDAwMTI2IDAwMDAwIG4gCjAwMDAwMDAyMzggMDAwMDAgbiAKMDAwMDAwMDQ5MyAwMDAwMCBu" +
            "IAowMDAwMDAyMDA2IDAwMDAwIG4gCnRyYWlsZXIKPDwgL1NpemUgOSAvUm9vdCAxIDAgUiAvSW5mbyAyIDAgUgovSUQgWzwzRjMz" +
            "ODI4MDEwQTI4MTU0NTZGMUVBMTk3RjVGRTg4Mz48M0YzMzgyODAxMEEyODE1NDU2RjFFQTE5N0Y1RkU4ODM+XQovRW5jcnlwdCA4" +
            "IDAgUiA+PgpzdGFydHhyZWYKMjE1OAolJUVPRgo=";
    }
}
