using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ToolboxManager;
using VisualStudioStandIn;
using Xunit;

namespace Tests
{
    // Components for the toolbox manager to add from this assembly.
    public class SampleButton : Component { }
    public class SampleLabel : Component { }

    public class ToolboxTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));
        readonly string samples = typeof(SampleButton).Assembly.Location;
        DialogResult answer = DialogResult.OK;

        public ToolboxTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "16.0"));
            Environment.SetEnvironmentVariable(StandInDte.RootVariable, root);
        }

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// Runs Program.Main as the command line does; each message box is recorded as
        /// "title|text|buttons" and answered, and the window is handed to onWindow and closed.
        /// </summary>
        List<string> Run(Action<Form1> onWindow, params string[] args)
        {
            typeof(Program).GetField("gui", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            // messages left in the queue by earlier tests' windows would end the first box's modal loop unseen
            Application.DoEvents();
            var boxes = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is Form1 window)
                    {
                        onWindow?.Invoke(window);
                        form.Close();
                        continue;
                    }
                    boxes.Add(form.Text + "|" + Field(form, "msgbox_text") + "|" + Field(form, "msgbox_buttons"));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                timer.Dispose();
            }
            return boxes;
        }

        static object Field(Form form, string name) =>
            form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);

        List<string> Run(params string[] args) => Run(null, args);

        string[] Lines() => File.ReadAllLines(Path.Combine(root, "16.0", "Toolbox.txt"));

        string[] Tabs() => Lines().Where(l => l.StartsWith("tab\t")).Select(l => l.Split('\t')[1]).ToArray();

        string[] Items(string tab) =>
            Lines().SkipWhile(l => !l.StartsWith("tab\t" + tab + "\t")).Skip(1)
                .TakeWhile(l => l.StartsWith("item\t")).Select(l => l.Split('\t')[1]).ToArray();

        [Fact]
        public void AddPutsTheAssemblysComponentsOnANewTab()
        {
            Run("-a", samples, "Samples");
            Assert.Equal(new[] { "General", "Samples" }, Tabs());
            Assert.Equal(new[] { "SampleButton", "SampleLabel" }, Items("Samples"));
        }

        [Fact]
        public void AddRangeKeepsOnlyTheNamedComponents()
        {
            Run("-ar", samples, "Samples", "SampleLabel");
            Assert.Equal(new[] { "SampleLabel" }, Items("Samples"));
        }

        [Theory]
        [InlineData("-d", "General", new[] { "Alpha" })]
        [InlineData("-d", "general", new[] { "General", "Alpha" })]
        [InlineData("-dn", "general", new[] { "Alpha" })]
        public void DeleteRemovesTheNamedTabs(string option, string name, string[] left)
        {
            Run("-aa", "Alpha", "-n");
            Run("-aa", name, option);
            Assert.Equal(left, Tabs());
        }

        [Fact]
        public void DeleteRemovesANamedControlFromItsTab()
        {
            Run("-a", samples, "Samples", "-aa", "SampleButton", "-d");
            Assert.Equal(new[] { "General", "Samples" }, Tabs());
            Assert.Equal(new[] { "SampleLabel" }, Items("Samples"));
        }

        [Theory]
        [InlineData("-n", "Alpha;general", new[] { "General", "Alpha", "general" })]
        [InlineData("-nn", "Alpha;general", new[] { "General", "Alpha" })]
        public void NewTabCreatesOnlyMissingTabs(string option, string names, string[] tabs)
        {
            Run("-aa", names, option, "-aa", "Alpha", option);
            Assert.Equal(tabs, Tabs());
        }

        [Theory]
        [InlineData("-s", "A;C", "General,C,B,A")]
        [InlineData("-sn", "A", "General,C,B,A")]
        [InlineData("-m", "B", "General,B,A,C")]
        [InlineData("-r", "B", "General,A,C,B")]
        [InlineData("-mn", "A", "General,B,C,A")]
        [InlineData("-rn", "C", "C,General,A,B")]
        public void ReorderSwitchesPutTheTabsInTheirNewOrder(string option, string names, string order)
        {
            Run("-aa", "A;B;C", "-n");
            Run("-aa", names, option);
            Assert.Equal(order.Split(','), Tabs());
        }

        [Fact]
        public void ReorderKeepsEachRebuiltTabsItemsAndCollapsedState()
        {
            Run("-a", samples, "Samples", "-aa", "Samples", "-h");
            Run("-aa", "Samples", "-rn");
            Assert.Equal(new[] { "Samples", "General" }, Tabs());
            Assert.Equal(new[] { "SampleButton", "SampleLabel" }, Items("Samples"));
            Assert.StartsWith("tab\tSamples\tFalse", Lines()[0]);
        }

        [Theory]
        [InlineData(true, "-h", "Alpha", false)]
        [InlineData(true, "-h", "alpha", true)]
        [InlineData(true, "-hn", "alpha", false)]
        [InlineData(false, "-sh", "Alpha", true)]
        [InlineData(false, "-sh", "alpha", false)]
        [InlineData(false, "-shn", "alpha", true)]
        public void HideAndShowCollapseAndExpandTheNamedTab(bool expanded, string option, string name, bool result)
        {
            Run("-aa", "Alpha", "-n", expanded ? "-sh" : "-h");
            Run("-aa", name, option);
            Assert.Contains("tab\tAlpha\t" + result + "\tFalse", Lines());
        }

        [Fact]
        public void TabsShowsEachInstalledEditionsTabs()
        {
            Directory.CreateDirectory(Path.Combine(root, "15.0"));
            List<string> boxes = Run("-t");
            Assert.Equal(new[] { "Toolbox|Visual Studio 2017:\nGeneral|OK", "Toolbox|Visual Studio 2019:\nGeneral|OK" }, boxes);
        }

        [Fact]
        public void NoGuiShowsTheTabsWithCancelAndNoWindow()
        {
            bool window = false;
            List<string> boxes = Run(w => window = true, "-nogui");
            Assert.Equal(new[] { "Toolbox|Visual Studio 2019:\nGeneral|OKCancel" }, boxes);
            Assert.False(window);
        }

        [Fact]
        public void CancelStopsTheTabsBeforeTheNextEdition()
        {
            Directory.CreateDirectory(Path.Combine(root, "15.0"));
            answer = DialogResult.Cancel;
            List<string> boxes = Run("-nogui", "-t");
            Assert.Equal(new[] { "Toolbox|Visual Studio 2017:\nGeneral|OKCancel", "Toolbox|Visual Studio 2017:\nGeneral|OKCancel" }, boxes);
        }

        [Fact]
        public void UnknownSwitchShowsTheErrorAndStops()
        {
            bool window = false;
            List<string> boxes = Run(w => window = true, "-x", "-aa", "Alpha", "-n");
            Assert.Equal(new[] { "Toolbox|\"-x\" Unknown command!\nsee ReadMe in ToolboxManager|OK" }, boxes);
            Assert.False(window);
            Assert.DoesNotContain("Alpha", Tabs());
        }

        [Fact]
        public void FailingSwitchShowsAWarningAndTheWindowStillOpens()
        {
            bool window = false;
            List<string> boxes = Run(w => window = true, "-a", Path.Combine(root, "missing.dll"), "Samples");
            Assert.Single(boxes);
            Assert.Contains("missing.dll", boxes[0]);
            Assert.True(window);
        }

        [Fact]
        public void WindowListsTheTabsAndUncheckingDeletesAndCheckingRecreates()
        {
            string[] listed = null, afterUncheck = null, afterCheck = null;
            int progress = 0, maximum = -1;
            Run(window =>
            {
                listed = window.listBox1.CheckedItems.Cast<string>().ToArray();
                window.listBox1.SetItemChecked(1, false);
                afterUncheck = Tabs();
                window.listBox1.SetItemChecked(1, true);
                afterCheck = Tabs();
                progress = window.ToolboxProgressBar.Value;
                maximum = window.ToolboxProgressBar.Maximum;
            }, "-aa", "Alpha", "-n");
            Assert.Equal(new[] { "General", "Alpha" }, listed);
            Assert.Equal(new[] { "General" }, afterUncheck);
            Assert.Equal(new[] { "General", "Alpha" }, afterCheck);
            Assert.Equal(maximum, progress);
        }

        [Fact]
        public void MessageFilterRetriesOnlyCallsRejectedForLater()
        {
            using (var installer = new Installer())
            {
                Assert.Equal(99u, installer.RetryRejectedCall(IntPtr.Zero, 0, 2));
                Assert.Equal(uint.MaxValue, installer.RetryRejectedCall(IntPtr.Zero, 0, 1));
            }
        }
    }
}
