using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelnoVo;
using Xunit;

namespace Tests
{
    // 001's navigation tree: a node opens its tool panel in the tool window.
    [Collection("PdfMainForm")]
    public class PdfToolTreeTests : IDisposable
    {
        private readonly MainForm form;

        public PdfToolTreeTests()
        {
            AppStartup.WhiteLabel = new WhiteLabelingConfig { HideSideBar = true };
            form = new MainForm(new string[0]);
            form.CreateControl();
        }

        public void Dispose()
        {
            ((Form)Field("MainWindow"))?.Dispose();
            form.Dispose();
            AppStartup.WhiteLabel = null;
        }

        private object Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void EachToolNodeOpensItsPanelInTheToolWindow()
        {
            Click(8);
            var window = (Form)Field("MainWindow");
            Assert.Same(form, window.Owner);
            Assert.True(window.Visible);
            Assert.IsType<FileListControl>(window.Controls.Cast<Control>().Single());
            Assert.Equal(typeof(FileListControl), form.SelectedObjectType);

            Click(7);
            Assert.IsType<PdfInfoView>(window.Controls.Cast<Control>().Single());
            Click(13);
            Assert.IsType<XfaExportPanel>(window.Controls.Cast<Control>().Single());

            // a node with no panel (a group) opens nothing and hides the tool window; the next tool opens again
            Click(17);
            Assert.False(window.Visible);
            Assert.Null(form.SelectedObjectType);
            Click(8);
            Assert.True(window.Visible);

            // the text tools' and the text panels' nodes
            var node = new TreeNode();
            foreach (var tool in new[] { Tuple.Create(2, typeof(ExtractionSettingsControl)), Tuple.Create(4, typeof(ExtractorPanel)),
                Tuple.Create(16, typeof(PageEditor)), Tuple.Create(12, typeof(PropertiesExtractTextAsTXT)), Tuple.Create(1, typeof(PropertiesExtractTextAsCSV)),
                Tuple.Create(15, typeof(PropertiesExtractTextAsXLS)), Tuple.Create(22, typeof(PropertiesExtractTextAsJSON)),
                Tuple.Create(14, typeof(PropertiesExtractXFDF)), Tuple.Create(5, typeof(PropertiesConvertToHTML)) })
            {
                node.ImageIndex = tool.Item1;
                using (var panel = form.CreateToolPanel(node))
                    Assert.IsType(tool.Item2, panel);
            }
        }

        private void Click(int image)
        {
            // the side bar is hidden here (its resource name is a hidden string), so the tree's click handler is called
            var tree = (TreeView)Field("navigationTree");
            TreeNode node = All(tree.Nodes).First(each => each.ImageIndex == image);
            typeof(MainForm).GetMethod("OnNavigationNodeClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }

        private static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        [Fact]
        public void PanelsOpenedInTheShowingWindowShowTheSettingsInUse()
        {
            Click(8);
            Click(3);
            var images = (ExtractionOptionsPanel)((Form)Field("MainWindow")).Controls[0];
            var extractor = Get<PageRenderer2>(images, "_extractor");
            Assert.Equal(extractor.RenderingResolution.ToString(), Get<ComboBox>(images, "comboBoxResolution").Text);
            Assert.Equal(extractor.JPEGQuality, (int)Get<NumericUpDown>(images, "numericUpDownQuality").Value);

            Click(6);
            var raster = (PdfExportOptionsControl)((Form)Field("MainWindow")).Controls[0];
            var options = Get<Bytescout.PDFRenderer.RenderingOptions>(raster, "renderOptions");
            Assert.Equal(ExportSettings.Resolution.ToString(), Get<ComboBox>(raster, "resolutionComboBox").Text);
            Assert.Equal(options.JPEGQuality, (int)Get<NumericUpDown>(raster, "jpegQualityUpDown").Value);
            var text = Get<CheckBox>(raster, "renderTextCheckBox");
            Assert.True(text.Checked);
            // unticking the box is what the next save renders with
            text.Checked = false;
            Assert.False(options.RenderTextObjects);

            // the window fits the panel as its font scaled it: the page-range row stays above the buttons
            Click(1);
            var csv = ((Form)Field("MainWindow")).Controls[0];
            Assert.True(Get<RadioButton>(csv, "rbPagesRange").Bottom <= Get<Button>(csv, "btnClose").Top);
        }

        [Fact]
        public void NextNodeOpensInANewWindowAfterAPanelsDisposalFailed()
        {
            Click(3);
            var window = (Form)Field("MainWindow");
            Exception thrown = null;
            ThreadExceptionEventHandler ignore = (sender, e) => thrown = e.Exception;
            Application.ThreadException += ignore;
            try
            {
                // the images panel saves its settings under hidden keys that all read alike: its disposal throws
                try { window.Close(); }
                catch (ArgumentException e) { thrown = e; }
            }
            finally
            {
                Application.ThreadException -= ignore;
            }
            Assert.IsType<ArgumentException>(thrown);

            Click(6);
            var next = (Form)Field("MainWindow");
            Assert.NotSame(window, next);
            Assert.True(next.Visible);
            Assert.IsType<PdfExportOptionsControl>(next.Controls.Cast<Control>().Single());
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }
    }
}
