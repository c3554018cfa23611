/*
 * Builds a report workbook from a template by cloning its template chart once per scan. Each scan
 * is written to its own column and bound to its clone's series, and the clones are laid out two
 * per row. ChartMaker fills each clone's boxes, and the workbook is saved under a timestamped name
 * and opened with the system's default handler.
 */
namespace BraviRen.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Syncfusion.XlsIO;
    using Syncfusion.XlsIO.Implementation.Shapes;

    public class CreateChartsObj
    {
        public void CreateCharts(List<object> data)
        {
            IApplication application = new ExcelEngine().Excel;
            application.DefaultVersion = ExcelVersion.Excel2013;

            // Looks first under Documents in a folder named after the assembly; if the template is
            // absent there, the application folder's copy is copied in.
            var templatesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Assembly.GetExecutingAssembly().GetName().Name, Properties.Settings.Default.TemplatesFolder);
            var templateFile = Path.Combine(templatesFolder, Properties.Settings.Default.ReportTemplate);
            var templateFileInfo = new FileInfo(templateFile);
            if (!templateFileInfo.Exists)
            {
                templateFileInfo = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.TemplatesFolder), Properties.Settings.Default.ReportTemplate));
                if (templateFileInfo.Exists)
                {
                    Directory.CreateDirectory(templatesFolder);
                    templateFileInfo.CopyTo(templateFile);
                }
            }

            IWorkbook workbook = application.Workbooks.OpenReadOnly(templateFile);
            IWorksheet worksheet = workbook.Worksheets[0];

            var chartTemplate = worksheet.Charts.Cast<ChartShapeImpl>().FirstOrDefault(searchchart => searchchart.Name.Equals("MiscChart"));
            if (chartTemplate == null)
            {
                throw new Exception("Missing Template Chart In The Template Spreadsheet");
            }

            var dataColumn = 26;
            var chartTop = 1;
            const int FirstChartLeft = 10;
            var currentchartLeft = FirstChartLeft;
            var count = 0;
            var chartHeight = chartTemplate.Height;

            // Each item must be a float[] with at least 512 values, or the cast or the indexing
            // throws.
            foreach (float[] dataList in data)
            {
                // Columns start at 27 because of the increment; rows 10 to 521 hold the 512 values
                // the series reads.
                dataColumn = dataColumn + 1;
                for (var index = 0; index < 512; index++)
                {
                    worksheet.Range[index + 10, dataColumn].Number = dataList[index];
                }

                count++;

                var chartShape = (IChartShape)chartTemplate.Clone(chartTemplate.Parent);
                // Top is set before chartTop advances, so with width w and height h the scans sit
                // at (left 10, top 1), (11 + w, 1), (10, h + 2), (11 + w, h + 2).
                chartShape.Top = chartTop;
                (chartShape as IChart).Name = string.Format("Scan {0}", count);
                (chartShape as IChart).ChartTitle = string.Format("Scan {0}", count);

                var series = ((IChart)chartShape).Series[0];
                var headerAddress = worksheet.Range[10, dataColumn].AddressLocal + ":" + worksheet.Range[521, dataColumn].AddressLocal;
                series.Values = worksheet.Range[headerAddress];
                if (count % 2 != 0)
                {
                    currentchartLeft = FirstChartLeft;
                }
                else
                {
                    currentchartLeft = currentchartLeft + chartTemplate.Width + 1;
                    chartTop = chartTop + chartHeight + 1;
                }

                chartShape.Left = currentchartLeft;

                new ChartMaker
                {
                    UnitBoxName = "MiscUnitBox",
                    AveBoxName = Properties.Resources.PartAverage,
                    VarBoxName = Properties.Resources.PartVar
                }.CreateChart(worksheet, string.Format("Scan {0}", count), dataList, count, string.Format("Moisture Scan {0}", count));
            }

            var report = Path.Combine(Properties.Settings.Default.ReportsFolder, Properties.Settings.Default.ReportName);
            // The current time replaces each ? in the report name.
            report = report.Replace("?", DateTime.Now.ToString("-yyyy-MM-dd-HH-mm-ss"));

            workbook.SaveAs(report);

            Process.Start(report);
        }
    }
}
