using System;
using System.Linq;
using System.Reflection;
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
            var tree = (TreeView)Field("navigationTree");
            // the side bar is hidden here (its resource name is a hidden string), so the tree's click handler is called
            void Click(int image) => typeof(MainForm).GetMethod("OnNavigationNodeClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { tree, new TreeNodeMouseClickEventArgs(All(tree.Nodes).First(node => node.ImageIndex == image), MouseButtons.Left, 1, 0, 0) });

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
