/*
 * UI tests for Graph and GraphsPanel that drive WinForms controls without real input. Private
 * fields are read and protected On* handlers are invoked by reflection. Mouse events are placed at
 * pixels found from the chart's axis and hit test. Modal dialogs are answered by a timer that
 * ticks inside their message loop. Panel() persists three scans to a cache folder, then loads them
 * through the panel's own get-data button. Dispose writes back the listed user settings and saves
 * them, so changes made during a test do not persist.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ErrorLoggerLib;
using ScanDownload;
using ScanDownload.DataTier;
using ScanDownload.Enums;
using ScanDownload.Properties;
using Xunit;

namespace Tests
{
    /// <summary>Job 6: working on the graphs (Graph, its dialogs, GraphsPanel's controls).</summary>
    public class GraphTests : IDisposable
    {
        /// <summary>
        /// Each listed setting is read when the test instance is built and written back in Dispose,
        /// where Save persists the restored values.
        /// </summary>
        private static readonly string[] Saved = { "Width", "Height", "Top", "Left", "Version", "SameLengthScans", "SameLengthScansMax", "DictionaryPath" };
        private readonly object[] _old = Saved.Select(n => Settings.Default[n]).ToArray();
        private readonly string _dir = TestSetup.NewFolder();
        private GraphsPanel _p;

        public GraphTests() { ErrorLogger.FileName = _dir + "errors.log"; }

        public void Dispose()
        {
            // _p is set only when a test calls Panel(), hence the null check.
            _p?.Dispose();
            for (var i = 0; i < Saved.Length; i++) Settings.Default[Saved[i]] = _old[i];
            Settings.Default.Save();
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field name ends in a
        /// NullReferenceException.
        /// </summary>
        private static T F<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Finds the non-public method whose single parameter type matches e's runtime type, for
        /// example OnMouseDown(MouseEventArgs), and calls it. This runs the control's handlers as
        /// if the event had really happened.
        /// </summary>
        private static void Raise(object o, string on, EventArgs e) =>
            o.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(o, new object[] { e });

        /// <summary>
        /// Click count is 1 and the wheel delta 0.
        /// </summary>
        private static void Mouse(Chart c, string on, MouseButtons b, Point p) => Raise(c, on, new MouseEventArgs(b, 1, p.X, p.Y, 0));

        /// <summary>Three cached scans of 200 jagged points (100..299) shown in a dialog with headings A, B, C.</summary>
        private GraphsPanel Panel()
        {
            // 37 has no common factor with 200, so each scan's values are a reordering of
            // 100..299. k shifts the start: scan 0, point 1 is 137, and scan 1, point 0 is 111.
            var scans = Enumerable.Range(0, 3).Select(k => new ScanDataConversion(ScannerTypeEnum.CalteVik,
                Enumerable.Range(0, 200).Select(i => 100f + (i * 37 + k * 11) % 200).ToArray()) { Index = k }).ToList();
            // The provider writes its cache into _dir, the same folder the panel is built on, so
            // the click below reads these scans back.
            new CalteVikDataProvider(_dir) { Scans = scans }.PersistScanData(new InfoData());
            _p = new GraphsPanel(_dir) { GraphHeading = new[] { "A", "B", "C" } };
            _p.DisplayScreen();
            _p.Show();
            var get = F<Button>(_p, "BtnGetData");
            get.Text = Strings.GetDataFromCache; // the menu item's text; the button runs it
            get.PerformClick();
            return _p;
        }

        /// <summary>
        /// Graphs are looked up by the control name "Graph" + index, so the index is the name
        /// suffix, not a position in Controls.
        /// </summary>
        private static Graph G(GraphsPanel p, int i) => (Graph)F<Panel>(p, "GraphPanel").Controls["Graph" + i];

        /// <summary>
        /// Inverts the axis mapping by trying every pixel row and keeping the one whose value is
        /// nearest v. OrderBy is stable, so ties go to the top-most row.
        /// </summary>
        private static int Y(Chart c, double v) =>
            Enumerable.Range(0, c.Height).OrderBy(r => Math.Abs(c.ChartAreas[0].AxisY.PixelPositionToValue(r) - v)).First();

        /// <summary>Where point i is drawn: its value's row, then the first column the chart's hit test gives it.</summary>
        private static Point Px(Chart c, int i)
        {
            var y = Y(c, c.Series[0].Points[i].YValues[0]);
            // First throws if no column's hit test lands on point i, for example when the chart
            // has no size yet.
            return new Point(Enumerable.Range(0, c.Width).First(x => c.HitTest(x, y).PointIndex == i), y);
        }

        /// <summary>Answers the next matching modal forms from a timer in their message loop; gives up after 10 s.</summary>
        private static void Answer(Func<Form, bool> match, params Action<Form>[] answers)
        {
            // A WinForms timer ticks on the UI message loop, which keeps pumping while ShowDialog
            // is modal. Answer must therefore be called before the call that opens the dialog,
            // because that call blocks until the dialog closes.
            var t = new Timer { Interval = 50 };
            int done = 0, ticks = 0;
            Form last = null;
            t.Tick += (s, e) =>
            {
                // Skips the form it answered last so a dialog that is still closing is not
                // answered twice, and takes the newest matching visible form.
                var f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != last && x.Visible && match(x));
                if (f != null) { last = f; answers[done++](f); }
                // Keeps ticking until every answer is used or 200 ticks pass (200 × 50 ms = 10 s).
                // It then cancels any modal form still open, so a stuck test resumes instead of
                // hanging.
                if (done < answers.Length && ++ticks < 200) return;
                t.Stop();
                foreach (var m in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList()) m.DialogResult = DialogResult.Cancel;
            };
            t.Start();
        }

        /// <summary>A graph alone with one scan of 200 points rising from 100 to 299.</summary>
        private static Graph Plain()
        {
            // Values rise from 100 to 299, with no panel around the graph.
            var g = new Graph { Data = new ScanDataConversion(ScannerTypeEnum.CalteVik, Enumerable.Range(0, 200).Select(i => 100f + i).ToArray()) };
            g.SetupChartData();
            return g;
        }

        [Fact]
        public void GraphShowsScanPointsAndAxisRange()
        {
            var g = Plain();
            Assert.Equal(200, g.chrtData.Series[0].Points.Count);
            // Point 50 holds 100 + 50.
            Assert.Equal(150, g.chrtData.Series[0].Points[50].YValues[0]);
            Assert.Equal(new[] { 299.0, 0 }, new[] { g.GraphMax, g.GraphMin }); // no header maximum: the data's
            Assert.True(g.btnEditPoints.Enabled);
            g.Data.HeaderData.Max = 500;
            g.Data.HeaderData.Min = 80;
            g.SetupChartData();
            Assert.Equal(new[] { 500.0, 80 }, new[] { g.GraphMax, g.GraphMin });
        }

        [Fact]
        public void AutoScalePadsDataAndMendsBadHeader()
        {
            var g = Plain();
            // Passing true pads the data range by 50 each way: 299 + 50 = 349 and 100 − 50 = 50.
            // An inverted header (max 10 below min 20) is then replaced by 349 and the data
            // minimum 100.
            g.AutoScale(true);
            Assert.Equal(new[] { 349.0, 50 }, new[] { g.GraphMax, g.GraphMin });
            g.Data.HeaderData.Max = 10;
            g.Data.HeaderData.Min = 20;
            g.AutoScale(false);
            Assert.Equal(new[] { 349.0, 100, 349, 100 }, new[] { g.Data.HeaderData.Max, g.Data.HeaderData.Min, g.GraphMax, g.GraphMin });
        }

        [Fact]
        public void EditAndDeletePointFromChartMenu()
        {
            var g = G(Panel(), 0);
            var c = g.chrtData;
            var menu = F<ContextMenuStrip>(g, "contextMenuStrip1");
            // A right press on point 10 picks it for the context menu. The buttonless move that
            // follows must leave the value alone.
            Mouse(c, "OnMouseDown", MouseButtons.Right, Px(c, 10));
            var before = g.Data.ScanData[10];
            Mouse(c, "OnMouseMove", MouseButtons.None, new Point(5, Y(c, 250))); // the menu is open: no drag
            Assert.Equal(before, g.Data.ScanData[10]);
            Assert.False(g.DirtyFlag);
            // The editor opens modally inside the menu click, so its answer is queued first.
            Answer(f => f is PointEditor, f => { ((PointEditor)f).PointValue = "123"; f.DialogResult = DialogResult.OK; });
            Raise(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(F<ToolStripItem>(g, "editPointToolStripMenuItem")));
            Assert.Equal(123, g.Data.ScanData[10]);
            Assert.Equal(123, c.Series[0].Points[10].YValues[0]);
            Assert.True(g.DirtyFlag);

            var next = g.Data.ScanData[21];
            Mouse(c, "OnMouseDown", MouseButtons.Right, Px(c, 20));
            // The delete confirmation is matched by type name and answered Yes. The old point 21
            // then sits at index 20 and 199 points remain.
            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            Raise(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(F<ToolStripItem>(g, "deletePointToolStripMenuItem")));
            // Closes the context menu left open by the right press.
            menu.Close();
            Assert.Equal(199, c.Series[0].Points.Count);
            Assert.Equal(next, g.Data.ScanData[20]);
        }

        [Fact]
        public void DragPointFollowsMouseWithinAxis()
        {
            var g = G(Panel(), 0);
            var c = g.chrtData;
            Mouse(c, "OnMouseDown", MouseButtons.Left, Px(c, 30));
            Mouse(c, "OnMouseMove", MouseButtons.Left, new Point(5, Y(c, 250)));
            // The range allows for rounding between pixel rows and values.
            Assert.InRange(g.Data.ScanData[30], 245, 255);
            Mouse(c, "OnMouseMove", MouseButtons.Left, new Point(5, -40)); // above the chart: the axis maximum
            Mouse(c, "OnMouseUp", MouseButtons.Left, new Point(5, -40));
            // Dragging above the chart clamps the point to the axis maximum, stored as the integer
            // part of GraphMax.
            Assert.Equal((int)g.GraphMax, g.Data.ScanData[30]);
            Assert.Equal(g.Data.ScanData[30], c.Series[0].Points[30].YValues[0]);
            Assert.True(g.DirtyFlag);
        }

        [Fact]
        public void ScaleDialogReachesGraphAndSurvivesAccept()
        {
            var p = Panel();
            var g = G(p, 0);
            // The dialog sets the axis to 450..150, renames the heading, changes point 5 to 999
            // and confirms with OK.
            Answer(f => f is EditGraph, f =>
            {
                ((NumericUpDown)f.Controls.Find("udMax", true)[0]).Value = 450;
                ((NumericUpDown)f.Controls.Find("udMin", true)[0]).Value = 150;
                f.Controls.Find("txtHeading", true)[0].Text = "Edge";
                ((DataGridView)f.Controls.Find("dgvPoints", true)[0]).Rows[5].Cells[0].Value = 999f;
                ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick();
            });
            g.btnEditPoints.PerformClick();
            Assert.Equal(new[] { 450.0, 150 }, new[] { g.GraphMax, g.GraphMin });
            // The graph holds the panel's own scan object, so the dialog's edits are already in
            // the list when Accept runs.
            Assert.Same(p.GetScansList[0], g.Data);
            // Double-clicking the heading label shows the text box for editing it.
            Raise(g.lblHeading, "OnDoubleClick", EventArgs.Empty);
            Assert.True(g.txtHeading.Visible);
            F<Button>(p, "btnAccept").PerformClick();
            var s = p.GetScansList[0];
            Assert.Equal(new[] { 450.0, 150 }, new[] { s.HeaderData.Max, s.HeaderData.Min });
            Assert.Equal("Edge", s.HeaderData.Name);
            Assert.Equal(999, s.ScanData[5]);
        }

        [Fact]
        public void SpellCheckReplacesAndDeletesWords()
        {
            // The test host runs a shadow copy of ScanDownload.dll; the word list stays in the build folder.
            Settings.Default.DictionaryPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionary");
            var g = G(Panel(), 0);
            g.edComments.Text = "Teh sheet lookz good";
            // Two spell dialogs: for "Teh", Yes replaces it with the chosen "The"; for "lookz", No
            // deletes the word and leaves the double space.
            Answer(f => f.Text == "Spell Check",
                f => { f.Controls.OfType<ListBox>().First().SelectedItem = "The"; f.DialogResult = DialogResult.Yes; },
                f => f.DialogResult = DialogResult.No);
            g.btnSpell.PerformClick();
            Assert.Equal("The sheet  good", g.edComments.Text);
        }

        [Fact]
        public void RemoveGraphRenumbersAndKeepsHeadingsInPlace()
        {
            var p = Panel();
            var third = G(p, 2).Data;
            // Removing the middle graph renames the last one Graph1. Headings stay with positions
            // rather than scans, so A and B remain and C goes.
            G(p, 1).btnRemove.PerformClick();
            Assert.Same(third, G(p, 1).Data);
            Assert.Equal(new[] { "A", "B" }, p.GetScansList.Select(s => s.HeaderData.Name));
            Assert.Equal(new[] { "1", "2" }, new[] { G(p, 0).LblNumber.Text, G(p, 1).LblNumber.Text });
            Assert.Equal(2, p.lgScanList.Rows.Count);
        }

        [Fact]
        public void MoveHeadingUpAndDown()
        {
            // Moving row 1 up gives its heading B to the first scan and empties the second. Moving
            // row 0 down then carries B to the second graph and empties the first.
            var p = Panel();
            var rows = p.lgScanList.Rows;
            void Move(int row, string button)
            {
                // Clearing first ensures the button acts on exactly one selected row.
                p.lgScanList.ClearSelection();
                rows[row].Selected = true;
                F<Button>(p, button).PerformClick();
            }
            Move(1, "BtnUpList");
            Assert.Equal(new[] { "B", "", "C" }, p.GetScansList.Select(s => s.HeaderData.Name));
            Assert.Equal("B", G(p, 0).Heading);
            Move(0, "BtnDownList");
            Assert.Equal(new[] { "", "B", "C" }, Enumerable.Range(0, 3).Select(i => G(p, i).Heading));
            Assert.Equal("B", rows[1].Cells[2].Value);
        }

        [Fact]
        public void ScaleControlsMoveSelectedOrLinkedGraphs()
        {
            var p = Panel();
            Graph g0 = G(p, 0), g1 = G(p, 1);
            g0.GraphMax = g1.GraphMax = 500;
            g0.GraphMin = g1.GraphMin = 100;
            var shift = F<TrackBar>(p, "tbShiftScale");
            var span = F<TrackBar>(p, "tbScaleSpan");
            // One scroll moves the current graph by one step of 10, whatever the jump in Value:
            // shift gives 510..110, then widening gives 520..100. Graph 1 is not current and stays
            // put.
            shift.Value = 100;
            Raise(shift, "OnScroll", EventArgs.Empty); // one step up, whatever the jump
            span.Value = 100;
            Raise(span, "OnScroll", EventArgs.Empty); // one step wider
            Assert.Equal(new[] { 520.0, 100 }, new[] { g0.GraphMax, g0.GraphMin });
            Assert.Equal(500, g1.GraphMax);

            // Locking links the graphs, so the steps below move every graph: 510..90 and 490..90,
            // then 520..80 and 500..80.
            F<Button>(p, "btnLock").PerformClick();
            shift.Value = -100;
            Raise(shift, "OnScroll", EventArgs.Empty); // linked: every graph one step down
            Assert.Equal(new[] { 510.0, 90, 490, 90 }, new[] { g0.GraphMax, g0.GraphMin, g1.GraphMax, g1.GraphMin });
            span.Value = 200;
            Raise(span, "OnScroll", EventArgs.Empty); // linked: every graph one step wider
            Assert.Equal(new[] { 520.0, 80, 500, 80 }, new[] { g0.GraphMax, g0.GraphMin, g1.GraphMax, g1.GraphMin });

            // Both boxes are read when the low box loses focus. The shift bar jumps to the
            // midpoint, (450 + 150) / 2 = 300, and the first scan's header takes the new maximum.
            F<MaskedTextBox>(p, "txtShiftHigh").Text = "450";
            F<MaskedTextBox>(p, "txtShiftLow").Text = "150";
            Raise(F<MaskedTextBox>(p, "txtShiftLow"), "OnLeave", EventArgs.Empty);
            Assert.Equal(new[] { 450.0, 150 }, new[] { g0.GraphMax, g0.GraphMin });
            Assert.Equal(450, p.GetScansList[0].HeaderData.Max);
            Assert.Equal(300, shift.Value);
            F<MaskedTextBox>(p, "txtShiftHigh").Text = "9000";
            F<MaskedTextBox>(p, "txtShiftLow").Text = "8000";
            Raise(F<MaskedTextBox>(p, "txtShiftLow"), "OnLeave", EventArgs.Empty); // a midpoint past the track bar's end
            Assert.Equal(new[] { 9000.0, 8000 }, new[] { g0.GraphMax, g0.GraphMin });
            Assert.Equal(shift.Maximum, shift.Value);

            p.lgScanList.ClearSelection();
            Raise(g1.edComments, "OnEnter", EventArgs.Empty); // entering a graph makes it the current one
            Assert.Equal(1, p.CurrentGraphIndex);

            // The spinner's Maximum is raised so 600 is not clamped before the click applies it.
            var ud = F<NumericUpDown>(g1, "udHigh");
            ud.Maximum = 10000;
            ud.Value = 600;
            Raise(ud, "OnClick", EventArgs.Empty); // the spinner selects its graph and sets its scan's maximum
            Assert.Equal(600, g1.GraphMax);
            Assert.Equal(600, p.GetScansList[1].HeaderData.Max);
            Assert.Equal(1, p.CurrentGraphIndex);
        }

        [Fact]
        public void SameLengthScansStretchToTheSavedLength()
        {
            // Checking the box stretches each 200-point scan to the saved 512, and each scan's
            // last value stays at its end.
            Settings.Default.SameLengthScansMax = 512;
            var p = Panel();
            var last = p.GetScansList.Select(s => s.ScanData.Last()).ToList();
            F<CheckBox>(p, "ChkSameLengthScans").Checked = true;
            Assert.All(p.GetScansList, s => Assert.Equal(512, s.ScanData.Length));
            Assert.Equal(last, p.GetScansList.Select(s => s.ScanData.Last()));
        }

        [Fact]
        public void ChartStyleForSelectedOrLinkedGraphs()
        {
            var p = Panel();
            // Without linking, only the first graph takes the new chart style.
            F<CheckBox>(p, "RbColumn").Checked = true;
            Assert.Equal(SeriesChartType.Column, G(p, 0).chrtData.Series[0].ChartType);
            Assert.Equal(SeriesChartType.Line, G(p, 1).chrtData.Series[0].ChartType);
            // With linking on, the style reaches all three graphs.
            p.LinkGraphs = true;
            F<CheckBox>(p, "RbArea").Checked = true;
            Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(SeriesChartType.Area, G(p, i).chrtData.Series[0].ChartType));
        }
    }
}
