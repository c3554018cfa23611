/*
 * Plots one scan's values as a line chart and lets the user read, rescale and hand-edit them.
 * Assigning Data fills the part average and variance labels, and SetupChartData loads the chart
 * points and sets the Y range from the scan header. The mouse, context-menu and dialog handlers
 * change points in the chart and, through UpdateScanDataElement, in the scan data, and set
 * DirtyFlag. The owner learns of activity through events raised with an empty-string sender and a
 * ScanEventArgs that wraps the current data. Assign Data before calling SetupChartData or
 * AutoScale, or before any user interaction, because most members read _sdc without a null check.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ScanDownload.DataTier;
using ScanDownload.Events;
using ScanDownload.Properties;


#endregion

namespace ScanDownload
{
    public partial class Graph : UserControl
    {
        #region Fields

        /// <summary>
        /// The scan currently shown; shared by every handler and replaced by Data, EditPoints and
        /// DeletePoint.
        /// </summary>
        private ScanDataConversion _sdc;
        /// <summary>
        /// Width recorded at construction, and again by GraphResize if it is still zero.
        /// </summary>
        private int _size;
        /// <summary>
        /// Number of parts found by DisplayLabelData; GraphResize uses it to choose the label
        /// layout.
        /// </summary>
        private int _partsCount;
        /// <summary>
        /// Non-null only while the left button drags a point; MouseMove moves it and MouseUp clears
        /// it.
        /// </summary>
        private DataPoint _selectedDataPoint;
        /// <summary>
        /// Index of the point last hit by MouseDown; EditPoint and DeletePoint use it to address
        /// the scan data array.
        /// </summary>
        private int _selectedDataPointIndex;
        /// <summary>
        /// Point targeted by the point editor dialog, set by a right-click or a double-click.
        /// </summary>
        private DataPoint _editDataPoint;
        /// <summary>
        /// Last value passed to ShowPointLabels, so labels rewritten during drags and edits follow
        /// the same on/off choice.
        /// </summary>
        private bool _showLabels;
        #endregion

        #region Delegates

        /// <summary>
        /// Every On... raiser below passes String.Empty as the first argument, so subscribers
        /// cannot use it to identify this control and must use the event args instead.
        /// </summary>
        public delegate void GraphScaleChangedHandler(object scanner, EventArgs graphChange);

        public delegate void RemoveGraphHandler(object scanner, ScanEventArgs scanData);

        public delegate void CommentsHandler(object scanner, ScanEventArgs scanData);

        public delegate void ShowRawDataHandler(object scanner, ScanEventArgs scanData);

        public delegate void EnterGraphHandler(object scanner, ScanEventArgs scanData);

        public delegate void GraphShiftHandler(object scanner, ScanEventArgs scanData);
        #endregion

        #region Events

        public event GraphScaleChangedHandler GraphScaleChanged;

        public event RemoveGraphHandler RemoveGraph;

        public event ShowRawDataHandler ShowRawGraphData;

        public event CommentsHandler UpdateComments;

        public event EnterGraphHandler EnterGraph;

        public event GraphShiftHandler UpdateGraphShiftValues;

        #endregion

        #region Constructors

        /// <summary>
        /// ScanProfile is set before Init because DisplayLabelData calls Equals on it and would
        /// fail on null.
        /// </summary>
        public Graph()
        {
            ScanProfile = "";
            Init();
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, so this one runs only
        /// when a culture is passed explicitly.
        /// </summary>
        public Graph(string culture = "en-US")
        {
            ScanProfile = "";
            Init(culture);
        }

        #endregion

        #region Properties

        public bool ScaleChanged { get; set; }

        public bool DirtyFlag { get; private set; }
        public string UnitType { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Builds the controls, then points the spell checker at a dictionary file named after the
        /// culture, for example "en-US" gives "en-US.dic".
        /// </summary>
        private void Init(string culture = "en-US")
        {
            InitializeComponent();
            _size = Width;
            // get path for Dictionary files
            String folder =
                        System.IO.Path.GetDirectoryName(Assembly.GetAssembly(typeof(Graph)).Location);
            // The folder is the assembly's directory combined with the configured relative path;
            // if no directory is found, the designer's default folder stays.
            if (folder != null) wordDictionary.DictionaryFolder = Path.Combine(folder,
                                    Properties.Settings.Default.DictionaryPath);
            // set the dictionary file based on the culture
            wordDictionary.DictionaryFile = culture + ".dic";
            btnRemove.Text = Strings.Remove;
            btnSpell.Text = Strings.SpellCheck;
            UnitType = "GSM";
            // Stays disabled until SetupChartData finds at least one point, which also gates
            // EditPoints.
            btnEditPoints.Enabled = false;
            toolTip1.SetToolTip(btnEditPoints, Strings.EditScale);
            toolTip1.SetToolTip(btnSpell, Strings.SpellCheck);
            toolTip1.SetToolTip(btnRemove, Strings.RemoveGraph);
            toolTip1.SetToolTip(udHigh, Strings.AdjustMaxScale);
            toolTip1.SetToolTip(udLow, Strings.AdjustMinScale);
        }

        /// <summary>
        /// Signals the owner that this graph is active before asking the owner to remove it; the
        /// control does not remove itself.
        /// </summary>
        private void BtnRemoveClick(object sender, EventArgs e)
        {
            EnterEvent();
            btnRemove.Focus();
            ScanEventArgs tmpArgs = new ScanEventArgs(_sdc);
            OnRemoveGraph(String.Empty, tmpArgs);
        }

        protected virtual void OnUpdateGraphShiftValues(object scanner, ScanEventArgs scanData)
        {
            if (UpdateGraphShiftValues != null) UpdateGraphShiftValues(scanner, scanData);
        }

        protected virtual void OnGraphScaleChanged(object graph, EventArgs graphChanged)
        {
            if (GraphScaleChanged != null) GraphScaleChanged(graph, graphChanged);
        }

        protected virtual void OnRemoveGraph(object scanner, ScanEventArgs scanData)
        {
            if (RemoveGraph != null) RemoveGraph(scanner, scanData);
        }

        protected virtual void OnShowRawGraphData(object scanner, ScanEventArgs scanData)
        {
            if (ShowRawGraphData != null) ShowRawGraphData(scanner, scanData);
        }

        protected virtual void OnEnterGraph(object scanner, ScanEventArgs scanData)
        {
            if (EnterGraph != null) EnterGraph(scanner, scanData);
        }

        protected virtual void OnUpdateComments(object scanner, ScanEventArgs scanData)
        {
            if (UpdateComments != null) UpdateComments(scanner, scanData);
        }

        /// <summary>
        /// Lets the owner ask this graph to raise UpdateGraphShiftValues for its current data.
        /// </summary>
        public void UpdateGraphShifValues()
        {
            var tmpArgs = new ScanEventArgs(_sdc);
            OnUpdateGraphShiftValues(String.Empty, tmpArgs);
        }

        public bool IsEditable { get; set; }

        public bool AllowPointEditing { get; set; }

        /// <summary>
        /// Returns -1 when no scan is assigned; UdLowClick and UdHighClick store this value in the
        /// up-down's Tag.
        /// </summary>
        public int Index
        {
            get
            {
                if (Data != null) return Data.Index;
                else return -1;
            }
        }

        public ScanDataConversion Data
        {
            get
            {
                return _sdc;
            }

            // A null value clears the scan but leaves the labels as they were; a non-null value
            // refreshes them at once.
            set
            {
                _sdc = value;
                if (value != null)
                {
                    DisplayLabelData();
                }
            }
        }

        /// <summary>
        /// Requires _sdc to be set. Resets the six value labels to hidden, shows the footer letters
        /// only when ScanProfile is exactly "C", then shows the labels that match the part count.
        /// </summary>
        internal void DisplayLabelData()
        {
            List<DataPart> tmpLabelData = _sdc.GetParts;
            _partsCount = tmpLabelData.Count;
            // clear all labels
            lblGSMPart1.Visible = false;
            lblVarPart1.Visible = false;
            lblFooterF.Visible = ScanProfile.Equals("C");

            lblGSMPart2.Visible = false;
            lblVarPart2.Visible = false;
            lblFooterC.Visible = ScanProfile.Equals("C");

            lblGSMPart3.Visible = false;
            lblVarPart3.Visible = false;
            lblFooterB.Visible = ScanProfile.Equals("C");

            // One part goes in the centre column, two go in the outer columns, and three fill all
            // columns. Any other count, including zero, leaves every value label hidden.
            switch (tmpLabelData.Count)
            {                    
                case 1:
                    var tmpLabel = tmpLabelData[0];
                    lblGSMPart2.Visible = true;
                    // The "###" format prints no digits for zero and rounds otherwise: an average
                    // of 123.6 shows as "Ave:124 GSM", and 0 shows as "Ave: GSM".
                    lblGSMPart2.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart2.Visible = true;
                    // Two decimals with rounding, so a variance of 3.456 shows as "%Var:3.46%".
                    lblVarPart2.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);

                    break;
                case 2:
                    tmpLabel = tmpLabelData[0];
                    lblGSMPart1.Visible = true;
                    lblGSMPart1.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart1.Visible = true;
                    lblVarPart1.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);

                    tmpLabel = tmpLabelData[1];
                    lblGSMPart3.Visible = true;
                    lblGSMPart3.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart3.Visible = true;
                    lblVarPart3.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);

                    break;
                case 3:

                    tmpLabel = tmpLabelData[0];
                    lblGSMPart1.Visible = true;
                    lblGSMPart1.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart1.Visible = true;
                    lblVarPart1.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);

                    tmpLabel = tmpLabelData[1];
                    lblGSMPart2.Visible = true;
                    lblGSMPart2.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart2.Visible = true;
                    lblVarPart2.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);

                    tmpLabel = tmpLabelData[2];
                    lblGSMPart3.Visible = true;
                    lblGSMPart3.Text = string.Format("Ave:{0:###} {1}", tmpLabel.Average, UnitType);
                    lblVarPart3.Visible = true;
                    lblVarPart3.Text = string.Format("%Var:{0:0.00}%", tmpLabel.Var);
                    break;
            }
        }

        /// <summary>
        /// With the switch on, the range comes from the data with 50 units of headroom, for example
        /// values 80..420 give 30..470. A minimum below 50 is not lowered, so 30..420 gives
        /// 30..470. With the switch off, the header range is used, and it is first rebuilt from the
        /// data when max is below or equal to min.
        /// </summary>
        public void AutoScale(bool autoScaleSwitch)
        {
            Series series = chrtData.Series[0];
            if (autoScaleSwitch)
            {
                if (series.Points.Count > 0)
                {
                    DataPoint tmpPoint = series.Points.FindMaxByValue();
                    if (tmpPoint != null) GraphMax = (int)tmpPoint.YValues[0] + 50;
                    tmpPoint = series.Points.FindMinByValue();
                    if (tmpPoint != null) GraphMin = (int)tmpPoint.YValues[0];
                    // GraphMin is read back from the axis, so this compares the value the chart
                    // actually accepted.
                    if (GraphMin >= 50) GraphMin = GraphMin - 50;
                }
            }
            else
            {
                // This checks for a bad header that has a max value < min value.
                // If max val == min value, it gets adjusted to be a valid header too.
                if (_sdc.HeaderData.Max < _sdc.HeaderData.Min)
                {
                    DataPoint tmpPoint = series.Points.FindMaxByValue();
                    // The repaired range is written into the header, so later header-based scaling
                    // keeps it.
                    if (tmpPoint != null) _sdc.HeaderData.Max = (int)tmpPoint.YValues[0] + 50;
                    tmpPoint = series.Points.FindMinByValue();
                    if (tmpPoint != null) _sdc.HeaderData.Min = (int)tmpPoint.YValues[0];
                }
                if (_sdc.HeaderData.Max == _sdc.HeaderData.Min)
                {
                    DataPoint tmpPoint = series.Points.FindMaxByValue();
                    if (tmpPoint != null) _sdc.HeaderData.Max = (int)tmpPoint.YValues[0] + 50;
                    tmpPoint = series.Points.FindMinByValue();
                    if (tmpPoint != null) _sdc.HeaderData.Min = (int)tmpPoint.YValues[0];
                }
                GraphMax = _sdc.HeaderData.Max;
                GraphMin = _sdc.HeaderData.Min;
            }
        }

        /// <summary>
        /// Rebuilds the series from _sdc.ScanData, so any per-point labels set earlier are lost. It
        /// then sets the Y range from the header and refreshes the part labels.
        /// </summary>
        public void SetupChartData()
        {
            Series series = chrtData.Series[0];
            series.Points.Clear();
            if (_sdc.ScanData != null)
            {
                float[] tempData = _sdc.ScanData;
                int tmpColumn;
                // Points get X positions 0, 1, 2, and so on, in array order, which keeps the chart
                // index equal to the scan data index used by the edit and delete code.
                for (tmpColumn = 0; tmpColumn <= tempData.GetLength(0) - 1; tmpColumn++)
                {
                    series.Points.AddY(tempData[tmpColumn]);
                }
                // if max is 0 then compute a new max from the data
                if (Math.Abs(_sdc.HeaderData.Max) < double.Epsilon)
                {
                    DataPoint tmpPoint = series.Points.FindMaxByValue();
                    if (tmpPoint != null) GraphMax = (int) tmpPoint.YValues[0];
                }
                else
                {
                    GraphMax = _sdc.HeaderData.Max;
                }
                GraphMin = _sdc.HeaderData.Min;
                DisplayLabelData();
            }
            else
            {
                // Without scan data, only the axis range is set from the header, and the labels
                // are left unchanged.
                GraphMax = _sdc.HeaderData.Max;
                GraphMin = _sdc.HeaderData.Min;
            }
            chrtData.Invalidate(); 
            // Enabling the button here also enables EditPoints, which checks this flag.
            btnEditPoints.Enabled = series.Points.Count > 0;
        }

        public string ScanProfile { get; set; }

        public bool ShowRawData { get; set; }

        /// <summary>
        /// Reads and writes the heading label directly; an empty string comes back only when the
        /// label does not exist.
        /// </summary>
        public string Heading
        {
            get
            {
                if (lblHeading!=null)
                    return lblHeading.Text;
                return "";
            }
            set
            {
                if (lblHeading != null)
                    lblHeading.Text = value;
            }
        }

        /// <summary>
        /// A click on the control's background area reaches the owner only when ShowRawData is on.
        /// </summary>
        private void GraphClick(object sender, EventArgs e)
        {
            var tmpArgs = new ScanEventArgs(_sdc);
            if (ShowRawData) OnShowRawGraphData(String.Empty, tmpArgs);
        }

        /// <summary>
        /// Every chart click marks the graph active, but the raw-data event fires only when
        /// ShowRawData is on.
        /// </summary>
        private void ChrtDataClick(object sender, EventArgs e)
        {
            EnterEvent();
            chrtData.Focus();
            if (!ShowRawData) return;
            var tmpArgs = new ScanEventArgs(_sdc);
            OnShowRawGraphData(String.Empty, tmpArgs);
        }

        /// <summary>
        /// The checker works on a copy of the comments text. Corrections come back through
        /// SpellingDeletedWord and SpellingReplacedWord, and any exception is shown in a message
        /// box.
        /// </summary>
        private void BtnSpellClick(object sender, EventArgs e)
        {
            EnterEvent();
            btnSpell.Focus();
            spelling.Text = edComments.Text;
            try
            {
                spelling.SpellCheck();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// MemberwiseClone copies field values only, so the copy shares the same controls, chart
        /// and scan object with this instance.
        /// </summary>
        public Graph ShallowCopy()
        {
            return (Graph)MemberwiseClone();
        }


        /// <summary>
        /// Removes the word at the checker's text index, then restores the user's selection,
        /// clamped to the shorter text. For example, text of 20 characters with the selection at
        /// 18, after deleting a 5-character word, has length 15, so the start becomes 15 and the
        /// length 0.
        /// </summary>
        private void SpellingDeletedWord(object sender, NetSpell.SpellChecker.SpellingEventArgs e)
        {
            int SelStart = edComments.SelectionStart;
            int SelLength = edComments.SelectionLength;
            edComments.Select(e.TextIndex, e.Word.Length);
            edComments.SelectedText = "";
            if (SelStart > edComments.Text.Length) SelStart = edComments.Text.Length;
            if (SelStart + SelLength > edComments.Text.Length) SelLength = 0;
            edComments.Select(SelStart, SelLength);
        }


        /// <summary>
        /// Works like SpellingDeletedWord, but puts the replacement word in place. The saved
        /// selection is not shifted by the change in length, only clamped to the new text length.
        /// </summary>
        private void SpellingReplacedWord(object sender, NetSpell.SpellChecker.ReplaceWordEventArgs e)
        {
            int SelStart = edComments.SelectionStart;
            int SelLength = edComments.SelectionLength;
            edComments.Select(e.TextIndex, e.Word.Length);
            edComments.SelectedText = e.ReplacementWord;
            if (SelStart > edComments.Text.Length) SelStart = edComments.Text.Length;
            if (SelStart + SelLength > edComments.Text.Length) SelLength = 0;
            edComments.Select(SelStart, SelLength);
        }

        private void EdCommentsEnter(object sender, EventArgs e)
        {
            EnterEvent();
            edComments.Focus();
        }

        /// <summary>
        /// Used by clicks and focus changes across the control to tell the owner which graph is now
        /// active.
        /// </summary>
        private void EnterEvent()
        {
            var args = new ScanEventArgs(_sdc);
            OnEnterGraph(String.Empty, args);
        }

        private void LblHeadingClick(object sender, EventArgs e)
        {
            EnterEvent();
        }

        private void LblNumberClick(object sender, EventArgs e)
        {
            EnterEvent();
        }

        /// <summary>
        /// Writes the edited comments into the scan header when focus leaves the box, then notifies
        /// the owner. With no scan assigned, nothing is stored.
        /// </summary>
        private void EdCommentsLeave(object sender, EventArgs e)
        {
            if (_sdc != null)
            {
                _sdc.HeaderData.Comments = ((RichTextBox)sender).Text;
                var tmpArgs = new ScanEventArgs(_sdc);
                OnUpdateComments(String.Empty, tmpArgs);
            }
        }

        public int GraphScale { get; set; }

        public int GraphSpan { get; set; }

        /// <summary>
        /// Places the footer letters and value labels by integer arithmetic on the chart width. At
        /// width 352, F goes to 352/5+30 = 100 and B goes to 176+88+30 = 294; C is not moved.
        /// </summary>
        private void GraphResize(object sender, EventArgs e)
        {
            if (_size == 0) _size = Width;
            var tempWidth = chrtData.Width;
            int offset=0;
            lblFooterF.Left = tempWidth / 5 + 30;
            lblFooterB.Left = (tempWidth / 2 + tempWidth / 4) + 30;
            // With one part, the part-1 labels are moved to the left edge.
            if (_partsCount==1) {
                lblGSMPart1.Left = offset;
                lblVarPart1.Left = lblGSMPart1.Left;
            } else if (_partsCount==2)
            {
                // With two parts and an 80-pixel label at width 352: 88 - 40 + 30 = 78. The right
                // pair is centred on the B letter.
                offset = tempWidth/4;
                offset = offset - lblGSMPart1.Width/2;
                offset = offset + 30;
                lblGSMPart1.Left = offset;
                lblVarPart1.Left = lblGSMPart1.Left;
                lblGSMPart3.Left = lblFooterB.Left - lblGSMPart3.Width/2;
                lblVarPart3.Left = lblGSMPart3.Left;
            } else if (_partsCount == 3)
            {
                // With three parts, each pair is centred under its footer letter.
                lblGSMPart1.Left = lblFooterF.Left-lblGSMPart1.Width/2;
                lblVarPart1.Left = lblGSMPart1.Left;
                lblGSMPart2.Left = lblFooterC.Left - lblGSMPart2.Width/2;
                lblVarPart2.Left = lblGSMPart2.Left;
                lblGSMPart3.Left = lblFooterB.Left - lblGSMPart3.Width/2;
                lblVarPart3.Left = lblGSMPart3.Left;
            }
        }

        private void ChrtDataDoubleClick(object sender, EventArgs e)
        {
            EditPoints();
        }

        /// <summary>
        /// Runs only when editing is allowed and the chart has points. The dialog's shift events
        /// are forwarded to this control's owner.
        /// </summary>
        private void EditPoints()
        {
            if (!IsEditable || !btnEditPoints.Enabled) return;
            using var eg = new EditGraph(lblHeading.Text, _sdc);
            eg.UpdateGraphShiftValues += EgUpdateGraphShiftValues;
            if (eg.ShowDialog() == DialogResult.OK)
            {
                // On OK, the dialog's data, range and heading replace the current ones. DirtyFlag
                // is never cleared here, while ScaleChanged takes the dialog's value.
                _sdc = eg.Data;
                edComments.Text = _sdc.HeaderData.Comments;
                _sdc.HeaderData.Max = eg.GraphMax;
                _sdc.HeaderData.Min = eg.GraphMin;
                lblHeading.Text = eg.GraphHeading;
                _sdc.HeaderData.Name = eg.GraphHeading;
                DirtyFlag = eg.DirtyFlag || DirtyFlag;
                ScaleChanged = eg.ScaleChanged;
            }
            // Runs after Cancel too, so the chart is always rebuilt from whatever _sdc holds.
            SetupChartData();
        }

        private void EgUpdateGraphShiftValues(object scanner, ScanEventArgs scanData)
        {
            OnUpdateGraphShiftValues(String.Empty, scanData);
        }

        /// <summary>
        /// Stored on the chart's Y axis itself, so reading it gives whatever the chart last
        /// accepted.
        /// </summary>
        public double GraphMax
        {
            get
            {
                return chrtData.ChartAreas[0].AxisY.Maximum;
            }
            
            set
            {
                // Any exception from the axis is swallowed, so callers get no error for a rejected
                // value.
                try
                {
                    chrtData.ChartAreas[0].AxisY.Maximum = value;
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public double GraphMin
        {
            get
            {
                return chrtData.ChartAreas[0].AxisY.Minimum;
            }
            
            set
            {
                try
                {
                    chrtData.ChartAreas[0].AxisY.Minimum = value;
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Shifts the whole range by value without changing its width. For example, -20 turns
        /// 100..500 into 80..480. Both branches amount to adding value, and the last value is kept
        /// in GraphScale.
        /// </summary>
        public void AdjustScale(int value)
        {
            try
            {
                GraphScale = value;
                if (value < 0)
                {
                    GraphMax = GraphMax - Math.Abs(value);
                    GraphMin = GraphMin - Math.Abs(value);
                }
                else
                {
                    GraphMax = GraphMax + Math.Abs(value);
                    GraphMin = GraphMin + Math.Abs(value);
                }
                ScaleChanged = true;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// A positive value widens both ends: 10 turns 100..500 into 90..510. A negative value
        /// narrows them: -10 gives 110..490.
        /// </summary>
        public void AdjustSpan(int value)
        {
            try
            {
                GraphSpan = value;
                GraphMax = GraphMax + value;
                // If the raised max would not stay above the lowered min, the max is taken back
                // instead, and min stays put.
                if (GraphMax > GraphMin - value)
                {
                    GraphMin = GraphMin - value;
                }
                else
                {
                    GraphMax = GraphMax - value;
                }

            }
            catch
            {
                // ignored
            }
        }

        private void ChrtDataGetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Check if the tool tip is being shown for data point.
            switch (e.HitTestResult.ChartElementType)
            {
                // Hovering over axis labels opens the range up-downs, filled with the current
                // range. The limits are widened to ±10000 first, because a Value outside
                // Minimum..Maximum throws.
                case ChartElementType.AxisLabels:
                    e.Text = e.HitTestResult.Axis.Name;
                    udLow.Maximum = 10000;
                    udLow.Minimum = -10000;
                    udHigh.Minimum = -10000;
                    udHigh.Maximum = 10000;
                    // If this differs from the box's current value, ValueChanged fires, so
                    // UdHighValueChanged reapplies the max and sets ScaleChanged.
                    udHigh.Value = (decimal)GraphMax;
                    udLow.Value = (decimal)GraphMin;
                    udHigh.Visible = true;
                    udLow.Visible = true;
                    break;

                case ChartElementType.ScrollBarZoomReset:
                    e.Text = "The ZoomReset button";
                    break;

                case ChartElementType.DataPoint:
                    int point= e.HitTestResult.PointIndex;
                    // The number is 1-based, and the value is read from the scan data and
                    // truncated to int, not taken from the chart point.
                    e.Text = string.Format("Point # {0} Value {1}",point+1, (int) (Data.ScanData[point]));
                    break;
                // Hovering over any other chart element type listed here hides the range up-downs
                // again.
                case ChartElementType.Gridlines:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.LegendArea:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.LegendItem:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.PlottingArea:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.StripLines:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.TickMarks:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
                case ChartElementType.Title:
                    udHigh.Visible = false;
                    udLow.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Labels show each value truncated to int. A failure partway leaves the remaining points
        /// unchanged, but the cursor is still restored.
        /// </summary>
        public void ShowPointLabels(bool showLabels)
        {
            Cursor = Cursors.WaitCursor;
            _showLabels = showLabels;
            try
            {
                foreach (DataPoint dataPoint in chrtData.Series[0].Points)
                {
                    dataPoint.Label = showLabels ? String.Format("{0}", (int)dataPoint.YValues[0]) : "";
                    dataPoint.LabelBackColor = Color.FromArgb(108, 163, 255);
                    dataPoint.LabelForeColor = Color.White;
                }
            }
            catch
            {
                // Ignored
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Every press clears any drag. A hit on a data point while point editing is allowed
        /// freezes zooming on both axes, so the drag changes a value and does not zoom. A press
        /// anywhere else restores only X-axis zooming.
        /// </summary>
        private void ChrtDataMouseDown(object sender, MouseEventArgs e)
        {
            HitTestResult result = chrtData.HitTest(e.X, e.Y);
            _selectedDataPoint = null;
            if (result.ChartElementType == ChartElementType.DataPoint && AllowPointEditing)
            {
                // Disable Zoomable property for both axes
                chrtData.ChartAreas[0].AxisX.ScaleView.Zoomable = false;
                chrtData.ChartAreas[0].AxisY.ScaleView.Zoomable = false;

                _selectedDataPoint = (DataPoint)result.Object;
                _selectedDataPointIndex = result.PointIndex;

                // Check the mouse button that was used            
                if (e.Button == MouseButtons.Right)
                {
                    // Kept for the Edit or Delete menu item; _selectedDataPointIndex, set above,
                    // tells DeletePoint and EditPoint which array element to change.
                    _editDataPoint = _selectedDataPoint;
                    // The menu takes the mouse-up, so no drag is left running after it.
                    _selectedDataPoint = null;
                    contextMenuStrip1.Show(chrtData, e.Location);
                }
                else
                {
                    // Make the selected data point always show its label
                    _selectedDataPoint.IsValueShownAsLabel = true;

                    // Change cursor
                    chrtData.Cursor = Cursors.SizeNS;
                }
            }
            else
            {
                chrtData.ChartAreas[0].AxisX.ScaleView.Zoomable = true;                    
            }
        }

        private void ChrtDataMouseMove(object sender, MouseEventArgs e)
        {
            // Check selected data point
            if (_selectedDataPoint != null && AllowPointEditing)
            {
                // Make sure that mouse Y position is in valid range
                int y = e.Y;
                // Y is clamped to the control's pixel height before conversion, then the value is
                // clamped to the current axis range. The result is truncated to int, both in the
                // chart and in the scan data.
                if (y < 0) y = 0;
                if (y > chrtData.Size.Height - 1) y = chrtData.Size.Height - 1;

                // Get new Y value
                double newYValue = chrtData.ChartAreas[0].AxisY.PixelPositionToValue(y);

                // Make sure new Y value is in valid range
                newYValue = Math.Min(newYValue, chrtData.ChartAreas[0].AxisY.Maximum);
                newYValue = Math.Max(newYValue, chrtData.ChartAreas[0].AxisY.Minimum);

                _selectedDataPoint.YValues[0] = (int)newYValue;
                // Every mouse move during a drag writes through to the scan data, so it changes
                // along with the chart.
                _sdc.UpdateScanDataElement(_selectedDataPointIndex, (int)newYValue);
                DirtyFlag = true;
                _selectedDataPoint.Label = _showLabels ? String.Format("{0}", _selectedDataPoint.YValues[0]) : "";
                // Refresh chart
                chrtData.Invalidate();
            }
            else
            {
                // With no drag under way, the cursor only shows whether a point is under the
                // mouse.
                var result = chrtData.HitTest(e.X, e.Y);
                chrtData.Cursor = result.ChartElementType == ChartElementType.DataPoint ? Cursors.Hand : Cursors.Default;
            }
        }

        /// <summary>
        /// Ends a drag: the value label is hidden again, and the part labels are refreshed from
        /// _sdc.
        /// </summary>
        private void ChrtDataMouseUp(object sender, MouseEventArgs e)
        {
            if (_selectedDataPoint != null)
            {
                _selectedDataPoint.IsValueShownAsLabel = false;
                // Reset selected data point
                _selectedDataPoint = null;
                DisplayLabelData();
                // Refresh chart and set default cursor
                chrtData.Invalidate();
                chrtData.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the edit target to the point under the mouse; MouseDown on the same press has
        /// already set _selectedDataPointIndex to its index.
        /// </summary>
        private void ChrtDataMouseDoubleClick(object sender, MouseEventArgs e)
        {
            HitTestResult result = chrtData.HitTest(e.X, e.Y);
            _selectedDataPoint = null;
            if (result.ChartElementType == ChartElementType.DataPoint && AllowPointEditing)
            {
                _editDataPoint = (DataPoint) result.Object;
                EditPoint();
            }
        }

        /// <summary>
        /// A non-integer entry shows an error and leaves the value unchanged. The labels and the
        /// chart are refreshed from the scan data in both cases.
        /// </summary>
        private void EditPoint()
        {
            using var tempForm = new PointEditor {PointValue = ((int) _editDataPoint.YValues[0]).ToString(CultureInfo.InvariantCulture)};    
            if (tempForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _editDataPoint.YValues[0] = Convert.ToInt32(tempForm.PointValue);
                    _sdc.UpdateScanDataElement(_selectedDataPointIndex, (int)_editDataPoint.YValues[0]);
                    DirtyFlag = true;
                }
                catch
                {
                    MessageBox.Show(Resources.Graph_EditPoint_Invalid_Point_Value,
                        Resources.Graph_EditPoint_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                _editDataPoint.Label = _showLabels ? String.Format("{0}", _editDataPoint.YValues[0]) : "";
                DisplayLabelData();
                SetupChartData();
            }
        }

        /// <summary>
        /// Copies the scan array into a list to remove one element, then stores it back as a new
        /// array. The Data setter refreshes the labels, and SetupChartData renumbers the points
        /// from 0.
        /// </summary>
        private void DeletePoint()
        {
            if (MessageBox.Show(Resources.Graph_DeletePoint_Are_You_Sure_You_Want_To_Delete_This_Point,
                Resources.Graph_DeletePoint_Delete_Point,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                var tmpList = new List<float>(_sdc.ScanData);
                tmpList.RemoveAt(_selectedDataPointIndex);
                _sdc.ScanData = tmpList.ToArray();
                Data = _sdc;
                DirtyFlag = true;
                SetupChartData();
            }

        }

        /// <summary>
        /// Anything other than the edit item is treated as Delete.
        /// </summary>
        private void ContextMenuStrip1ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name.Equals(editPointToolStripMenuItem.Name)) EditPoint();
            else DeletePoint();
        }

        private void BtnEditPointsClick(object sender, EventArgs e)
        {
            EditPoints();
        }

        private void ChrtDataAxisViewChanged(object sender, ViewEventArgs e)
        {
        }

        private void LblHeadingDoubleClick(object sender, EventArgs e)
        {
            // Inline heading editing runs only when IsEditable is true. The text box is laid over
            // the label, and ScaleChanged is set even if the heading ends up unchanged.
            if (!IsEditable) return;
            txtHeading.Visible = true;
            txtHeading.Width = lblHeading.Width;
            txtHeading.Top = lblHeading.Top;
            txtHeading.Left = lblHeading.Left;
            txtHeading.Anchor = lblHeading.Anchor;

            txtHeading.Text = lblHeading.Text;
            txtHeading.SelectionStart = txtHeading.Text.Length;
            txtHeading.Focus();
            lblHeading.Visible = !txtHeading.Visible;
            ScaleChanged = true;
        }

        /// <summary>
        /// Escape restores the original text and Return commits it. Both hide the box, and the
        /// label's visibility always mirrors the box.
        /// </summary>
        private void TxtHeadingKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The text is restored before the box is hidden, so a Leave that follows commits
                // the original heading.
                txtHeading.Text = lblHeading.Text;
                txtHeading.Visible = false;
            }
            else
            if (e.KeyCode == Keys.Return)
            {
                lblHeading.Text = txtHeading.Text;
                txtHeading.Visible = false;
            }
            lblHeading.Visible = !txtHeading.Visible;
        }

        /// <summary>
        /// Leaving the box always commits its text, including a heading left unchanged.
        /// </summary>
        private void TxtHeadingLeave(object sender, EventArgs e)
        {
            lblHeading.Text = txtHeading.Text;
            txtHeading.Visible = false;
            lblHeading.Visible = !txtHeading.Visible;
        }

        /// <summary>
        /// The up-down values are truncated to int before they become the axis limits; unlike the
        /// high box, this handler does not set ScaleChanged.
        /// </summary>
        private void UdLowValueChanged(object sender, EventArgs e)
        {
            try
            {
                GraphMin = (int)udLow.Value;
            }
            catch
            {
                // ignored
            }
        }

        private void UdHighValueChanged(object sender, EventArgs e)
        {
            try
            {
                GraphMax = (int)udHigh.Value;
                ScaleChanged = true;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Replaces the designer's "Min" tag with this graph's Index, or -1 with no data. The owner
        /// can then read it from the sender of GraphScaleChanged.
        /// </summary>
        private void UdLowClick(object sender, EventArgs e)
        {
            udLow.Tag = Index;
            OnGraphScaleChanged(sender,e);
        }

        private void UdHighClick(object sender, EventArgs e)
        {
            udHigh.Tag = Index;
            OnGraphScaleChanged(sender,e);
        }

        /// <summary>
        /// Applies the bottom, left and right anchoring to the comments box again once the control
        /// has loaded.
        /// </summary>
        private void GraphLoad(object sender, EventArgs e)
        {
            edComments.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }
        #endregion
    }
}
