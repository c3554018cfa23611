/*
 * Drives the GraphsPanel scan dialog through reflection on its private controls. A menu item is
 * picked by raising the drop-down's ItemClicked, then the Get Data button is clicked. A cache file
 * written by CalteVikDataProvider.PersistScanData feeds the load, append, clear, accept and cancel
 * cases. One test downloads Cytenia files to check that ScanDefinitions set scan names, ids,
 * positions and limits. Modal runs go through ShowDialog, which runs the steps from the Shown
 * event and closes the dialog on the first exception or after 20 seconds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScanDownload;
using ScanDownload.DataTier;
using ScanDownload.Enums;
using ScanDownload.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The scan dialog GraphsPanel: opening it, its Get Data menu, the cache file and Accept/Cancel.
    /// </summary>
    public class ScanDialogTests : IDisposable
    {
        /// <summary>
        /// Data folder for every panel and for the cache in a test. Panels opened twice in one test
        /// share it, which is how the second sees the cache and lastcommand.txt.
        /// </summary>
        private readonly string _dir = TestSetup.NewFolder();
        /// <summary>
        /// Cytenia_FilePath as it was before the test, since ScanDefinitionsApplyToDownloadedScans
        /// changes it.
        /// </summary>
        private readonly string _cytenia = Settings.Default.Cytenia_FilePath;

        public void Dispose()
        {
            Settings.Default.Cytenia_FilePath = _cytenia;
            Settings.Default.Save();
        }

        /// <summary>
        /// Looks the field up on GraphsPanel whatever o is, so it only serves panels.
        /// </summary>
        private static T F<T>(object o, string name) =>
            (T)typeof(GraphsPanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static string[] Menu(GraphsPanel p) =>
            F<ContextMenuStrip>(p, "SplitButtonDropDown").Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Cast throws InvalidCastException if GraphPanel holds any control other than a Graph.
        /// </summary>
        private static Graph[] Graphs(GraphsPanel p) => F<Control>(p, "GraphPanel").Controls.Cast<Graph>().ToArray();

        /// <summary>Picks the menu item with this text as a mouse click does, then clicks the button.</summary>
        private static void Run(GraphsPanel p, string command)
        {
            var menu = F<ContextMenuStrip>(p, "SplitButtonDropDown");
            // First throws when the text is not in the menu, so a missing item fails the test.
            var item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == command);
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
            F<Button>(p, "BtnGetData").PerformClick();
        }

        private GraphsPanel Open(ScannerTypeEnum scanner = ScannerTypeEnum.CalteVik, params string[] headings)
        {
            // The scan type is M for every panel opened here.
            var p = new GraphsPanel(_dir, "en-US", scanner, "M");
            // Headings are set before DisplayScreen so the grid's third column shows them.
            if (headings.Length > 0) p.GraphHeading = headings;
            p.DisplayScreen();
            return p;
        }

        /// <summary>Runs the dialog modally, as the host does, with the steps from its Shown event.</summary>
        private static void ShowDialog(GraphsPanel p, Action steps)
        {
            Exception error = null;
            // Steps run once the dialog is shown. The first exception is kept and the dialog
            // closed.
            p.Shown += (s, e) => { try { steps(); } catch (Exception ex) { error = ex; p.Close(); } };
            var guard = new Timer { Interval = 20000 };
            // An error already recorded is kept, and a timeout is reported only when there is
            // none.
            guard.Tick += (s, e) => { error = error ?? new TimeoutException(); p.Close(); };
            guard.Start();
            p.ShowDialog();
            guard.Dispose();
            // The step's exception becomes the inner exception, so its own stack trace is kept.
            if (error != null) throw new Exception("dialog steps failed", error);
        }

        /// <summary>Writes the cache file through the provider's own PersistScanData.</summary>
        private static CalteVikDataProvider WriteCache(string dir)
        {
            // Two scans of 3 and 4 values with comments. 7.5 checks that a fractional value
            // survives the cache.
            var provider = new CalteVikDataProvider(dir) {
                Scans = new List<ScanDataConversion> {
                    new ScanDataConversion(ScannerTypeEnum.CalteVik, new float[] { 1, 2, 3 }) { HeaderData = { Comments = "wet edge" } },
                    new ScanDataConversion(ScannerTypeEnum.CalteVik, new float[] { 4, 5, 6, 7.5f }) { HeaderData = { Comments = "dry" } }
                }
            };
            // The headings Front and Back become the names of the scans loaded from this cache, as
            // later tests check.
            provider.PersistScanData(new InfoData { Position = new[] { 3, 5 }, GraphHeading = new[] { "Front", "Back" } });
            return provider;
        }

        [Fact]
        public void OpenShowsTitlePlaceholderHeadingsAndMenu()
        {
            var p = Open(ScannerTypeEnum.CalteVik, "Front", "Back");
            Assert.StartsWith("Graphs V.", p.Text);
            Assert.Equal("CalteVik - Scan Data", F<Control>(p, "lblTitle").Text);
            // A new panel holds one placeholder scan named Default with 512 values, drawn as a
            // single graph.
            Assert.Equal("Default", Assert.Single(p.GetScansList).HeaderData.Name);
            Assert.Equal(512, p.GetScansList[0].ScanData.Length);
            Assert.Single(Graphs(p));
            Assert.False(F<Button>(p, "btnAccept").Enabled);
            var rows = F<DataGridView>(p, "lgScanList").Rows.Cast<DataGridViewRow>();
            // The headings fill the grid's third column, one row per heading.
            Assert.Equal(new[] { "Front", "Back" }, rows.Select(r => r.Cells[2].Value));
            Assert.Equal(new[] { Strings.GetData, Strings.ClearData }, Menu(p));
            Assert.Equal(Strings.GetData, F<Button>(p, "BtnGetData").Text);

            // With a cache file in the data folder, Get Data From Cache joins the menu between the
            // other two items.
            WriteCache(_dir);
            Assert.Equal(new[] { Strings.GetData, Strings.GetDataFromCache, Strings.ClearData }, Menu(Open()));
        }

        [Fact]
        public void ChosenMenuTextDrivesTheLoadAndIsRemembered()
        {
            WriteCache(_dir);
            var p = Open();
            // The panel is shown first because PerformClick does nothing on a control that cannot
            // be selected.
            p.Show();
            Run(p, Strings.GetDataFromCache);
            Assert.Equal(new[] { "Front", "Back" }, p.GetScansList.Select(s => s.HeaderData.Name));
            // The chosen menu text is written to lastcommand.txt in the data folder.
            Assert.Equal(Strings.GetDataFromCache, File.ReadAllText(_dir + "lastcommand.txt"));
            p.Close();

            p = Open();
            p.Show();
            // A fresh panel clicked without a menu choice repeats the remembered command and loads
            // from the cache again.
            F<Button>(p, "BtnGetData").PerformClick();
            Assert.Equal(new[] { "Front", "Back" }, p.GetScansList.Select(s => s.HeaderData.Name));
            p.Close();
        }

        [Fact]
        public void CacheGetAppendAndClear()
        {
            WriteCache(_dir);
            var p = Open();
            p.Show();
            Run(p, Strings.GetDataFromCache);
            // The cached scans keep their 3 and 4 values and their comments, and the comments also
            // fill the graphs' comment boxes.
            Assert.Equal(new[] { 3, 4 }, p.GetScansList.Select(s => s.ScanData.Length));
            Assert.Equal(new[] { "wet edge", "dry" }, p.GetScansList.Select(s => s.HeaderData.Comments));
            Assert.Equal(new[] { "wet edge", "dry" }, Graphs(p).Select(g => g.edComments.Text));
            // Loaded data enables Accept.
            Assert.True(F<Button>(p, "btnAccept").Enabled);
            // With scans loaded, each load command gains an append counterpart.
            Assert.Equal(new[] { Strings.GetData, Strings.AppendData, Strings.GetDataFromCache, Strings.AppendFromCache, Strings.ClearData }, Menu(p));

            Run(p, Strings.AppendFromCache);
            // Appending the cache adds its two scans after the two already loaded.
            Assert.Equal(new[] { "Front", "Back", "Front", "Back" }, p.GetScansList.Select(s => s.HeaderData.Name));
            Assert.Equal(4, Graphs(p).Length);
            var grid = F<DataGridView>(p, "lgScanList");
            // Selecting the fourth row moves the graph panel up, so its Top goes negative.
            grid.CurrentCell = grid.Rows[3].Cells[0];
            Assert.True(F<Control>(p, "GraphPanel").Top < 0);

            // Clear Data returns to the state of a new panel, scroll position included. The cache
            // item stays because the file remains.
            Run(p, Strings.ClearData);
            Assert.Equal(0, F<Control>(p, "GraphPanel").Top);
            Assert.Equal("Default", Assert.Single(p.GetScansList).HeaderData.Name);
            Assert.Single(Graphs(p));
            Assert.False(F<Button>(p, "btnAccept").Enabled);
            Assert.Equal(new[] { Strings.GetData, Strings.GetDataFromCache, Strings.ClearData }, Menu(p));
            p.Close();
        }

        [Fact]
        public void AcceptHandsBackScansAndRewritesCache()
        {
            WriteCache(_dir);
            var p = Open(ScannerTypeEnum.CalteVik, "Front", "Back");
            ShowDialog(p, () => {
                Run(p, Strings.GetDataFromCache);
                // The edit is made in the second graph's comment box before Accept.
                Graphs(p)[1].edComments.Text = "edited";
                F<Button>(p, "btnAccept").PerformClick();
            });

            Assert.True(p.Accept);
            Assert.Equal(new[] { "Front", "Back" }, p.GetScansList.Select(s => s.HeaderData.Name));
            Assert.Equal(new[] { "wet edge", "edited" }, p.CommentsArray);
            Assert.Equal(new double[] { 3, 7 }, p.GetScansList.Select(s => s.HeaderData.Max));
            // AllScans joins values with commas and scans with '#'. The test drops the comma
            // before each '#' and the trailing commas before comparing.
            Assert.Equal("1,2,3#4,5,6,7.5", p.AllScans.Replace(",#", "#").TrimEnd(','));
            Assert.Equal(2, p.ScansArray.Length);
            Assert.Equal("wet edge", p.GetInfoData.Comment[0]);
            // A provider with no scans gives an empty AllScans.
            Assert.Equal("", new CalteVikDataProvider(_dir) { Scans = new List<ScanDataConversion>() }.AllScans);
            var cache = new CalteVikDataProvider(_dir);
            // Reloading the cache from disk shows that Accept wrote the edited comment back.
            cache.LoadXmlScanData(false);
            Assert.Equal(new[] { "wet edge", "edited" }, cache.Scans.Select(s => s.HeaderData.Comments));
        }

        [Fact]
        public void CancelHandsNothingBack()
        {
            WriteCache(_dir);
            var p = Open(ScannerTypeEnum.CalteVik, "Front", "Back");
            string cacheBefore = null;
            ShowDialog(p, () => {
                Run(p, Strings.GetDataFromCache);
                // The cache as it stood after loading is kept, to compare with after Cancel.
                cacheBefore = File.ReadAllText(_dir + "CalteVik.xml");
                Graphs(p)[1].edComments.Text = "edited";
                F<Button>(p, "btnCancel").PerformClick();
            });

            Assert.False(p.Accept);
            Assert.Equal(DialogResult.Cancel, p.DialogResult);
            // Cancel leaves the cache file unchanged, so the comment edit is not saved.
            Assert.Equal(cacheBefore, File.ReadAllText(_dir + "CalteVik.xml"));
        }

        [Fact]
        public void ScanDefinitionsApplyToDownloadedScans()
        {
            var folder = TestSetup.NewFolder();
            // Two Cytenia moisture files of 3 and 4 values; the trailing line is not a value.
            File.WriteAllText(folder + "a_m.mdr", "10\r\n20\r\n30\r\n0000,00");
            File.WriteAllText(folder + "b_m.mdr", "40\r\n50\r\n60\r\n70\r\n0000,00");
            // Restored by Dispose.
            Settings.Default.Cytenia_FilePath = folder;
            var p = Open(ScannerTypeEnum.Cytenia);
            // The definitions pair with the downloaded scans in order. The title becomes the name,
            // and the id, position and moisture limits carry over.
            p.ScanDefinitions = new List<VisitScanObj> {
                new VisitScanObj { ScanDescriptionId = 11, MoistureMin = 5, MoistureMax = 95, ScanType = "M", PositionNumber = 1, Title = "Top" },
                new VisitScanObj { ScanDescriptionId = 12, MoistureMin = 6, MoistureMax = 96, ScanType = "M", PositionNumber = 2, Title = "Bottom" }
            };
            string[] names = null;
            ShowDialog(p, () => {
                // Hooked up before the download starts, so it reads the names as soon as the
                // worker finishes and then accepts.
                F<BackgroundWorker>(p, "bgWorker").RunWorkerCompleted += (s, e) => {
                    names = p.GetScansList.Select(scan => scan.HeaderData.Name).ToArray();
                    F<Button>(p, "btnAccept").PerformClick();
                };
                Run(p, Strings.GetData);
            });

            Assert.True(p.Accept);
            Assert.Equal(new[] { "Top", "Bottom" }, names);
            Assert.Equal(new long[] { 11, 12 }, p.GetScansList.Select(s => s.HeaderData.ScanDescriptionId));
            Assert.Equal(new[] { 1, 2 }, p.GetScansList.Select(s => s.HeaderData.PositionNumber));
            // Max and Min come from MoistureMax and MoistureMin.
            Assert.Equal(new double[] { 95, 96 }, p.GetScansList.Select(s => s.HeaderData.Max));
            Assert.Equal(new double[] { 5, 6 }, p.GetScansList.Select(s => s.HeaderData.Min));
            Assert.Equal(new[] { 3, 4 }, p.GetScansList.Select(s => s.ScanData.Length));
        }
    }
}
