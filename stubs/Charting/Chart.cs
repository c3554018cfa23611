// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's is unimplemented: adding a
// ChartArea or Series throws). Written from the callers in this repo (Graph, GraphsPanel): a
// small chart control that paints its series as Line, Column or Area charts in the first chart
// area, hit-tests points and axis labels, converts pixel positions to axis values and raises
// GetToolTipText. Designer-only properties are kept and ignored when painting.

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    #region Enums

    /// <summary>
    /// Only three chart types exist here. The library's enumeration has many more, and Line, Column
    /// and Area have other underlying numbers there, so a chart type stored as an integer does not
    /// mean the same type in both.
    /// </summary>
    public enum SeriesChartType { Line, Column, Area }

    public enum ChartElementType
    {
        Nothing, PlottingArea, AxisLabels, DataPoint, Gridlines, TickMarks, StripLines, Title,
        LegendArea, LegendItem, ScrollBarZoomReset
    }

    public enum ChartDashStyle { NotSet, Solid }

    public enum GradientStyle { None, TopBottom }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum DateTimeIntervalType { Auto }

    #endregion

    #region Chart

    /// <summary>
    /// Paints every series against the first chart area. Point i of a series sits at X value i;
    /// the Y range is the axis Minimum..Maximum, which default to the data range.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        private const int Gap = 10, YLabelWidth = 45, HitDistance = 5;
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipText = "";

        public Chart()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Series = new ChartElementCollection<Series>(this);
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; }
        public ChartElementCollection<Series> Series { get; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public BorderSkin BorderSkin { get; } = new BorderSkin();

        /// <summary>Raised on mouse moves over the chart; a non-empty Text is shown as a tool tip.</summary>
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        /// <summary>Never raised: nothing here zooms or scrolls a scale view.</summary>
        public event EventHandler<ViewEventArgs> AxisViewChanged;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The plotting rectangle in client pixels, left of which the Y labels go.</summary>
        internal RectangleF PlotArea
        {
            get
            {
                // The margins are fixed: 45 pixels for the Y labels when they are shown, 10
                // elsewhere. No room is kept for titles or legends, and no X axis labels are
                // painted. The library instead sizes the plot area from what it has to draw.
                float left = ChartAreas.Count > 0 && ChartAreas[0].AxisY.LabelStyle.Enabled ? YLabelWidth : Gap;
                return new RectangleF(left, Gap, Math.Max(1, ClientSize.Width - left - Gap),
                    Math.Max(1, ClientSize.Height - 2 * Gap));
            }
        }

        /// <summary>Auto range: X covers one slot per point, Y spans the data (0..1 without data).</summary>
        internal void AutoRange(bool x, out double min, out double max)
        {
            if (x)
            {
                // Point i sits at X value i, counting from 0, with half a slot of margin on each
                // side, so three points give -0.5 to 2.5. The library places points added with
                // AddY at 1, 2, 3 and so on, so for the same point PixelPositionToValue gives a
                // value one lower here.
                min = -0.5;
                max = Math.Max(1, Series.Select(s => s.Points.Count).DefaultIfEmpty(0).Max()) - 0.5;
                return;
            }
            // Y spans exactly the smallest to the largest value, so values 3 and 7 give 3 to 7.
            // The library rounds the range outward and by default starts the Y axis from zero.
            var values = Series.SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList();
            min = values.Count > 0 ? values.Min() : 0;
            max = values.Count > 0 ? values.Max() : 1;
            if (max <= min) max = min + 1;
        }

        private static float Baseline(Axis y)
        {
            return y.ToPixel(Math.Min(Math.Max(0, y.Minimum), y.Maximum));
        }

        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult();
            if (ChartAreas.Count == 0) return result;
            Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
            float baseline = Baseline(ay);
            double best = double.MaxValue;
            for (int s = Series.Count - 1; s >= 0 && result.Series == null; s--)
            {
                var points = Series[s].Points;
                int first = Math.Max(0, (int)Math.Floor(ax.PixelPositionToValue(x - HitDistance) + 0.5));
                int last = Math.Min(points.Count - 1, (int)Math.Floor(ax.PixelPositionToValue(x + HitDistance) + 0.5));
                for (int i = first; i <= last; i++)
                {
                    float px = ax.ToPixel(i), py = ay.ToPixel(points[i].YValues[0]);
                    bool hit = Series[s].ChartType == SeriesChartType.Line
                        ? Math.Abs(y - py) <= HitDistance
                        : y >= Math.Min(py, baseline) - HitDistance && y <= Math.Max(py, baseline) + HitDistance;
                    double distance = Math.Abs(x - px) + (Series[s].ChartType == SeriesChartType.Line ? Math.Abs(y - py) : 0);
                    if (!hit || distance >= best) continue;
                    best = distance;
                    result = new HitTestResult
                    {
                        ChartElementType = ChartElementType.DataPoint, PointIndex = i, Series = Series[s], Object = points[i]
                    };
                }
            }
            if (result.Series != null) return result;
            RectangleF plot = PlotArea;
            if (plot.Contains(x, y))
                return new HitTestResult { ChartElementType = ChartElementType.PlottingArea, Object = ChartAreas[0] };
            if (ay.LabelStyle.Enabled && x < plot.Left && y >= plot.Top - Gap && y <= plot.Bottom + Gap)
                return new HitTestResult { ChartElementType = ChartElementType.AxisLabels, Axis = ay, Object = ay };
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ChartAreas.Count == 0) return;
            Graphics g = e.Graphics;
            Axis ax = ChartAreas[0].AxisX, ay = ChartAreas[0].AxisY;
            RectangleF plot = PlotArea;
            double min = ay.Minimum, max = ay.Maximum;
            if (max <= min) max = min + 1;

            // Y labels and horizontal grid lines at a 1/2/5 step giving about five intervals.
            double step = ay.LabelStyle.Interval > 0 ? ay.LabelStyle.Interval : 0;
            if (step <= 0)
            {
                double raw = (max - min) / 5, magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / magnitude;
                step = (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * magnitude;
            }
            for (double v = Math.Ceiling(min / step) * step; v <= max + step * 1e-9; v += step)
            {
                float py = ay.ToPixel(v);
                if (ay.MajorGrid.Enabled) g.DrawLine(Pens.LightGray, plot.Left, py, plot.Right, py);
                if (!ay.LabelStyle.Enabled) continue;
                string text = v.ToString("0.###", CultureInfo.CurrentCulture);
                SizeF size = g.MeasureString(text, Font);
                g.DrawString(text, Font, Brushes.Black, plot.Left - size.Width - 2, py - size.Height / 2);
            }

            float baseline = Baseline(ay);
            float slot = Math.Abs(ax.ToPixel(1) - ax.ToPixel(0));
            var clip = g.Clip;
            g.SetClip(plot);
            foreach (Series series in Series)
            {
                if (series.Points.Count == 0) continue;
                PointF[] pts = series.Points.Select((p, i) => new PointF(ax.ToPixel(i), ay.ToPixel(p.YValues[0]))).ToArray();
                Color color = series.Color.IsEmpty ? Color.SteelBlue : series.Color;
                using (var brush = new SolidBrush(color))
                using (var pen = new Pen(color, 1))
                {
                    switch (series.ChartType)
                    {
                        case SeriesChartType.Line:
                            if (pts.Length > 1) g.DrawLines(pen, pts);
                            break;
                        case SeriesChartType.Column:
                            float width = Math.Max(1, slot < 3 ? slot + 0.5f : slot * 0.8f);
                            foreach (PointF p in pts)
                                g.FillRectangle(brush, p.X - width / 2, Math.Min(p.Y, baseline), width, Math.Max(1, Math.Abs(baseline - p.Y)));
                            break;
                        case SeriesChartType.Area:
                            g.FillPolygon(brush, new[] { new PointF(pts[0].X, baseline) }
                                .Concat(pts).Concat(new[] { new PointF(pts[pts.Length - 1].X, baseline) }).ToArray());
                            break;
                    }
                }
                // Point labels: the Label text, else the value when the point or series asks for it.
                for (int i = 0; i < pts.Length; i++)
                {
                    DataPoint point = series.Points[i];
                    string text = !string.IsNullOrEmpty(point.Label) ? point.Label
                        : point.IsValueShownAsLabel || series.IsValueShownAsLabel
                            ? point.YValues[0].ToString(CultureInfo.CurrentCulture) : null;
                    if (text == null) continue;
                    SizeF size = g.MeasureString(text, Font);
                    var box = new RectangleF(pts[i].X - size.Width / 2, pts[i].Y - size.Height - 3, size.Width, size.Height);
                    if (!point.LabelBackColor.IsEmpty)
                        using (var back = new SolidBrush(point.LabelBackColor)) g.FillRectangle(back, box);
                    using (var fore = new SolidBrush(point.LabelForeColor.IsEmpty ? Color.Black : point.LabelForeColor))
                        g.DrawString(text, Font, fore, box.Location);
                }
            }
            g.Clip = clip;
            g.DrawRectangle(Pens.Gray, plot.Left, plot.Top, plot.Width, plot.Height);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (GetToolTipText == null) return;
            var args = new ToolTipEventArgs(e.X, e.Y, "", HitTest(e.X, e.Y));
            GetToolTipText(this, args);
            if (args.Text == _toolTipText) return;
            _toolTipText = args.Text ?? "";
            if (_toolTipText.Length == 0) _toolTip.Hide(this);
            else _toolTip.Show(_toolTipText, this, e.X + 12, e.Y + 18);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _toolTipText = "";
            _toolTip.Hide(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    #endregion

    #region Elements

    /// <summary>A part of a chart; changing what it paints repaints the chart it belongs to.</summary>
    public abstract class ChartElement
    {
        internal Chart Owner;
        internal ChartElement Parent;

        internal Chart Chart => Owner ?? Parent?.Chart;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Chart?.Invalidate();
        }
    }

    /// <summary>Chart areas, series or points; adding, removing and clearing repaint the chart.</summary>
    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Chart _chart;
        private readonly ChartElement _parent;

        internal ChartElementCollection(Chart chart, ChartElement parent = null)
        {
            _chart = chart;
            _parent = parent;
        }

        private Chart Chart => _chart ?? _parent?.Chart;

        protected override void InsertItem(int index, T item)
        {
            item.Owner = _chart;
            item.Parent = _parent;
            base.InsertItem(index, item);
            Chart?.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            item.Owner = _chart;
            item.Parent = _parent;
            base.SetItem(index, item);
            Chart?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart?.Invalidate();
        }
    }

    /// <summary>The points of a series; point i is the i-th value added.</summary>
    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Series series) : base(null, series) { }

        public int AddY(double yValue)
        {
            Add(new DataPoint { YValues = new[] { yValue } });
            return Count - 1;
        }

        /// <summary>The first point with the largest Y value, or null without points.</summary>
        public DataPoint FindMaxByValue()
        {
            return this.Aggregate((DataPoint)null, (best, p) => best == null || p.YValues[0] > best.YValues[0] ? p : best);
        }

        /// <summary>The first point with the smallest Y value, or null without points.</summary>
        public DataPoint FindMinByValue()
        {
            return this.Aggregate((DataPoint)null, (best, p) => best == null || p.YValues[0] < best.YValues[0] ? p : best);
        }
    }

    public class ChartArea : ChartElement
    {
        public ChartArea()
        {
            AxisX = new Axis(true) { Parent = this, Name = "X axis" };
            AxisY = new Axis(false) { Parent = this, Name = "Y axis" };
            AxisX.MajorGrid.Enabled = false;
        }

        public string Name { get; set; }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
    }

    public class Axis : ChartElement
    {
        private readonly bool _isX;
        private double _minimum = double.NaN, _maximum = double.NaN;

        internal Axis(bool isX)
        {
            _isX = isX;
        }

        public string Name { get; set; }

        /// <summary>NaN (the default) means the data range; the getter then returns that range.</summary>
        public double Minimum
        {
            get { return double.IsNaN(_minimum) ? Auto(true) : _minimum; }
            set { Set(ref _minimum, value); }
        }

        public double Maximum
        {
            get { return double.IsNaN(_maximum) ? Auto(false) : _maximum; }
            set { Set(ref _maximum, value); }
        }

        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public float MaximumAutoSize { get; set; } = 75;

        private double Auto(bool min)
        {
            double low = 0, high = 1;
            Chart?.AutoRange(_isX, out low, out high);
            return min ? low : high;
        }

        /// <summary>The axis value at a client pixel position (x for AxisX, y for AxisY).</summary>
        public double PixelPositionToValue(double position)
        {
            RectangleF plot = Chart.PlotArea;
            double min = Minimum, max = Maximum;
            if (max <= min) max = min + 1;
            return _isX
                ? min + (position - plot.Left) / plot.Width * (max - min)
                : min + (plot.Bottom - position) / plot.Height * (max - min);
        }

        internal float ToPixel(double value)
        {
            RectangleF plot = Chart.PlotArea;
            double min = Minimum, max = Maximum;
            if (max <= min) max = min + 1;
            return (float)(_isX
                ? plot.Left + (value - min) / (max - min) * plot.Width
                : plot.Bottom - (value - min) / (max - min) * plot.Height);
        }
    }

    public class Series : DataPointCustomProperties
    {
        private SeriesChartType _chartType;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; }

        /// <summary>The chart area's name; every series is drawn in the first area.</summary>
        public string ChartArea { get; set; }

        public SeriesChartType ChartType
        {
            get { return _chartType; }
            set { Set(ref _chartType, value); }
        }

        public DataPointCollection Points { get; }
        public DataPointCustomProperties EmptyPointStyle { get; } = new DataPointCustomProperties();
    }

    /// <summary>Colour and label settings shared by a series and its points.</summary>
    public class DataPointCustomProperties : ChartElement
    {
        private Color _color;
        private string _label = "";
        private bool _isValueShownAsLabel;

        public Color Color
        {
            get { return _color; }
            set { Set(ref _color, value); }
        }

        public string Label
        {
            get { return _label; }
            set { Set(ref _label, value); }
        }

        public bool IsValueShownAsLabel
        {
            get { return _isValueShownAsLabel; }
            set { Set(ref _isValueShownAsLabel, value); }
        }

        public Color LabelBackColor { get; set; }
        public Color LabelForeColor { get; set; }
    }

    /// <summary>A point; YValues[0] is its value and can be changed in place (then Invalidate the chart).</summary>
    public class DataPoint : DataPointCustomProperties
    {
        public double[] YValues { get; set; } = { 0 };
    }

    #endregion

    #region Designer settings

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class TickMark
    {
        public double Interval { get; set; }
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; } = true;
    }

    public class BorderSkin
    {
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public Color PageColor { get; set; }
    }

    #endregion

    #region Hit test and event data

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
        public Series Series { get; internal set; }
        public Axis Axis { get; internal set; }
        public object Object { get; internal set; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(int x, int y, string text, HitTestResult result)
        {
            X = x;
            Y = y;
            Text = text;
            HitTestResult = result;
        }

        public int X { get; }
        public int Y { get; }
        public string Text { get; set; }
        public HitTestResult HitTestResult { get; }
    }

    /// <summary>
    /// This stub's class carries nothing. The library's ViewEventArgs holds the axis, the chart
    /// area and the new view position and size.
    /// </summary>
    public class ViewEventArgs : EventArgs
    {
    }

    #endregion
}
