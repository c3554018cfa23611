using System;
using System.Windows.Forms;
using ScanDownload.Events;
using ScanDownload.Properties;

namespace ScanDownload
{
    /// <summary>
    /// Scale dialog of a graph: heading, comments, minimum and maximum of the scale, and the
    /// values of the scan's points. It works on a copy of the scan, so Cancel leaves the caller's
    /// scan as it was; OK writes the edits into the caller's scan.
    /// </summary>
    public partial class EditGraph : Form
    {
        #region Fields

        private readonly ScanDataConversion _scan;
        private readonly ScanDataConversion _data;
        private readonly string _heading;
        private readonly string _comments;
        private readonly float[] _points;

        #endregion

        #region Events

        /// <summary>
        /// Raised whenever the minimum or maximum changes, with the copy of the scan whose
        /// HeaderData.Min and Max hold the new range.
        /// </summary>
        public event Graph.GraphShiftHandler UpdateGraphShiftValues;

        #endregion

        #region Constructors

        public EditGraph(string heading, ScanDataConversion scan)
        {
            InitializeComponent();
            Text = Strings.EditScale;
            lblMax.Text = Strings.AdjustMaxScale;
            lblMin.Text = Strings.AdjustMinScale;
            colValue.HeaderText = Strings.ScanData;
            btnOk.Text = Strings.Accept;
            btnCancel.Text = Strings.Cancel;

            // The copy shares the caller's arrays and carries the range changes to
            // UpdateGraphShiftValues while the dialog is open.
            _scan = scan;
            _data = scan.ShallowCopy();
            _data.HeaderData = scan.HeaderData.Clone();
            _heading = heading;
            _comments = _data.HeaderData.Comments;
            _points = _data.ScanData ?? new float[0];

            txtHeading.Text = heading;
            txtComments.Text = _comments;
            udMax.Value = (decimal) _data.HeaderData.Max;
            udMin.Value = (decimal) _data.HeaderData.Min;
            foreach (float f in _points)
                dgvPoints.Rows.Add(f);
            // Subscribed after the first values are set, so opening the dialog raises nothing.
            udMax.ValueChanged += UdRangeValueChanged;
            udMin.ValueChanged += UdRangeValueChanged;
        }

        #endregion

        #region Properties

        public ScanDataConversion Data
        {
            get { return _scan; }
        }

        public string GraphHeading
        {
            get { return txtHeading.Text; }
        }

        public double GraphMax
        {
            get { return (double) udMax.Value; }
        }

        public double GraphMin
        {
            get { return (double) udMin.Value; }
        }

        public bool DirtyFlag { get; private set; }

        public bool ScaleChanged { get; private set; }

        #endregion

        #region Methods

        private void UdRangeValueChanged(object sender, EventArgs e)
        {
            _data.HeaderData.Max = GraphMax;
            _data.HeaderData.Min = GraphMin;
            ScaleChanged = true;
            if (UpdateGraphShiftValues != null) UpdateGraphShiftValues(this, new ScanEventArgs(_data));
        }

        /// <summary>
        /// Writes comments and points into the caller's scan. The points are written only when one
        /// of them changed.
        /// </summary>
        private void BtnOkClick(object sender, EventArgs e)
        {
            _scan.HeaderData.Comments = txtComments.Text;
            var points = new float[dgvPoints.Rows.Count];
            bool pointsChanged = false;
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Convert.ToSingle(dgvPoints.Rows[i].Cells[0].Value);
                pointsChanged = pointsChanged || points[i] != _points[i];
            }
            if (pointsChanged) _scan.ScanData = points;
            DirtyFlag = pointsChanged || ScaleChanged || GraphHeading != _heading || txtComments.Text != _comments;
        }

        #endregion
    }
}
