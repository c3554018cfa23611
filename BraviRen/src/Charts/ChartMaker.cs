/*
 * Fills a named chart on an Excel worksheet with a unit label and with one average box and one
 * variation box per scan segment. It then moves or deletes those boxes to suit how many segments
 * there are. CreateChart stores the scan data on the inherited state and reads the inherited
 * ScanAverages list. It finds the chart and its text boxes by case-insensitive name through the
 * lookup helpers below. Box names are the AveBoxName or VarBoxName prefix plus a 1-based segment
 * number, so the three box-name properties must be set before CreateChart runs.
 */
namespace BraviRen.Charts
{
    using System.Collections.Generic;
    using System.Linq;
    using CustomErrorMessages;
    using Extenders;
    using Helpers;
    using Syncfusion.XlsIO;
    using Syncfusion.XlsIO.Implementation.Shapes;

    public class ChartMaker : ScanDataConversion
    {
        /// <summary>
        /// Starts with the resource unit text as the unit label and with an empty title.
        /// </summary>
        public ChartMaker()
        {
            this.UnitBox = Properties.Resources.Gsm;
            ChartTitle = "";
        }

        public static string ChartName { get; set; }

        public bool IsSearchByIndex { get; set; }

        public int ChartNumber { get; set; }

        public string UnitBoxName { get; set; }

        public string AveBoxName { get; set; }

        public string VarBoxName { get; set; }

        public string UnitBox { get; set; }

        public int XAxisMax { get; set; }

        public int XAxisMin { get; set; }

        public bool XAxisAuto { get; set; }

        public List<double> PartAverage { get; set; }

        public List<double> PartVar { get; set; }

        public double[] Scan { get; set; }

        public string ChartTitle { get; set; }
        

        internal static string CopyChartName { get; set; }
        

        public void CreateChart(IWorksheet worksheet, string chartName, float[] scanData, int scanCount, string seriesLabel)
        {
            // Puts the inherited state into fixed starting values, then assigns ScanData; ScanData
            // is set before ScanAverages is read further down.
            this.PartMarker = 1;
            this.ScannerType = ScanDownload.Enums.ScannerTypeEnum.None;

            this.DataLength = 0;
            this.ScanData = scanData;

            // FindChart only matches a lowercase argument, so the name is lowered here; the title
            // below keeps the caller's casing.
            var chart = FindChart(worksheet, chartName.ToLower());

            if (chart == null)
            {
                throw new CanNotFindChartException(chartName);
            }

            chart.ChartTitle = chartName;
            // UnitBoxName must be non-null because it is lowercased; a missing unit box, or a
            // shape that is not a text box, is skipped.
            var unitTextBox = FindChartShape(chart, this.UnitBoxName.ToLower()) as TextBoxShapeImpl;
            if (unitTextBox != null)
            {
                unitTextBox.Text = this.UnitBox;
            }

            List<ScanFunctionsExtender.ChartAverages> averages = this.ScanAverages;
            var marker = 0;
            // marker is pre-incremented, so the first segment fills AveBoxName1 and VarBoxName1,
            // the second fills the boxes ending in 2, and so on; a segment with no matching box is
            // skipped.
            foreach (var average in averages)
            {
               var averageTextBox = FindChartShape(chart, string.Format("{0}{1}", this.AveBoxName, ++marker)) as TextBoxShapeImpl;
                if (averageTextBox != null)
                {
                    // N0 rounds to a whole number with group separators, so 1234.6 shows as 1,235
                    // under a comma culture; the variation uses N2, so 3.456 shows as 3.46.
                    averageTextBox.Text = string.Format("{0} {1:N0} {2}", Properties.Resources.AveLabel, average.Average, this.UnitBox);
                    averageTextBox.Width = 280;
                    averageTextBox.Height = 96;
                }

                 var varTextBox = FindChartShape(chart, string.Format("{0}{1}", this.VarBoxName, marker)) as TextBoxShapeImpl;
                 if (varTextBox != null)
                 {
                     varTextBox.Text = string.Format("{0} {1:N2} {2}", Properties.Resources.VarLabel, average.Variance, Properties.Resources.Percent);
                     varTextBox.Width = 280;
                     varTextBox.Height = 96;
                 }
            }

            // Only one or two segments change the layout; zero, or three or more, keep the
            // template positions.
            switch (averages.Count)
            {
                // Box 1 moves down 40 points to left 220, with variation box 1 at left 602 on the
                // same row, only when a third average box exists; boxes 2 and 3 are removed either
                // way.
                case 1:
                {
                    var avgChart3 = FindChartShape(chart, this.AveBoxName + "3");
                    if (avgChart3 != null)
                    {
                        var avgChart1 = FindChartShape(chart, this.AveBoxName + "1");
                        if (avgChart1 != null)
                        {
                            avgChart1.Top += 40;
                            avgChart1.Left = 220;
                            var var1Chart = FindChartShape(chart, this.VarBoxName + "1");
                            if (var1Chart != null)
                            {
                                var1Chart.Left = 220 + 382;
                                var1Chart.Top = avgChart1.Top;
                            }
                        }
                    }

                    for (var part = 2; part < 4; part++)
                    {
                        var avgChart = FindChartShape(chart, string.Format("{0}{1}", this.AveBoxName, part));
                        if (avgChart != null)
                        {
                            avgChart.Remove();
                        }

                        var varChart = FindChartShape(chart, string.Format("{0}{1}", this.VarBoxName, part));
                        if (varChart != null)
                        {
                            varChart.Remove();
                        }
                    }

                    break;
                }

                // Average box 1 goes to left 220, top 795, with variation box 1 under it at top
                // 885.
                case 2:
                {
                    var avgChart1 = FindChartShape(chart, this.AveBoxName + "1");
                    var var1Chart = FindChartShape(chart, this.VarBoxName + "1");
                    if (avgChart1 != null)
                    {
                        avgChart1.Left = 220;
                        avgChart1.Top = 795;
                        if (var1Chart != null)
                        {
                            var1Chart.Left = avgChart1.Left;
                            var1Chart.Top = 885;
                        }
                    }

                    // Only when box 3 exists is box 2 placed beside box 1 at left 602 and box 3
                    // removed; if variation box 2 is then missing, the case ends before variation
                    // box 3 is removed.
                    var avgChart3 = FindChartShape(chart, this.AveBoxName + "3");
                    if (avgChart3 != null)
                    {
                        var avgChart2 = FindChartShape(chart, this.AveBoxName + "2");
                        if (avgChart2 != null)
                        {
                            avgChart2.Top = avgChart1.Top;
                            avgChart2.Left = 220 + 382;
                            avgChart3.Remove();
                            var var2Chart = FindChartShape(chart, this.VarBoxName + "2");
                            if (var2Chart == null)
                            {
                                break;
                            }

                            var2Chart.Left = avgChart2.Left;
                            var2Chart.Top = var1Chart.Top;
                        }
                    }

                    var var3Chart = FindChartShape(chart, this.VarBoxName + "3");
                    if (var3Chart != null)
                    {
                        var3Chart.Remove();
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Lowercases each chart name but not chartName, so callers pass a lowercase name; returns
        /// null when nothing matches.
        /// </summary>
        public static IChart FindChart(IWorksheet worksheet, string chartName)
        {
            return worksheet.Charts.Cast<IChart>().FirstOrDefault(obj => obj.Name.ToLower().Equals(chartName));
        }

        /// <summary>
        /// Lowercases both sides, and returns null if the matching chart is not also an
        /// IChartShape.
        /// </summary>
        public static IChartShape FindChartShape(IWorksheet worksheet, string chartName)
        {
            return worksheet.Charts.Cast<IChart>().FirstOrDefault(obj => obj.Name.ToLower().Equals(chartName.ToLower())) as IChartShape;
        }

        public static IShape FindChartAsShape(IWorksheet worksheet, string chartName)
        {
            return worksheet.Charts.Cast<IShape>().FirstOrDefault(obj => obj.Name.ToLower().Equals(chartName));
        }

        /// <summary>
        /// Searches only the shapes inside the given chart, ignoring case; null when none matches.
        /// </summary>
        private static IShape FindChartShape(IChart chart, string objectName)
        {
            return chart.Shapes.Cast<IShape>().FirstOrDefault(obj => obj.Name.ToLower().Equals(objectName.ToLower()));
        }
    }
}
