/*
 * Loads scan data through an IScanDataProvider chosen by ScannerType and shows each scan as a
 * Graph control, stacked top to bottom in GraphPanel, with a matching row in lgScanList.
 * SetupDefaultGraph builds the provider and resets it to a single random placeholder scan named
 * "Default". DisplayGraphs then rebuilds every graph control and list row from _stdp.Scans. The
 * split button's text picks a DataLoadType in GetScanData, and GetData either loads directly or
 * starts bgWorker, whose completion handler redraws. The user can rename, reorder, rescale and
 * comment scans, and AcceptScans copies those edits back into the provider and persists them. The
 * provider, _infoData (headings, position, header data), CurrentGraphIndex and the "Graph{n}"
 * control names are the shared state that all of these steps rely on.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using ErrorLoggerLib;
using ScanDownload.DataTier;
using ScanDownload.Events;
using NetSpell.SpellChecker;
using ScanDownload.Enums;
using ScanDownload.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using SeriesChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType;
using WindowState = System.Windows.Forms.FormWindowState;

namespace ScanDownload
{
    
    public partial class GraphsPanel : Form, IInfoData
    {
        #region Data Members

        /// <summary>
        /// ScanPoints is the length of the placeholder scan and the fallback same-length value. The
        /// three column indexes follow the designer's column order in lgScanList: scan label, icon,
        /// then description heading.
        /// </summary>
        private const int ScanPoints = 512, ColScanLabel = 0, ColIcon = 1, ColHeading = 2;
        /// <summary>
        /// Stays null until SetupDefaultGraph runs, from DisplayScreen or later. Each run replaces
        /// it with a new provider and subscribes to that instance's events, so every member that
        /// reads _stdp.Scans depends on that first call.
        /// </summary>
        private IScanDataProvider _stdp;
        public int MillNumber { get; set; }
        public int MachineNumber { get; set; }
        /// <summary>
        /// Applied to the thread in DisplayScreen. An empty string falls back to en-US there.
        /// </summary>
        private readonly string _culture;

        /// <summary>
        /// Colour given to each new graph's series in DisplayGraphs. GetData resets it to blue, and
        /// a ClearAll load leaves it transparent afterwards.
        /// </summary>
        private Color _seriesColor = Color.Blue;

        /// <summary>
        /// Remembered from the last GetData call. BgWorkerDoWork reads it to decide whether to
        /// append, and AcceptScans reads it to skip persisting database loads.
        /// </summary>
        private DataLoadType _currentDataLoadType = DataLoadType.FromScanner;

        /// <summary>
        /// Holds headings, position and header data. AcceptScans replaces it with the provider
        /// itself, and a cancelled worker run sets it to null.
        /// </summary>
        private InfoData _infoData = new InfoData();

        /// <summary>
        /// Name that marks the placeholder scan. Checks against it hide the append menu items,
        /// block Accept and suppress list rows.
        /// </summary>
        private const string Default = "Default";
        
        /// <summary>
        /// When set, BgWorkerDoWork copies each definition onto the downloaded scan at the same
        /// position and then persists the scans.
        /// </summary>
        public List<VisitScanObj> ScanDefinitions { get; set; }

        public string ScanDataType { get; set; }

        #endregion Data Members
        
        #region Setup
        
        /// <summary>
        /// Only sets up state. The provider is built later by DisplayScreen, so _stdp is still null
        /// when the constructor returns.
        /// </summary>
        public GraphsPanel(string scanDataPath, string culture = "en-US", ScannerTypeEnum scannerType = ScannerTypeEnum.CalteVik, 
                           string scanType = "M") {
            InitializeComponent();
            
            toolTip1.SetToolTip(btnLock, Strings.LinkGraphs);
            // Goes through the property setter, which disables the scale trackbars and text boxes
            // because no graph is current. LinkGraphs is still false here, so the chart-style
            // controls are disabled too.
            CurrentGraphIndex = -1;
            ScannerType = scannerType;
            ScanType = scanType;
            ScanDataPath = scanDataPath;
            _culture = culture;
            MiscScans = false;
            // Shows the saved maximum point count, written with the invariant culture so the
            // "####" mask accepts it.
            MTxtSameLength.Text = Settings.Default.SameLengthScansMax.ToString(CultureInfo.InvariantCulture);
        }

        public void DisplayScreen() {
            // Removes the raw-data strip height plus a 10-pixel gap from the form. SetHeight adds
            // or removes the same amount whenever the strip's visibility changes.
            Height = Size.Height - cpRawData.Size.Height - 10;
            SetHeight();
            ScanDataPath = ScanDataPath;
            // An empty culture name falls back to en-US. Any other name must be one that
            // CultureInfo accepts, or the constructor throws.
            var ci = _culture.Length > 0 ? new CultureInfo(_culture) : new CultureInfo("en-US");

            // The culture is set before the localized texts below are read, so those texts and
            // later number formatting on this thread follow it.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            btnAccept.Text = Strings.Accept;
            btnCancel.Text = Strings.Cancel;
            BtnGetData.Text = Strings.GetData;
            
            
            ChkShowRawData.Text = Strings.ShowRawData;
            ChkShowTerminal.Text = Strings.ShowTerminal;
            
            // The window title ends with the executing assembly's version, for example "Graphs
            // V.1.2.0.0" when the assembly version is 1.2.0.0.
            Text = string.Format("{0} V.{1}", Strings.Graphs, Assembly.GetExecutingAssembly().GetName().Version);

            // _stdp may still be null here. The CheckedChanged handler and MakeScansSameLength
            // both check for null, so setting the box before SetupDefaultGraph does not fail.
            ChkSameLengthScans.Checked = Settings.Default.SameLengthScans;
            SetupDefaultGraph();
        }

        public bool ClearData { get; set; }
        
        public string ScanDataPath { get; set; }
        public ScannerTypeEnum ScannerType { get; set; }

        private bool _linkGraphs;
        /// <summary>
        /// When linked, trackbar, auto-scale and chart-type changes apply to every graph; when
        /// unlinked they apply only to the current one. The button image shows the action the next
        /// click will take.
        /// </summary>
        public bool LinkGraphs {
            get { return _linkGraphs; }
            set {
                _linkGraphs = value;
                if (_linkGraphs) {
                    btnLock.Image = Resources.LinkBreak;
                    toolTip1.SetToolTip(btnLock, Strings.UnLinkGraphs);
                }
                else {
                    btnLock.Image = Resources.Link;
                    toolTip1.SetToolTip(btnLock, Strings.LinkGraphs);
                }
                // Unlinked, the chart-style controls are enabled only while a graph is current,
                // which is mirrored by tbShiftScale.Enabled. Linked, they are always enabled
                // because they act on all graphs.
                if(!_linkGraphs) {
                    chkAutoScale.Enabled = tbShiftScale.Enabled;
                    RbColumn.Enabled = tbShiftScale.Enabled;
                    RbArea.Enabled = tbShiftScale.Enabled;
                    RbLine.Enabled = tbShiftScale.Enabled;
                    return;
                }
                chkAutoScale.Enabled = true;
                RbColumn.Enabled = true;
                RbArea.Enabled = true;
                RbLine.Enabled = true;
            }
        }
        
        /// <summary>
        /// Builds a new provider for the current scanner type, with CalteVik as the fallback, and
        /// subscribes to its events. The placeholder must be in place before SetupCommandButton
        /// reads _stdp.Scans, which keeps the append items hidden.
        /// </summary>
        internal void SetupDefaultGraph() {
            switch (ScannerType) {
                case ScannerTypeEnum.PermTester:
                    _stdp = new PermTesterDataProvider(ScanDataPath);
                    break;
                case ScannerTypeEnum.LWPermTester:
                    _stdp = new LWDataProvider(ScanDataPath, ScanType);
                    break;
                case ScannerTypeEnum.Cytenia:
                    _stdp = new CyteniaDataProvider(ScanDataPath, ScanType);
                    break;
                case ScannerTypeEnum.PressTuner:
                    _stdp = new PressTunerDataProvider(ScanDataPath);
                    break;
                case ScannerTypeEnum.JetMem:
                    _stdp = new JetMemDataProvider(ScanDataPath);
                    break;
                default:
                    _stdp = new CalteVikDataProvider(ScanDataPath);
                    break;
            }
            lblTitle.Text = string.Format("{0} - {1}", ScannerType, Strings.ScanData);
            _stdp.PortData += PortData;
            _stdp.ProcessedData += ProcessedData;
            _stdp.SerialData += SerialData;
            _stdp.TimeChanged += UpdateTimer;
            SetupDefaultGraphData();
            SetupCommandButton();

            // Restores the split button's text from the last session, so a plain click repeats the
            // previous action.
            var lastCmd = RetriveLastCommand();
            if (!string.IsNullOrEmpty(lastCmd)) {
                try {
                    BtnGetData.Text = lastCmd;
                }
                catch (Exception ex) {
                    ErrorLogger.LogErrorToFile(ex.ToString());
                }
            }
            // Rebuilds the list rows from GraphHeading, replacing the rows DisplayGraphs made for
            // the placeholder.
            LoadHeadingsListBox();
        }

        /// <summary>
        /// Rebuilds the drop-down from scratch on each call, replacing the designer's items. Get
        /// Data and Clear Data are always present. The two append items need real scans loaded, and
        /// the two cache items need the cache file to exist.
        /// </summary>
        private void SetupCommandButton() {
            SplitButtonDropDown.Items.Clear();

            var tsi = new ToolStripMenuItem { Image = Resources.GetData, Text = Strings.GetData };
            SplitButtonDropDown.Items.Add(tsi);

            // A first scan named "Default" means only the placeholder is loaded, so there is
            // nothing to append to.
            if (_stdp.Scans.Count > 0 && !_stdp.Scans[0].HeaderData.Name.Equals(Default)) { 
                tsi = new ToolStripMenuItem { Image = Resources.AppendData, Text = Strings.AppendData };
                SplitButtonDropDown.Items.Add(tsi);
            }

            // The cache file is named after the scanner type inside ScanDataPath. For example,
            // CalteVik reads CalteVik.xml.
            var fi = new FileInfo(Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml");

            if (fi.Exists) {
                tsi = new ToolStripMenuItem { Image = Resources.GetDataFromCache, Text = Strings.GetDataFromCache };
                SplitButtonDropDown.Items.Add(tsi);
            }

            // Append From Cache needs both conditions together: a cache file to read and real
            // scans to append to.
            if (fi.Exists && _stdp.Scans.Count > 0 && !_stdp.Scans[0].HeaderData.Name.Equals(Default)) {
                tsi = new ToolStripMenuItem { Image = Resources.AppendFromCache, Text = Strings.AppendFromCache };
                SplitButtonDropDown.Items.Add(tsi);
            }

            tsi = new ToolStripMenuItem { Image = Resources.ClearData, Text = Strings.ClearData };
            SplitButtonDropDown.Items.Add(tsi);
        }

        /// <summary>
        /// Reads _stdp directly, so it must not be called before the provider exists.
        /// </summary>
        public int ScanCount => _stdp.Scans.Count;

        public string ScanType { get; set; }

        /// <summary>
        /// Replaces every scan with one placeholder of ScanPoints random values from 0 to 599 (the
        /// upper bound of Random.Next is exclusive). The placeholder is named "Default" and marked
        /// as having no raw data. It is drawn, then hidden by a transparent series, its buttons are
        /// disabled, and Accept is turned off.
        /// </summary>
        public void SetupDefaultGraphData() {
            var scanData = new float[ScanPoints];
            var ranGen = new Random();
            for (var i = 0; i < ScanPoints; i++) {
                 scanData[i] = ranGen.Next(0, 600);
                
            }
            
            // The placeholder is always built as CalteVik data, whatever the current ScannerType.
            var data = new ScanDataConversion(ScannerTypeEnum.CalteVik, scanData);

            _stdp.Scans = new List<ScanDataConversion>();
            data.Index = 0;
            data.HeaderData.Name = Default;
            data.HeaderData.HasRawData = false;
           
            data.HeaderData.ScanType = ScanType;
            _stdp.Scans.Add(data);

            // DisplayGraphs copies the provider's header scan type onto every scan, so it is set
            // here as well as on the placeholder itself.
            _stdp.InfoHeaderData.ScanType = ScanType;

            DisplayGraphs();
            
            // "Graph0" is the name DisplayGraphs gives the first graph, which here is the
            // placeholder.
            var g = (Graph)GraphPanel.Controls["Graph0"];
            if (g != null) {
                g.chrtData.Series[0].Color = Color.Transparent;
                g.btnRemove.Enabled = false;
                g.btnEditPoints.Enabled = false;
                g.btnSpell.Enabled = false;
            }
            btnAccept.Enabled = false;
        }
        #endregion Setup
        #region Get Scan Data

        /// <summary>
        /// Scanner loads only start the worker here; the rest of their handling happens in
        /// BgWorkerRunWorkerCompleted. File, database and clear loads finish inside this call. Any
        /// exception is logged to file and shown in a message box.
        /// </summary>
        public void GetData(DataLoadType dlt) {
            _currentDataLoadType = dlt;
            // Keeps a second load from starting until the branch below, or the worker's
            // completion, enables the button again.
            BtnGetData.Enabled = false;
            btnSettings.Enabled = true;
            Cursor = Cursors.WaitCursor;
            _seriesColor = Color.Blue;
            if (_stdp != null) {
                _stdp.ScanDataPath = ScanDataPath;
            }
            try {
                if (_stdp != null) {
                    // The provider receives the current position and headings before any load, so
                    // they are in place before data is read.
                    _stdp.Position = _infoData.Position;
                    _stdp.GraphHeading = _infoData.GraphHeading;
                }
                if (dlt == DataLoadType.FromScanner) {
                    // A fresh scanner read first resets to the placeholder, which discards the
                    // scans already shown, before the worker starts.
                    SetupDefaultGraphData();
                    // BackgroundWorker.RunWorkerAsync throws while the worker is busy. Disabling
                    // BtnGetData above keeps the button from starting it twice.
                    bgWorker.RunWorkerAsync();
                }
                if (dlt == DataLoadType.FromScannerAppend) {
                    // Append keeps the current scans and starts the worker without resetting to
                    // the placeholder.
                    bgWorker.RunWorkerAsync();
                }
                if (dlt == DataLoadType.FromFile) {
                    SetupDefaultGraphData();
                    // LoadXmlScanData(false) replaces the scans; the append branch below passes
                    // true to add to them.
                    _stdp?.LoadXmlScanData(false);
                    BtnGetData.Enabled = true;
                }
                if (dlt == DataLoadType.FromFileAppend) {
                    _stdp?.LoadXmlScanData(true);
                    BtnGetData.Enabled = true;
                }
                if (dlt != DataLoadType.ClearAll) {
                    if (dlt != DataLoadType.FromScanner && dlt != DataLoadType.FromScannerAppend) {
                        if (dlt == DataLoadType.FromDatabase) {
                            // Headings come from the names of the loaded scans, then Accept is
                            // enabled only if real data arrived.
                            GetDataFromDatabaseObject();
                            btnAccept.Enabled = Acceptable();
                            BtnGetData.Enabled = true;
                        }
                        else {
                            // Cache loads are shown, then written back through the provider only
                            // while the scan list is enabled.
                            DisplayGraphs();
                            if (lgScanList.Enabled) {
                                _stdp?.PersistScanData(GetInfoData);
                            }
                            BtnGetData.Enabled = true;
                        }
                    }
                }
                else if (dlt != DataLoadType.FromScanner && dlt != DataLoadType.FromScannerAppend) {
                    // Clearing scrolls the graphs back to the top and runs with ClearData set, so
                    // DisplayGraphs ignores GraphHeading.
                    // Only after that does the series colour become transparent for later
                    // displays.
                    SystemVScrollBar1.Value = 0;
                    SetGraphPanelPosition(0);
                    ClearData = true;
                    SetupDefaultGraphData();
                    LoadHeadingsListBox();
                    _seriesColor = Color.Transparent;
                    ClearData = false;
                    BtnGetData.Enabled = true;
                }
                // Applies the same-length setting to whatever scans the chosen load left behind.
                MakeScansSameLength(ChkSameLengthScans.Checked);
            }
            catch (Exception ex) {
                ErrorLogger.DisplayError = false;
                ErrorLogger.LogErrorToFile(ex.ToString());
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // Rebuilds the menu in every case, so the append items match whatever is loaded
                // now. For scanner loads this runs before the worker has produced data, so
                // BgWorkerRunWorkerCompleted rebuilds it again.
                SetupCommandButton();
                Cursor = Cursors.Default;
            }
        }
       
        /// <summary>
        /// Using the scan names as GraphHeading gives every graph a heading entry. DisplayGraphs
        /// then takes its heading branch for each scan, and each gets a list row with the Add icon.
        /// </summary>
        private void GetDataFromDatabaseObject() {
            var headings = (from h in _stdp.Scans select h.HeaderData.Name).ToArray();
            _infoData.GraphHeading = headings;
            _stdp.GraphHeading = headings;
            DisplayGraphs();
        }

        /// <summary>
        /// Clears the list rows first, then removes Graph controls in repeated passes until a pass
        /// finds none left.
        /// </summary>
        private void RemoveAllGraphs() {
            var dataLeft = true;
            
            lgScanList.Rows.Clear();
            while (dataLeft) {
                dataLeft = false;
                foreach (Graph g in GraphPanel.Controls) {
                    GraphPanel.Controls.Remove(g);
                    dataLeft = true;
                }
            }
        }

        /// <summary>
        /// Get-only and set to false in the constructor, so it stays false for the form's life.
        /// When true it would keep the list enabled and let ScanSettings choose the scanner.
        /// </summary>
        private bool MiscScans { get; }

        private void DisplayGraphs() {

            if (_stdp != null) {
                // The same-length limit is applied before graphs are built, so each Graph draws
                // the trimmed data.
                MakeScansSameLength(ChkSameLengthScans.Checked);
                var scans = _stdp.Scans;
                // A throwaway Graph used only to measure the standard graph height for
                // SetGraphPanelHeight, before the real graphs exist.
                var g = new Graph {UnitType = _stdp.InfoHeaderData.UnitType};
                var count = 0;
                var top = 0;
                Cursor = Cursors.WaitCursor;
                // Example: with a graph height of 200 and 3 scans, the panel height becomes 100 +
                // 600 = 700.
                SetGraphPanelHeight(g);
                RemoveAllGraphs();
                foreach (var s in scans) {
                    g = new Graph {
                        Name = $"Graph{count}", 
                        Top = top, 
                        UnitType = _stdp.InfoHeaderData.UnitType
                    };
                    // Each graph is subscribed to the form's handlers before it gets its data, so
                    // its events reach the form from the start.
                    g.chrtData.Series[0].Color = _seriesColor;
                    g.RemoveGraph += Graph1RemoveGraph;
                    g.ShowRawGraphData += Graph1ShowRawGraphData;
                    g.UpdateComments += Graph1CommentsUpdate;
                    g.EnterGraph += Graph1Enter;
                    g.UpdateGraphShiftValues += Graph1ShiftValuesUpate;
                    g.GraphScaleChanged += Graph1GraphScaleChanged;
                    g.ScanProfile = s.HeaderData.ScanProfile;

                    // The on-screen number is 1-based while the control name stays 0-based. The
                    // scan at index 2 is named "Graph2" and labelled "3".
                    g.LblNumber.Text = (count + 1).ToString(CultureInfo.InvariantCulture);
                    s.Label = g.LblNumber.Text;
                    s.HeaderData.UnitType = _stdp.InfoHeaderData.UnitType;
                    s.HeaderData.ScanType = _stdp.InfoHeaderData.ScanType;

                    g.Data = s;
                    // A graph can be removed, edited or spell-checked only when more than one scan
                    // is loaded and it has data of its own, so the last remaining scan cannot be
                    // removed.
                    g.btnRemove.Enabled = scans.Count > 1 && g.Data.HasScanData;
                    g.btnEditPoints.Enabled = g.btnRemove.Enabled;
                    g.btnSpell.Enabled = g.btnRemove.Enabled;

                    g.lblScanType1.Visible = s.ScanType.Equals(Strings.FFT);
                    g.Data.Label = Strings.Scan + " " + g.LblNumber.Text;
                    // The heading branch applies only when not clearing and GraphHeading has an
                    // entry at this index. Example: with 2 headings and 4 scans, scans 1 and 2 get
                    // the headings and the Add icon, and scans 3 and 4 fall through to "Scan 3"
                    // and "Scan 4" with empty heading cells.
                    if ((!ClearData && GraphHeading != null && GraphHeading.Length > 0) && count < GraphHeading.Length) {
                        g.Heading = GraphHeading[count];
                        g.edComments.Enabled = true;
                        g.edComments.ReadOnly = false;
                        g.edComments.Text = s.HeaderData.Comments;
                        g.btnSpell.Enabled = true;
                        g.IsEditable = true;
                        var lgrItem = new DataGridViewRow();
                        lgScanList.Rows.Add(lgrItem);
                        lgScanList.Rows[count].Cells[ColScanLabel].Value = g.Data.Label;
                        lgScanList.Rows[count].Cells[ColIcon].Value = Resources.Add;
                        lgScanList.Rows[count].Cells[ColHeading].Value = g.Heading;
                        g.chrtData.Series[0].Color = _seriesColor;
                    }
                    else {
                        // The placeholder gets no list row, so the list can have fewer rows than
                        // there are graphs.
                        if (s.HeaderData.Name.Equals(Default)) {
                            g.Heading = Strings.Scan + "";
                            g.edComments.Enabled = false;
                            g.edComments.ReadOnly = true;
                        }
                        else {
                            g.Heading = $"{Strings.Scan} {count + 1}";
                            var lgrItem = new DataGridViewRow();
                            lgScanList.Rows.Add(lgrItem);
                            lgScanList.Rows[count].Cells[ColScanLabel].Value = $"{Strings.Scan} {count + 1}";
                            lgScanList.Rows[count].Tag = "";
                            lgScanList.Rows[count].Cells[ColIcon].Value = null;
                            lgScanList.Rows[count].Cells[ColHeading].Value = "";
                            g.IsEditable = true;
                            g.edComments.Enabled = true;
                            g.edComments.ReadOnly = false;
                            g.edComments.Text = s.HeaderData.Comments;
                            g.btnSpell.Enabled = true;
                        }
                    }
                    g.AllowPointEditing = g.IsEditable;
                    // The next graph goes directly below with a 10-pixel gap. SelectRow uses the
                    // same height-plus-10 stride to find a graph's position.
                    top += g.Height + 10;

                    g.SetupChartData();
                    GraphPanel.Controls.Add(g);
                    count++;
                }

                // If the provider has no scans, SetupDefaultGraph rebuilds it with the
                // placeholder, which calls DisplayGraphs again with one scan.
                if (scans.Count == 0) {
                    SetupDefaultGraph();
                }
                else {
                    SelectRow(0);
                }
                // The chart-style group is enabled only while at least one scan is shown.
                GbChartStyle.Enabled = scans.Count > 0;
                EnableDisableButtons();
                if (BtnUpList.Enabled) {
                    BtnUpList.Image = Resources.ArrowUp;
                    BtnDownList.Image = Resources.ArrowDown;
                }
                else {
                    BtnUpList.Image = Resources.ArrowUpDisabled;
                    BtnDownList.Image = Resources.ArrowDownDisabled;
                }
                
                // Shrinking the width by one pixel and restoring it raises GraphPanelSizeChanged,
                // which sizes every new graph to the panel's width.
                GraphPanel.Width = GraphPanel.Width - 1;
                GraphPanel.Width = GraphPanel.Width + 1;

                // Keeps CurrentGraphIndex within the list. With no rows it becomes -1, which
                // disables the scale controls through the setter.
                if (lgScanList.Rows.Count <= CurrentGraphIndex) {
                    CurrentGraphIndex = lgScanList.Rows.Count - 1;
                }
                if (CurrentGraphIndex > -1) {
                    lgScanList.Rows[CurrentGraphIndex].Selected = true;
                }

                // g here is the last graph built in the loop, so raw data is shown only if that
                // graph's comments are editable.
                if (ChkShowRawData.Checked && g.edComments.Enabled) {
                    DisplayRawData(0);
                }
            }
            btnCancel.Enabled = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// With a single scan, reordering is allowed only for a real scan, not the placeholder.
        /// With several scans it needs headings, and no more headings than scans: for example, 3
        /// headings for 2 scans disables both arrows.
        /// </summary>
        private void EnableDisableButtons() {
            var scans = _stdp.Scans;
            if (scans.Count == 1) {
                BtnUpList.Enabled = !scans[0].HeaderData.Name.Equals(Default);
                lgScanList.Enabled = BtnUpList.Enabled || MiscScans;
            }
            else {
                BtnUpList.Enabled = _stdp.GraphHeading != null && !(_stdp.GraphHeading.GetLength(0) > _stdp.Scans.Count);
                lgScanList.Enabled = EnableUpDownSelector() || MiscScans;
            }
            BtnDownList.Enabled = BtnUpList.Enabled;
        }

        /// <summary>
        /// Subscribed to the provider and called from BgWorkerProgressChanged for process number 1,
        /// but it does nothing.
        /// </summary>
        private void ProcessedData(object sender, ScanEventArgs e) {
        }

        private void SerialData(object sender, ScanEventArgs e) {
            if (e == null) { return; }
            // Events with ProcessNumber 4 are dropped before any display work.
            if(e.ProcessNumber == 4) {
                return;
            }
            if (ChkShowTerminal.Checked) {
                try {
                    ebRawData.Text += e.ScanData.RawData;
                    ebRawData.Refresh();
                    ebRawData.SelectionStart = ebRawData.Text.Length;
                }
                catch (Exception ex) {
                    ErrorLogger.LogErrorToFile(ex.ToString());
                }
            }

            // Invoke runs the update on the form's thread, whichever thread raised the event. Each
            // call flips the message and reading picture between visible and hidden, so they blink
            // once per event.
            Invoke((MethodInvoker)(() => {
                try {
                    LblMessage.Text = e.Message;
                    LblMessage.Visible = !LblMessage.Visible;
                    pbReading.Visible = LblMessage.Visible;
                    LblMessage.Refresh();
                }
                catch (Exception ex) {
                    ErrorLogger.LogErrorToFile(ex.ToString());
                }
            }));
            
        }

        /// <summary>
        /// Shows the seconds carried by the event and forces the message and reading picture
        /// visible, unlike SerialData, which toggles them. Events without scan data are ignored.
        /// </summary>
        private void UpdateTimer(object sender, ScanEventArgs e) {
            if (e == null) { return; }
            try {
                if (e.ScanData == null) { return; }
                LblTimer.Text = e.ScanData.Seconds.ToString(CultureInfo.InvariantCulture);
                LblMessage.Text = e.Message;
                LblMessage.Visible = true;
                pbReading.Visible = true;
                LblMessage.Refresh();
                LblTimer.Visible = true;
            }
            catch (Exception ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// Only writes while the terminal view is checked. An open port appends its settings;
        /// otherwise a closing line built from the ClearData text and the port name is appended.
        /// </summary>
        private void PortData(object sender, PortEventArgs e) {
            try {
                if (!ChkShowTerminal.Checked) { return; }
                var lineSettings = string.Format("Read Buffer Size: {0}\n" +
                                       "Rts Enable: {1}" +
                                       "\nDtrEnable: {2}" +
                                       "\nReceived Bytes Threshold: {3}" +
                                       "\nParity Replace: {4}\n",
                    _stdp.Port.ReadBufferSize,
                    _stdp.Port.RtsEnable,
                    _stdp.Port.DtrEnable,
                    _stdp.Port.ReceivedBytesThreshold,
                    _stdp.Port.ParityReplace);

                var s = string.Format("Status: {0}\nPort: {1}" +
                                      "\nBaudRate: {2}\nDataBits:" +
                                      " {3}\nHandshake: {4}" +
                                      "\nParity: {5}\nStopbits: {6}" +
                                      "\nEncoding: {7}\n{8}\n",
                    Strings.Open, _stdp.Port.PortName, _stdp.Port.BaudRate, _stdp.Port.DataBits,
                    _stdp.Port.Handshake, _stdp.Port.Parity, _stdp.Port.StopBits,
                    _stdp.Port.Encoding, lineSettings);

                ebRawData.Text += e.SerialPort.IsOpen ? s : "\n" + Strings.ClearData + " " + _stdp.Port.PortName + "\n";
            }
            catch (Exception ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// The scrollbar value becomes the panel's negative offset, so the graphs scroll up as the
        /// value grows.
        /// </summary>
        private void SystemVScrollBar1Scroll(object sender, ScrollEventArgs e) {
            SetGraphPanelPosition(SystemVScrollBar1.Value);
        }

        /// <summary>
        /// Writes the split button's text to lastcommand.txt, replacing any earlier content, in the
        /// directory FileInfo reports as the parent of ScanDataPath. It returns without writing
        /// when no parent directory exists, and write errors are only logged.
        /// </summary>
        private void SaveLastCommand() {

            var dir = new FileInfo(ScanDataPath).DirectoryName;
            if (dir == null) { return; }
            var settingsFile = Path.Combine(dir, "lastcommand.txt") ?? "";
            try {

                using (StreamWriter sw = new StreamWriter(settingsFile, false)) {
                    sw.Write(BtnGetData.Text);
                }
            }
            catch (Exception ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the first line of lastcommand.txt inside ScanDataPath. It returns "" when the file
        /// is missing or unreadable; an empty file makes ReadLine return null, and the caller
        /// checks for both.
        /// </summary>
        private string RetriveLastCommand() {
            var lastCommand = "";
   
            var settingsFile = Path.Combine(ScanDataPath, "lastcommand.txt") ?? "";
            try {
                if (new FileInfo(settingsFile).Exists) {
                    using (StreamReader sr = new StreamReader(settingsFile)) {
                        lastCommand = sr.ReadLine();
                    }
                }
            }
            catch (Exception ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }
            return lastCommand;
        }
        #endregion (Serial port data handlers)
        #region Graph events

        /// <summary>
        /// Removes the scan at the event's index from the provider and from the list. It then
        /// re-applies headings, slides the graphs below up one slot, removes the control, and
        /// renumbers the remaining graphs. Errors are logged, and the finally block still refreshes
        /// the arrow buttons.
        /// </summary>
        private void Graph1RemoveGraph(object scanner, ScanEventArgs scanData) {

            try {
                Cursor = Cursors.WaitCursor;
                var graphName = $"Graph{scanData.ScanData.Index}";
                var selectedGraphIndex = 0;

                var g = (Graph)GraphPanel.Controls[graphName];
                if (g != null) {
                    selectedGraphIndex = g.Index;
                }
                _stdp.Scans.RemoveAt(scanData.ScanData.Index);

                lgScanList.Rows.RemoveAt(scanData.ScanData.Index);
                // From here on, headings are re-applied starting at the first scan, with j
                // advancing together with i.
                selectedGraphIndex = 0;
                var j = 0;
                if (g != null && (selectedGraphIndex + _stdp.Scans.Count - 1 >= g.Index)) {
                    for (var i = selectedGraphIndex; i < _stdp.Scans.Count; i++) {
                        if (selectedGraphIndex >= _stdp.Scans.Count) {
                            break;
                        }
                        // Scans beyond the number of headings get an empty name and a blank row.
                        if (GetInfoData.GraphHeading.GetLength(0) > j) {

                            _stdp.Scans[i].HeaderData.Name = GetInfoData.GraphHeading[j];
                            
                            var lgrItem = lgScanList.Rows[i];
                            lgrItem.Cells[ColIcon].Value = Resources.Add;
                            lgrItem.Cells[ColHeading].Value = _stdp.Scans[i].HeaderData.Name;
                        }
                        else {
                            _stdp.Scans[i].HeaderData.Name = "";
                            var lgrItem = lgScanList.Rows[i];
                            lgrItem.Tag = "";
                            lgrItem.Cells[ColIcon].Value = null;
                            lgrItem.Cells[ColHeading].Value = "";
                        }
                        j++;
                    }

                }
                if (g != null && (_stdp.Scans.Count != g.Index)) {
                    // Works from the bottom up, so each graph takes the Top of the one above
                    // before that one moves. Example: removing Graph1 of 4 leaves 3 scans; Graph3
                    // takes Graph2's top, then Graph2 takes Graph1's top.
                    for (var i = _stdp.Scans.Count; i > g.Index; i--) {
                        try {
                            var graph = (Graph)GraphPanel.Controls[$"Graph{i}"];
                            if (graph == null) {
                                continue;
                            }
                            var graphAbove = (Graph)GraphPanel.Controls[$"Graph{i - 1}"];
                            graph.Top = graphAbove.Top;
                        }
                        catch (Exception ex) {
                            ErrorLogger.LogErrorToFile(ex.ToString());
                        }
                    }
                }
                else {
                    // Removing the last graph moves the selection to the new last row.
                    SelectRow(_stdp.Scans.Count - 1);
                }
                //remove from Panel
                g = (Graph)GraphPanel.Controls[graphName];
                GraphPanel.Controls.Remove(g);
                //Renumber our graphs;
                selectedGraphIndex = 0;
                // Renumbering relies on GraphPanel.Controls keeping the order in which
                // DisplayGraphs added the graphs, which matches the order of the scans.
                foreach (Graph graph in GraphPanel.Controls) {
                    _stdp.Scans[selectedGraphIndex].Index = selectedGraphIndex;
                    graph.Name = $"Graph{selectedGraphIndex}";
                    graph.Heading = _stdp.Scans[selectedGraphIndex++].HeaderData.Name ?? "";
                    graph.LblNumber.Text = selectedGraphIndex.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex) {
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
            finally {
                EnableDisableButtons();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sizes the panel to half a graph plus one graph per scan, and sets the scroll range to
        /// match. Example: graph height 200 and 3 scans give a panel height of 700 and a scrollbar
        /// maximum of 700 - 300 + 30 = 430. Without any graph, both become 0.
        /// </summary>
        private void SetGraphPanelHeight(Graph graph) {
            if (graph == null) {
                foreach (var ctrl in GraphPanel.Controls) {
                    graph = (Graph)ctrl;
                    break;
                }
            }
            if (graph != null) {
                GraphPanel.Height = graph.Height / 2 + _stdp.Scans.Count * graph.Height;
                SystemVScrollBar1.Maximum = GraphPanel.Height - (int)(graph.Height * 1.5) + 10 * _stdp.Scans.Count;
            }
            else {
                GraphPanel.Height = 0;
                SystemVScrollBar1.Maximum = 0;
            }
            SystemVScrollBar1.Minimum = 0;
        }

        private void PnlScrollSizeChanged(object sender, EventArgs e) {
            // GraphPanel follows PnlScroll's width, and GraphPanelSizeChanged then passes it on to
            // every graph, 6 pixels narrower, so resizing the form resizes all graphs.
            GraphPanel.Width = PnlScroll.Width - 17;
        }

        private void GraphPanelSizeChanged(object sender, EventArgs e) {
            foreach (Graph g in GraphPanel.Controls) {
                g.Width = GraphPanel.Width - 6;
            }
        }

        private void ChkShowRawDataCheckedChanged(object sender, EventArgs e) {
            // Raw data and the terminal share ebRawData, so checking one clears the other.
            if (ChkShowRawData.Checked) {
                ChkShowTerminal.Checked = false;
            }
            SetHeight();
        }

        /// <summary>
        /// Anchors are dropped while the form height changes, so the scroll panel and scrollbar are
        /// not stretched by it, then restored. The height changes only when the strip's visibility
        /// actually changes, judged against cpRawData.Visible, which is updated last so the check
        /// sees its old state.
        /// </summary>
        private void SetHeight() {
            SystemVScrollBar1.Anchor = AnchorStyles.None;
            foreach (var g in GraphPanel.Controls.Cast<Graph>()) {
                g.ShowRawData = ChkShowRawData.Checked;
            }
            PnlScroll.Anchor = AnchorStyles.None;
            if (!ChkShowRawData.Checked && !ChkShowTerminal.Checked) {

                if (cpRawData.Visible) {
                    Height = Size.Height - cpRawData.Size.Height - 10;
                }
            }
            else {
                if (!cpRawData.Visible) {
                    Height = Size.Height + cpRawData.Size.Height + 10;
                }
            }
            PnlScroll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PnlScroll.Top = 36;
            SystemVScrollBar1.Top = PnlScroll.Top;
            containerPanelButtons.Dock = DockStyle.Bottom;
            containerPanelButtons.Refresh();
            SystemVScrollBar1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            cpRawData.Visible = ChkShowRawData.Checked || ChkShowTerminal.Checked;
        }
       
        private void DisplayRawData(int index) {
            // Does nothing for a negative index or while Show Raw Data is unchecked. An index past
            // the scans, or a scan without raw data, leaves the box empty.
            if (index <= -1 || !ChkShowRawData.Checked) { return; }
            ebRawData.Text = "";
            if (index < _stdp.Scans.Count && _stdp.Scans[index].HeaderData.HasRawData) {
                ebRawData.Text = _stdp.Scans[index].FloatArrayToString;
            }
        }

        private void Graph1ShowRawGraphData(object scanner, ScanEventArgs scanData) {
            Cursor = Cursors.WaitCursor;
            try {
                DisplayRawData(scanData.ScanData.Index);
            }
            catch (Exception ex) {
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
            finally {
                Cursor = Cursors.Default;
            }
        }

        private void Graph1CommentsUpdate(object scanner, ScanEventArgs scanData) {
            var index = scanData.ScanData.Index;

            // The new comment is stored only while the provider's header comments are not null.
            if (_stdp.InfoHeaderData.Comments != null) {
                _stdp.Scans[index].HeaderData.Comments = scanData.ScanData.HeaderData.Comments;
            }
        }

        /// <summary>
        /// Stores the graph's new limits on its scan and echoes them into the shift text boxes.
        /// </summary>
        private void Graph1ShiftValuesUpate(object scanner, ScanEventArgs scanData) {
            var index = scanData.ScanData.Index;
            _stdp.Scans[index].HeaderData.Max = scanData.ScanData.HeaderData.Max;
            _stdp.Scans[index].HeaderData.Min = scanData.ScanData.HeaderData.Min;
            txtShiftLow.Text = _stdp.Scans[index].HeaderData.Min.ToString(CultureInfo.InvariantCulture);
            txtShiftHigh.Text = _stdp.Scans[index].HeaderData.Max.ToString(CultureInfo.InvariantCulture);
        }

        private void GraphsResizeEnd(object sender, EventArgs e) {
        }
        #endregion Graph Events
        #region Buttons

        /// <summary>
        /// Showing the terminal turns off raw data, because both use ebRawData.
        /// </summary>
        private void ChkShowTerminalCheckedChanged(object sender, EventArgs e) {
            if(ChkShowTerminal.Checked) {
                ChkShowRawData.Checked = false;
            }
            SetHeight();
        }
      

        /// <summary>
        /// Nothing changes unless ScanSettings returns OK. Scan type "P" takes the scanner name
        /// from the PermTestScanner setting and every other type from Scanner. Enum.Parse throws if
        /// that name is not a ScannerTypeEnum member. SetupDefaultGraph then runs again after the
        /// saved selection, whether or not the scanner changed, so the placeholder and menu are
        /// always rebuilt.
        /// </summary>
        private void AcceptSettings() {
           
            //get settings
            InfoHeaderData.ScanType = ScanType;
            var settings = new ScanSettings(InfoHeaderData.ScanType, MiscScans, ScannerType);
            if (settings.ShowDialog() != DialogResult.OK) { return; }
             
            InfoHeaderData.ScanType = settings.ScanDataType;
            
            var scannerName = MiscScans ? settings.Scanner : 
                InfoHeaderData.ScanType.Equals("P") ? Settings.Default.PermTestScanner : 
                                                      Settings.Default.Scanner;
            ScanType = settings.ScanDataType;
            if (ScannerType != (ScannerTypeEnum)Enum.Parse(typeof(ScannerTypeEnum), scannerName)) {
                ScannerType = (ScannerTypeEnum)Enum.Parse(typeof(ScannerTypeEnum), scannerName);
                SetupDefaultGraph();
            }
            Settings.Default.SelectedScanner = scannerName;
            Settings.Default.Save();
            BtnGetData.Enabled = true;
            SetupDefaultGraph();
        }

        public bool Accept { get; set; }

        public string AllScans => _stdp.AllScans;

        public string[] ScansArray {
            get {
                // Returns null while no provider exists; otherwise one data string per scan, in
                // scan order.
                return _stdp?.Scans.Select(sdc => sdc.ScanDataString).ToArray();
            }
        }

        public List<ScanDataConversion> GetScansList => _stdp.Scans;

        public string AllComments {
            get {
                var sb = new StringBuilder();
                foreach (Graph g in GraphPanel.Controls) {
                    sb.Append(g.edComments.Text);
                    sb.Append('\u0001');
                }
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
        }

        public string[] CommentsArray {
            // The getter returns one entry per scan, filled in control order, and stops once the
            // array is full, so graphs beyond the scan count are skipped. The setter assigns
            // entries in control order and needs at least as many entries as there are graphs.
            get {
                if (_stdp != null) {
                    var cmts = new string[_stdp.Scans.Count];
                    var i = 0;
                    foreach (Graph g in GraphPanel.Controls) {
                        cmts[i++] = g.edComments.Text;
                        if (i == cmts.GetLength(0)) { break; }
                    }
                    return cmts;
                }
                return null;
            }
            set {
                var j = 0;
                foreach (Graph gr in GraphPanel.Controls) {
                    gr.edComments.Text = value[j++];
                }
            }
        }

        /// <summary>
        /// Returns the comment of the first graph whose Index equals the argument, or "" when none
        /// matches.
        /// </summary>
        public string GetCommment(int index) {
            var c = "";
            foreach (Graph g in GraphPanel.Controls) {
                if (g.Index != index) { continue; }
                c = g.edComments.Text;
                break;
            }
            return c;
        }
        #region Accept
        /// <summary>
        /// Switches the info data to the provider itself, collects comments, copies each graph's
        /// edits back into its scan, persists unless the data came from the database, saves the
        /// same-length maximum, and closes the form. Any exception is shown with its full text and
        /// leaves the form open.
        /// </summary>
        private void AcceptScans() {
            try {
                Accept = true;
                // The provider must derive from InfoData; otherwise this cast throws and the catch
                // below reports it.
                GetInfoData = (InfoData)_stdp;
                GetInfoData.Comment = new string[_stdp.Scans.Count];
                for (var i = 0; i < _stdp.Scans.Count; i++) {
                    var s = _stdp.Scans[i];
                    // The comment array takes the scan headers as they stand before the graph
                    // edits below are copied in. The header fields are overwritten on each pass,
                    // so the last scan's values remain.
                    GetInfoData.Comment[i] = s.HeaderData.Comments;
                    GetInfoData.InfoHeaderData.ScanDescriptionId = s.HeaderData.ScanDescriptionId;
                    GetInfoData.InfoHeaderData.Max = s.HeaderData.Max;
                    GetInfoData.InfoHeaderData.Min = s.HeaderData.Min;
                    GetInfoData.InfoHeaderData.ScanType = s.HeaderData.ScanType;
                }

                var count = 0;
                // Graph edits go back to scans by position in control order. Scan data is replaced
                // only for graphs marked dirty.
                foreach (Graph g in GraphPanel.Controls) {
                    if (lgScanList.Rows.Count > 0) {
                        _stdp.Scans[count].HeaderData.Comments = g.edComments.Text;
                        _stdp.Scans[count].HeaderData.Min = g.GraphMin;
                        _stdp.Scans[count].HeaderData.Max = g.GraphMax;
                        _stdp.Scans[count].HeaderData.Name = g.lblHeading.Text;
                        if (g.DirtyFlag) {
                            _stdp.Scans[count].ScanData = g.Data.ScanData;
                        }
                    }
                    count++;
                }
                if (_currentDataLoadType != DataLoadType.FromDatabase) {
                    _stdp.PersistScanData(GetInfoData);
                }
                _stdp.CancelFlag = false;
                try {
                    // Text that will not convert leaves the saved maximum unchanged.
                    Settings.Default.SameLengthScansMax = Convert.ToInt32(MTxtSameLength.Text);
                }
                catch(Exception) {
                    //nothing to do
                }
                Close();
            }
            catch(Exception ex) {
                MessageBox.Show(ex.ToString(), Strings.Error);
            }
        }
        #endregion Accept
        /// <summary>
        /// Passes straight through to the provider. btnCancel sets it, and BgWorkerDoWork stops
        /// after the download when it is set.
        /// </summary>
        public bool CancelFlag {
            get { return _stdp.CancelFlag; }
            set { _stdp.CancelFlag = value; }
        }

        /// <summary>
        /// AcceptScans can replace this and a cancelled worker run sets it to null. InfoHeaderData
        /// and GraphHeading use ?. in their getters, but Position does not.
        /// </summary>
        public InfoData GetInfoData {
            get { return _infoData;}
            set { _infoData = value; }
        }

        public HeaderData InfoHeaderData {
            get {
                return GetInfoData?.InfoHeaderData;
            }
            set {
                GetInfoData.InfoHeaderData = value;
            }
        }

        public int[] Position {
            get {
                return GetInfoData.Position;
            }
            set {
                GetInfoData.Position = value;
            }
        }

        public string[] GraphHeading {
            get {
                return GetInfoData?.GraphHeading;
            }
            set {
                GetInfoData.GraphHeading = value;
            }
        }

        private int _currentGraphIndex;
        /// <summary>
        /// -1 means no graph is current; any other value enables the scale trackbars and text
        /// boxes. The setter copies that graph's limits into the text boxes and points _infoData's
        /// header at the matching scan's header. An index with no "Graph{n}" control, or past the
        /// scans, skips those steps.
        /// </summary>
        public int CurrentGraphIndex {
            get { return _currentGraphIndex; }
            set {
                _currentGraphIndex = value;
                
                tbShiftScale.Enabled = _currentGraphIndex > -1;
                tbScaleSpan.Enabled = tbShiftScale.Enabled;
                txtShiftHigh.Enabled = tbShiftScale.Enabled;
                txtShiftLow.Enabled = tbShiftScale.Enabled;
                
                if (!LinkGraphs) {
                    chkAutoScale.Enabled = tbShiftScale.Enabled;
                    RbColumn.Enabled = tbShiftScale.Enabled;
                    RbArea.Enabled = tbShiftScale.Enabled;
                    RbLine.Enabled = tbShiftScale.Enabled;
                }
                else {
                    chkAutoScale.Enabled = true;
                    RbColumn.Enabled = true;
                    RbArea.Enabled = true;
                    RbLine.Enabled = true;
                }
                if(_currentGraphIndex <= -1) { return; }
                var g = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
                if (g != null) {
                    txtShiftHigh.Text = g.GraphMax.ToString(CultureInfo.InvariantCulture);
                    txtShiftLow.Text = g.GraphMin.ToString(CultureInfo.InvariantCulture);
                }

                if (CurrentGraphIndex < _stdp.Scans.Count) {
                    _infoData.InfoHeaderData = _stdp.Scans[CurrentGraphIndex].HeaderData;
                }
            }
        }

        /// <summary>
        /// Saves window geometry, version and the same-length choice, then asks the worker to stop.
        /// </summary>
        private void GraphsPanelFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            
            Settings.Default.Width = Width;
            Settings.Default.Height = Height;
            Settings.Default.Top = Top ;
            Settings.Default.Left = Left ;
            Settings.Default.Version = $"{Assembly.GetExecutingAssembly().GetName().Version}";
            Settings.Default.SameLengthScans = ChkSameLengthScans.Checked;
            Settings.Default.Save();
            bgWorker.CancelAsync();
        }
       

        /// <summary>
        /// Example: a scroll value of 250 sets Top to -250, moving the stacked graphs up by 250
        /// pixels.
        /// </summary>
        private void SetGraphPanelPosition(int value) {
            GraphPanel.Top = -value;
        }

        /// <summary>
        /// Also wired to GraphPanel.Click, which passes plain EventArgs. The cast then yields null
        /// and the method returns without changing the selection. The entered graph becomes the
        /// current one even when its row is already selected or no row is.
        /// </summary>
        private void Graph1Enter(object sender, EventArgs e) {
            var evt = e as ScanEventArgs;
            if (evt == null) { return; }
            CurrentGraphIndex = evt.ScanData.Index;
            if (lgScanList.SelectedRows.Count > 0) {
                lgScanList.Rows[0].Selected = true;
            }
            if (lgScanList.SelectedRows.Count <= 0 || lgScanList.SelectedRows[0].Index == evt.ScanData.Index) {
                return;
            }
            lgScanList.SelectedRows[0].Selected = false;

            // A graph with no list row, such as the placeholder, stops here without selecting
            // anything.
            if(evt.ScanData.Index >= lgScanList.Rows.Count) {
                return;
            }
            lgScanList.Rows[evt.ScanData.Index].Selected = true;
            // Scrolls the list so the newly selected row is the first one shown.
            lgScanList.FirstDisplayedScrollingRowIndex = lgScanList.SelectedRows[0].Index;
        }
      
        /// <summary>
        /// Runs on the worker thread. The provider downloads with the worker so it can report
        /// progress, and controls are touched only through Invoke or through LoadHeadingsListBox's
        /// Invoke path. Errors are shown in a message box from this thread.
        /// </summary>
        private void BgWorkerDoWork(object sender, DoWorkEventArgs e) {
            var worker = (BackgroundWorker)sender;
            try {
                LoadHeadingsListBox();
                // Appends only to real scans; a remembered Append over the placeholder reads anew.
                _stdp.DownLoadData(_currentDataLoadType == DataLoadType.FromScannerAppend && Acceptable(), worker);

                // Stops right after the download when btnCancel has set the provider's cancel
                // flag, skipping the definition copy.
                if (CancelFlag) return;
                Invoke((MethodInvoker)(() => {
                    ChkSameLengthScans.Enabled = false;
                }));

                // The definitions are copied by position, so ScanDefinitions must have no more
                // entries than the download produced scans. Provider persistence runs only when
                // definitions were supplied.
                if (GetInfoData != null) {
                    var j = 0;
                    if (ScanDefinitions != null) {
                        foreach (var def in ScanDefinitions) {
                            _stdp.Scans[j].HeaderData.ScanDescriptionId = def.ScanDescriptionId;
                            _stdp.Scans[j].HeaderData.Max = def.MoistureMax;
                            _stdp.Scans[j].HeaderData.Min = def.MoistureMin;
                            _stdp.Scans[j].HeaderData.ScanType = def.ScanType;
                            _stdp.Scans[j].HeaderData.PositionNumber = def.PositionNumber;
                            _stdp.Scans[j].HeaderData.Name = def.Title;
                            j++;
                        }
                        _stdp.PersistScanData(GetInfoData);
                    }
                    MakeScansSameLength(ChkSameLengthScans.Checked);

                    Invoke((MethodInvoker)(() => {
                        ChkSameLengthScans.Enabled = true;
                    }));
                }

            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            bgWorker.CancelAsync();
        }

        /// <summary>
        /// Rebuilds the list rows from GetInfoData.GraphHeading with the Add icon on each. Called
        /// from the worker thread, it marshals each step to the UI thread with Invoke; otherwise it
        /// updates the grid directly. Example: headings "A" and "B" give rows "Scan 1 / A" and
        /// "Scan 2 / B".
        /// </summary>
        public void LoadHeadingsListBox() {
            if (lgScanList.InvokeRequired) {
                lgScanList.Invoke((MethodInvoker)(() => {
                    lgScanList.Rows.Clear();
                }));
                if (GetInfoData.GraphHeading == null) { return; }

                var cnt = 0;
                foreach (var heading in GetInfoData.GraphHeading) {
                    var lgrItem = new DataGridViewRow();
                    
                    lgScanList.Invoke((MethodInvoker)(() => {
                        lgScanList.Rows.Add(lgrItem);
                    }));
                    // row is a per-iteration copy, so each lambda writes its own row. Invoke waits
                    // for the UI thread, so reading Rows.Count afterwards sees the added row.
                    var row = cnt;
                    lgScanList.Invoke((MethodInvoker)(() => {
                        lgScanList.Rows[row].Cells[ColScanLabel].Value = $"{Strings.Scan} {lgScanList.Rows.Count}";
                    }));
                    lgScanList.Invoke((MethodInvoker)(() => {
                        lgScanList.Rows[row].Tag = "";
                    }));
                    lgScanList.Invoke((MethodInvoker)(() => {
                        lgScanList.Rows[row].Cells[ColIcon].Value = Resources.Add;
                    }));
                    lgScanList.Invoke((MethodInvoker)(() => {
                        lgScanList.Rows[row].Cells[ColHeading].Value = heading;
                    }));
                    cnt = lgScanList.Rows.Count;
                }
                return;
            }
            lgScanList.Rows.Clear();
            if (GetInfoData.GraphHeading != null) {
                var j = 0;
                
                foreach (var s in GetInfoData.GraphHeading) {
                    var lgrItem = new DataGridViewRow();
                    lgScanList.Rows.Add(lgrItem);
                    // The label uses the row count just after adding, which is this row's 1-based
                    // position.
                    lgScanList.Rows[j].Cells[ColScanLabel].Value = $"{Strings.Scan} {lgScanList.Rows.Count}";
                    lgScanList.Rows[j].Tag = "";
                    lgScanList.Rows[j].Cells[ColIcon].Value = Resources.Add;
                    lgScanList.Rows[j].Cells[ColHeading].Value = s;
                    j = lgScanList.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Maps the split button's text to a load type by comparing it with the localized menu
        /// texts. Text that matches none of them, such as a remembered command saved in another
        /// language, loads nothing, but Accept is still re-evaluated and the text is saved again.
        /// </summary>
        private void GetScanData() {
            try {
                if (BtnGetData.Text.Equals(Strings.GetData)) {
                    GetData(DataLoadType.FromScanner);
                }
                if (BtnGetData.Text.Equals(Strings.AppendData)) {
                    GetData(DataLoadType.FromScannerAppend);
                }
                if (BtnGetData.Text.Equals(Strings.GetDataFromCache)) {
                    GetData(DataLoadType.FromFile);
                }
                if (BtnGetData.Text.Equals(Strings.AppendFromCache)) {
                    GetData(DataLoadType.FromFileAppend);
                }
                if (BtnGetData.Text.Equals(Strings.ClearData)) {
                    GetData(DataLoadType.ClearAll);
                }
                btnAccept.Enabled = Acceptable();
                SaveLastCommand();
            }
            catch (Exception ex) {
                
               MessageBox.Show(ex.ToString(), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True only when some scan has data and the first scan is not the placeholder. An empty
        /// list makes Any false, so Scans[0] is never read.
        /// </summary>
        private bool Acceptable() {
            return _stdp.Scans.Any(sdc => sdc.HasScanData) && !_stdp.Scans[0].HeaderData.Name.Equals(Default);
        }

        /// <summary>
        /// Runs on the UI thread after BgWorkerDoWork returns. A cancelled run clears the graphs,
        /// drops the info data and closes the form. Otherwise the progress display is hidden and
        /// buttons are restored; real scans are redrawn with a rebuilt menu, while a
        /// placeholder-only result rebuilds the provider.
        /// </summary>
        private void BgWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
                RemoveAllGraphs();
                _infoData = null;
                Close();
                return;
            }
            LblTimer.Visible = false;
            LblMessage.Visible = false;
            pbReading.Visible = false;
            btnSettings.Enabled = true;
            BtnGetData.Enabled = true;
            btnAccept.Enabled = Acceptable();

            if (_stdp != null && _stdp.Scans.Count > 0 && !_stdp.Scans[0].HeaderData.Name.Equals(Default)) { 
                SetupCommandButton();
                DisplayGraphs();
                return; 
            }
            SetupDefaultGraph();
            
        }

        private void GraphsPanelLeave(object sender, EventArgs e) {
        }

        /// <summary>
        /// Raised on the UI thread from the worker's progress reports. UserState must be a
        /// ScanEventArgs, whose process number 1, 2 or 3 picks the processed-data, timer or serial
        /// handler.
        /// </summary>
        private void BgWorkerProgressChanged(object sender, ProgressChangedEventArgs e) {
            var scannerEvt = (ScanEventArgs)e.UserState;
            if (scannerEvt.ProcessNumber == 1) {
                ProcessedData(scannerEvt.ScannerType, scannerEvt);
            }
            if (scannerEvt.ProcessNumber == 2) {
                UpdateTimer(scannerEvt.ScannerType, scannerEvt);
            }
            if (scannerEvt.ProcessNumber == 3) {
                SerialData(scannerEvt.ScannerType, scannerEvt);
            }
        }

        /// <summary>
        /// Moves the headings of the selected block of rows, meaning their tag, icon and
        /// description cells, one row up or down and blanks the row it leaves. The scan labels stay
        /// in place. The new headings are then copied into the graphs and scan names by position.
        /// </summary>
        private void MoveList(bool up) {
            // With no selection, DefaultIfEmpty(-1) makes both ends -1, so neither branch moves
            // anything.
            var selected = lgScanList.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).DefaultIfEmpty(-1).ToList();
            var startIndex = selected.Min();
            var endIndex = selected.Max();
            
            if (up) {
                if (startIndex > 0) {
                    // Example: with rows 2 and 3 selected, row 1 takes row 2's heading, row 2
                    // takes row 3's, and row 3 is blanked.
                    for (var i = startIndex - 1; i < endIndex; i++) {
                        var lgrNextItem = lgScanList.Rows[i + 1];
                        lgScanList.Rows[i].Tag = lgrNextItem.Tag;
                        lgScanList.Rows[i].Cells[ColIcon].Value = lgrNextItem.Cells[ColIcon].Value;
                        lgScanList.Rows[i].Cells[ColHeading].Value = lgrNextItem.Cells[ColHeading].Value;
                    }
                    var lgrFirstItem = lgScanList.Rows[endIndex];
                    lgrFirstItem.Cells[ColHeading].Value = "";
                    lgrFirstItem.Tag = "";
                    lgrFirstItem.Cells[ColIcon].Value = null;
                    lgScanList.Rows[startIndex - 1].Selected = true;
                }
            }
            else {
                if(endIndex > -1 && endIndex < (lgScanList.Rows.Count - 1)) {
                    // Works from the bottom up so nothing is overwritten before it is copied.
                    // Example: with rows 1 and 2 selected, row 3 takes row 2's heading, row 2
                    // takes row 1's, and row 1 is blanked.
                    for (var i = endIndex; i >= startIndex; i--) {
                        var lgrNextItem = lgScanList.Rows[i + 1];

                        lgrNextItem.Tag = lgScanList.Rows[i].Tag;
                        lgrNextItem.Cells[ColIcon].Value = lgScanList.Rows[i].Cells[ColIcon].Value;
                        lgrNextItem.Cells[ColHeading].Value = lgScanList.Rows[i].Cells[ColHeading].Value;
                    }
                    var lgrFirstItem = lgScanList.Rows[startIndex];
                    lgrFirstItem.Tag = "";
                    lgrFirstItem.Cells[ColIcon].Value = null;
                    lgrFirstItem.Cells[ColHeading].Value = "";
                    lgScanList.Rows[startIndex + 1].Selected = true;
                }
            }
            var count = 0;
            // Graphs beyond the last list row, as with the placeholder, keep their headings.
            foreach(Graph graph in GraphPanel.Controls) {
                if(lgScanList.Rows.Count <= count) {
                    continue;
                }
                graph.Heading = lgScanList.Rows[count].Cells[ColHeading].Value.ToString();
                _stdp.Scans[count].HeaderData.Name = graph.Heading;
                count++;
            }
            // Up selects the row above the old block start, never below 0. Down selects the row
            // after the block start, one row earlier when the row count is less than the sum of
            // the block's ends.
            if (up) {
                startIndex--;
                if (startIndex < 0) { startIndex = 0; }
                SelectRow(startIndex);
            }
            else {
                
                if(lgScanList.Rows.Count < (endIndex + startIndex)) {
                    startIndex--;
                }
                SelectRow(startIndex + 1);
            }
        }

        private void BtnUpListClick(object sender, EventArgs e) {
            MoveList(true);
        }

        private void BtnMoveDownClick(object sender, EventArgs e) {
            MoveList(false);
        }

        private void MlScansListLocationChanged(object sender, EventArgs e) {
            // Keeps the up button on the list's left edge and the down button 2 pixels to its
            // right.
            BtnUpList.Left = lgScanList.Left;
            BtnDownList.Left = BtnUpList.Left + BtnUpList.Width + 2;
        }

        private void SelectRow(int index) {
            // Indexes outside the list are ignored.
            if (index >= lgScanList.Rows.Count || index <= -1) { return; }
            var row = lgScanList.Rows[index];
            SelectRow(row);
        }

        /// <summary>
        /// Scrolls the chosen graph into view, makes it current, syncs the list selection, applies
        /// auto-scale when unlinked, and shows its raw data. The arrow buttons are disabled
        /// meanwhile and re-evaluated in finally.
        /// </summary>
        private void SelectRow(DataGridViewRow row) {
            Graph selectedGraph = null;
            Cursor.Current = Cursors.WaitCursor;
            BtnDownList.Enabled = false;
            BtnUpList.Enabled = false;
            try {
                var h = GraphPanel.Controls.Cast<Graph>().Select(gc => gc.Height).FirstOrDefault();
                // A graph's offset is its index times the height plus the 10-pixel gap, capped at
                // the scroll maximum. Example: height 200 and row 3 give 630.
                var position = row.Index * (h + 10);
                if (position > SystemVScrollBar1.Maximum) {
                    position = SystemVScrollBar1.Maximum;
                }
                foreach (Graph gp in GraphPanel.Controls) {
                    // A graph is found only when Strings.Graph followed by the index matches the
                    // "Graph{n}" control name. Otherwise there is no scroll and selectedGraph
                    // stays null.
                    if (gp.Name.Equals(Strings.Graph + row.Index)) {
                        // clientRec is the graph's bottom edge relative to the visible area. A
                        // value of 10 or less means the graph is above the view, and a value of at
                        // least PnlScroll's height means it ends below it; in both cases the view
                        // scrolls so the graph is at the top.
                        var clientRec = position + (h + 10) - SystemVScrollBar1.Value;
                        if (clientRec <= 10) {
                            SystemVScrollBar1.Value = position;
                            SetGraphPanelPosition(SystemVScrollBar1.Value);
                        }
                        else {
                            if (clientRec >= PnlScroll.Height) {
                                SystemVScrollBar1.Value = position;
                                SetGraphPanelPosition(SystemVScrollBar1.Value);
                            }
                        }
                        selectedGraph = gp;
                        break;
                    }
                }
                CurrentGraphIndex = row.Index;
                if (lgScanList.SelectedRows.Count == 0) {
                    lgScanList.Rows[row.Index].Selected = true;
                }
                if (lgScanList.SelectedRows.Count > 0 && (row.Index != lgScanList.SelectedRows[0].Index)) {
                    lgScanList.SelectedRows[0].Selected = false;
                    lgScanList.Rows[row.Index].Selected = true;
                }
                if (!LinkGraphs && chkAutoScale.Checked) {
                    selectedGraph?.AutoScale(chkAutoScale.Checked);
                }
                DisplayRawData(CurrentGraphIndex);
            }
            catch (Exception ex) {
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
            finally {
                BtnDownList.Enabled = EnableUpDownSelector();
                BtnUpList.Enabled = BtnDownList.Enabled;
                EnableDisableButtons();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// True when the provider has headings and at least one scan.
        /// </summary>
        private bool EnableUpDownSelector() {
            return _stdp.GraphHeading != null && _stdp.Scans.Count > 0;
        }

        /// <summary>
        /// When linked, auto-scale applies to every graph. The current graph is then scaled again
        /// and re-synced to the shift trackbar.
        /// </summary>
        private void ChkAutoScaleCheckedChanged(object sender, EventArgs e) {
            if (LinkGraphs) {
                foreach (Graph g in GraphPanel.Controls) {
                    g?.AutoScale(chkAutoScale.Checked);
                }
            }
            if (CurrentGraphIndex > -1) {
                var g = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
                if (g == null) { return; }
                g.AutoScale(chkAutoScale.Checked);
                AdjustScale(g);
            }
        }

        /// <summary>
        /// Gives the checked chart type to every graph when linked, or only to the current graph
        /// when not.
        /// </summary>
        private void ReDrawGraphs() {
            if (LinkGraphs) {
                foreach (Graph g in GraphPanel.Controls) {
                    if (RbColumn.Checked) {
                        g.chrtData.Series[0].ChartType = SeriesChartType.Column;
                    }
                    else {
                        if (RbLine.Checked) {
                            g.chrtData.Series[0].ChartType = SeriesChartType.Line;
                        }
                        else {
                            if (RbArea.Checked) {
                                g.chrtData.Series[0].ChartType = SeriesChartType.Area;
                            }
                        }
                    }
                    g.Refresh();
                }
            }
            else {
                var g = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
                if (RbColumn.Checked) {
                    g.chrtData.Series[0].ChartType = SeriesChartType.Column;
                }
                else {
                            
                    if (RbLine.Checked) {
                        g.chrtData.Series[0].ChartType = SeriesChartType.Line;
                    }
                    else {
                        if (RbArea.Checked) {
                            g.chrtData.Series[0].ChartType = SeriesChartType.Area;
                        }
                    }
                }
                g.Refresh();
            }
        }

        private void RbColumnCheckedChanged(object sender, EventArgs e) {
            // Unchecking the other radio buttons also raises CheckedChanged, so only the newly
            // checked one redraws.
            if (RbColumn.Checked) {
                ReDrawGraphs();
            }
        }

        private void RbLineCheckedChanged(object sender, EventArgs e) {
            if (RbLine.Checked) {
                ReDrawGraphs();
            }
        }

        private void RbAreaCheckedChanged(object sender, EventArgs e) {
            if (RbArea.Checked) {
                ReDrawGraphs();
            }
        }

        private void TbShiftScaleScroll(object sender, EventArgs e) {
            if (LinkGraphs) {
                foreach (Graph g in GraphPanel.Controls) {
                    AdjustScale(g);
                }
                return;
            }
            var currentGraph = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
            AdjustScale(currentGraph);
        }

        /// <summary>
        /// Moves the graph one SmallChange (10) toward the side of the thumb compared with the
        /// graph's last stored value, however far the thumb moved, then stores the thumb value.
        /// Example: stored 0 and thumb at 100 after a large change give only +10. An equal value
        /// also gives +10.
        /// </summary>
        private void AdjustScale(Graph graph) {
            int adjustment;
            if (tbShiftScale.Value < graph.GraphScale) {
                adjustment = -tbShiftScale.SmallChange;
            }
            else {
                adjustment = tbShiftScale.SmallChange;
            }
            graph.AdjustScale(adjustment);
            graph.GraphScale = tbShiftScale.Value;

            txtShiftHigh.Text = graph.GraphMax.ToString(CultureInfo.InvariantCulture);
            txtShiftLow.Text = graph.GraphMin.ToString(CultureInfo.InvariantCulture);
        }

        private void TbScaleSpanScroll(object sender, EventArgs e) {
            if (LinkGraphs) {
                foreach (Graph g in GraphPanel.Controls) {
                    AdjustSpan(g);
                }
                return;
            }
            var currentGraph = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
            AdjustSpan(currentGraph);
        }

        /// <summary>
        /// Same stepping rule as AdjustScale, applied to the span trackbar and the graph's
        /// GraphSpan.
        /// </summary>
        private void AdjustSpan(Graph graph) {
            int adjustment;
            if (tbScaleSpan.Value < graph.GraphSpan) {
                adjustment = -tbScaleSpan.SmallChange;
            }
            else {
                adjustment = tbScaleSpan.SmallChange;
            }
            graph.AdjustSpan(adjustment);
            graph.GraphSpan = tbScaleSpan.Value;

            txtShiftHigh.Text = graph.GraphMax.ToString(CultureInfo.InvariantCulture);
            txtShiftLow.Text = graph.GraphMin.ToString(CultureInfo.InvariantCulture);
        }

        private void BtnAcceptClick(object sender, EventArgs e) {
            AcceptScans();
        }

        private void BtnSettingsClick(object sender, EventArgs e) {
            AcceptSettings();
        }

        private void BtnLockClick(object sender, EventArgs e) {
            LinkGraphs = !LinkGraphs;
        }

        /// <summary>
        /// Shared by both shift text boxes, so leaving either one re-applies both limits to the
        /// current graph.
        /// </summary>
        private void TxtShiftLeave(object sender, EventArgs e) {
            SetScale();
        }

        /// <summary>
        /// Text that will not convert keeps the graph's current limit. Max is applied before min,
        /// and each marks ScaleChanged only when it differs. Each limit is also stored on the
        /// matching scan's header; if that step throws, max reverts to its old value, or for min
        /// the trackbar minimum is set to the old low.
        /// </summary>
        private void SetScale() {
            var g = (Graph)GraphPanel.Controls[$"Graph{CurrentGraphIndex}"];
            double graphHigh = g.GraphMax;
            double graphLow = g.GraphMin;
            double low = graphLow;
            double high = graphHigh;
            try {
                low = Convert.ToInt32(txtShiftLow.Text);
            }
            catch (FormatException ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }
            try {
                high = Convert.ToInt32(txtShiftHigh.Text);
            }
            catch (FormatException ex) {

                ErrorLogger.LogErrorToFile(ex.ToString());
            }

            try {

                if (g.GraphMax != high) {
                    g.ScaleChanged = true;
                }
                g.GraphMax = high;
                _stdp.Scans[CurrentGraphIndex].HeaderData.Max = g.GraphMax;
            }
            catch(Exception) {
                g.GraphMax = graphHigh;
            }
            try {
                if (Math.Abs(g.GraphMin - low) > double.Epsilon) {
                    g.ScaleChanged = true;
                }
                g.GraphMin = low;
                _stdp.Scans[CurrentGraphIndex].HeaderData.Min = g.GraphMin;
            }
            catch(Exception) {
                tbShiftScale.Minimum = (int)graphLow;
            }
            // Centres the shift trackbar on the new range. For example, min 100 and max 500 give
            // 300. A midpoint outside the designer range -2000..2000 puts the thumb at that end.
            tbShiftScale.Value = Math.Max(tbShiftScale.Minimum, Math.Min(tbShiftScale.Maximum, (int)(g.GraphMin + (g.GraphMax - g.GraphMin)/2)));
        }

        private void SplitButtonDropDownOpening(object sender, CancelEventArgs e) {
            // Marks the drop-down as open, so a click that only opens the menu does not start a
            // load.
            ButtonMenuOpen = true;
        }

        private void SplitButtonDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e) {
            ButtonMenuOpen = false;
        }
        
        private void SplitButtonDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            // Only relabels the button; GetScanData reads this text when the button itself is
            // clicked.
            BtnGetData.Text = e.ClickedItem.Text;
        }

        /// <summary>
        /// Reuses ButtonMenuOpen as a re-entry guard while a load runs. Settings stays disabled
        /// until GetData or the worker completion enables it again.
        /// </summary>
        private void SplitButton1Click(object sender, EventArgs e) {
            if (ButtonMenuOpen) {
                return;
            }
            ButtonMenuOpen = true;
            BtnGetData.Enabled = false;
            btnSettings.Enabled = false;
            btnCancel.Enabled = true;
            ebRawData.Text = "";
            GetScanData();
            ButtonMenuOpen = false;
        }

        private bool ButtonMenuOpen { get; set; }

        /// <summary>
        /// The sender must be a NumericUpDown whose Tag holds the graph index. The name "udLow"
        /// updates the minimum, and any other name updates the maximum. Values are truncated to
        /// int. Unchecking auto-scale first keeps it from overriding the typed limit.
        /// </summary>
        public void Graph1GraphScaleChanged(object scanner, EventArgs graphChange) {
            var udGraph = (NumericUpDown)scanner;
            chkAutoScale.Checked = false;
            CurrentGraphIndex = Convert.ToInt32(udGraph.Tag);
            var graphIndex = CurrentGraphIndex;
            SelectRow(graphIndex);
            if (udGraph.Name.Equals("udLow")) {
                txtShiftLow.Text = udGraph.Text;
                _stdp.Scans[graphIndex].HeaderData.Min = (int)udGraph.Value;
                return;
            }
            txtShiftHigh.Text = udGraph.Text;
            _stdp.Scans[graphIndex].HeaderData.Max = (int)udGraph.Value;
        }

        private void LgScanListRowSelected(object sender, DataGridViewCellEventArgs e) {
            // RowEnter gives the entered row's index, and SelectRow ignores indexes outside the
            // list.
            SelectRow(e.RowIndex);
        }

        private void ChkSameLengthScansCheckedChanged(object sender, EventArgs e) {
            MTxtSameLength.Visible = ChkSameLengthScans.Checked;
            LblPoints.Visible = ChkSameLengthScans.Checked;
            MakeScansSameLength(ChkSameLengthScans.Checked);
            // Only redraws when more than one scan is loaded; a single scan keeps its current
            // drawing.
            if(_stdp != null && _stdp.Scans.Count > 1) {
                DisplayGraphs();
            }
        }

        /// <summary>
        /// Sets every scan's DataLength to the saved maximum when checked, or to 0 when unchecked.
        /// A settings read that throws leaves 0.
        /// </summary>
        private void MakeScansSameLength(bool flag) {
            var dataLength = 0;
            if (_stdp == null) { return; }
            if (flag) {
                try {
                    dataLength = Settings.Default.SameLengthScansMax;
                }
                catch(Exception) {
                    //do nothing
                }
            }
            foreach(var scan in _stdp.Scans) {
                scan.DataLength = dataLength;
            }
        }

        /// <summary>
        /// Clamps the typed count to the longest scan, for example 900 becomes 512 when the longest
        /// scan has 512 points. Concatenating 0 makes an empty scan list give 0 instead of
        /// throwing. Text that will not convert falls back to ScanPoints. Graphs are redrawn only
        /// when the value changed, and the setting is saved either way.
        /// </summary>
        private void MTxtSameLengthLeave(object sender, EventArgs e) {
            int i;
            try {
                i = Convert.ToInt32(MTxtSameLength.Text);
                var maxLength = _stdp.Scans.Select(scan => scan.ScanDataFloatArray.Length).Concat(new[] { 0 }).Max();
                if (i > maxLength) {
                    i = maxLength;
                }
                MTxtSameLength.Text = i.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception) {
                i = ScanPoints;
            }
            if (Settings.Default.SameLengthScansMax != i) {
                Settings.Default.SameLengthScansMax = i;
                DisplayGraphs();
            }
            else {
                Settings.Default.SameLengthScansMax = i;
            }
            Settings.Default.Save();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Only raises the provider's cancel flag. The designer also gives this button
            // DialogResult.Cancel, which closes the form when it is shown with ShowDialog.
            CancelFlag = true;
        }

        private void GraphsPanel_Load(object sender, EventArgs e) {
            // Forces a normal window state on load.
            WindowState = FormWindowState.Normal;
        }
        #endregion Buttons
    }
}
