using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using BraviRen.Charts;
using BraviRen.CustomErrorMessages;
using BraviRen.Extenders;
using ScanDownload.Enums;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation.Shapes;
using Xunit;
using Conversion = BraviRen.Helpers.ScanDataConversion;

namespace Tests
{
    public class BraviRenTests
    {
        // CreateCharts keeps its working copy of the template under $HOME (read by Mono at startup).
        private static readonly string UserTemplate = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BraviRen", "Templates", "ReportTemplate.xml");

        private static float[] Scan(Func<int, float> value) => Enumerable.Range(0, 512).Select(value).ToArray();

        private static string Boxes(ChartShapeImpl chart) =>
            string.Join(";", chart.Shapes.Cast<TextBoxShapeImpl>().Select(b => $"{b.Name}={b.Text}@{b.Top},{b.Left}"));

        [Fact]
        public void CreateChartsSavesOneChartPerScanWithSectionBoxes()
        {
            var scans = new[]
            {
                Scan(i => 10 + i % 2 * 2),                                                     // one section: 11, 9.09 %
                Scan(i => i < 256 ? 18 + i % 2 * 4 : i == 256 ? 1 : 40),                       // 20, 10 % | 40, 0 %
                Scan(i => i < 170 ? 9 + i % 2 * 2 : i == 170 || i == 341 ? 1 : i < 341 ? 27 + (i - 171) % 2 * 6 : 50)
            };
            var dir = TestSetup.NewFolder();
            var cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                new CreateChartsObj().CreateCharts(scans.Cast<object>().ToList());
            }
            catch (Win32Exception)
            {
                // Mono 6.8 cannot open the saved report with an associated program.
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            Assert.True(File.Exists(UserTemplate));
            var report = Assert.Single(Directory.GetFiles(dir, "Report-*.xml"));
            var sheet = new ExcelEngine().Excel.Workbooks.OpenReadOnly(report).Worksheets[0];
            Assert.Equal(new[] { "MiscChart", "Scan 1", "Scan 2", "Scan 3" }, sheet.Charts.Select(c => c.Name));
            var expected = new[]
            {
                "MiscUnitBox=gsm@20,20;PartAverage1=Average: 11 gsm@835,220;PartVar1=Variance: 9.09 %@835,602",
                "MiscUnitBox=gsm@20,20;PartAverage1=Average: 20 gsm@795,220;PartAverage2=Average: 40 gsm@795,602;PartVar1=Variance: 10.00 %@885,220;PartVar2=Variance: 0.00 %@885,602",
                "MiscUnitBox=gsm@20,20;PartAverage1=Average: 10 gsm@795,40;PartAverage2=Average: 30 gsm@795,360;PartAverage3=Average: 50 gsm@795,680;"
                + "PartVar1=Variance: 10.00 %@885,40;PartVar2=Variance: 10.00 %@885,360;PartVar3=Variance: 0.00 %@885,680"
            };
            var places = new[] { "1,10", "1,1011", "1002,10" };
            for (var n = 0; n < 3; n++)
            {
                var chart = sheet.Charts[n + 1];
                var column = ((char)('A' + n)).ToString();
                Assert.Equal($"Scan {n + 1}", chart.ChartTitle);
                Assert.Equal(places[n], $"{chart.Top},{chart.Left}");
                Assert.Equal($"A{column}10:A{column}521", chart.Series.Single().Values.AddressLocal);
                Assert.Equal(scans[n].Select(v => (double)v), Enumerable.Range(10, 512).Select(row => sheet.Range[$"A{column}{row}"].Number));
                Assert.Equal(expected[n], Boxes(chart));
            }

            Directory.Delete(dir, true);
        }

        [Fact]
        public void MissingChartsStopTheReport()
        {
            // ChartMaker: the scan's chart is not on the sheet.
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "ReportTemplate.xml");
            var sheet = new ExcelEngine().Excel.Workbooks.OpenReadOnly(shipped).Worksheets[0];
            var maker = new ChartMaker { UnitBoxName = "MiscUnitBox", AveBoxName = "PartAverage", VarBoxName = "PartVar" };
            var ex = Assert.Throws<CanNotFindChartException>(() => maker.CreateChart(sheet, "Scan 9", Scan(i => 5), 9, "Moisture Scan 9"));
            Assert.Equal("Can Not Find Chart Template - Scan 9", ex.Message);

            // CreateCharts: the template has no MiscChart.
            var saved = File.Exists(UserTemplate) ? File.ReadAllBytes(UserTemplate) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(UserTemplate));
            File.WriteAllText(UserTemplate, File.ReadAllText(shipped).Replace("\"MiscChart\"", "\"OtherChart\""));
            try
            {
                var e = Assert.Throws<Exception>(() => new CreateChartsObj().CreateCharts(new List<object> { Scan(i => 5) }));
                Assert.Equal("Missing Template Chart In The Template Spreadsheet", e.Message);
            }
            finally
            {
                if (saved == null) File.Delete(UserTemplate);
                else File.WriteAllBytes(UserTemplate, saved);
            }
        }

        [Fact]
        public void ScanAveragesSplitsAtExactOne()
        {
            // Leading marker and two markers in a row give empty sections; 0.5 and 1.5 are data;
            // the values after the last marker form the last section.
            var a = new float[] { 1, 2, 4, 1, 1, 0.5f, 1.5f, 1, 6, 8 }.ScanAverages();
            Assert.Equal(new[] { 0, 3, 0, 1, 7f }, a.Select(s => s.Average));
            Assert.Equal(new[] { 0, 33.33, 0, 50, 14.29 }, a.Select(s => Math.Round(s.Variance, 2)));
            // A scan ending on a marker adds no more sections.
            Assert.Single(new float[] { 2, 4, 1 }.ScanAverages());
        }

        [Fact]
        public void PartsSplitAtValuesUpToPartMarker()
        {
            // Markers are values in (0, PartMarker]; a marker at the start or right after another adds
            // no part; zero and negatives are data; the tail always makes a part (average 0 if empty).
            var scan = new Conversion(ScannerTypeEnum.None, new float[] { 0.5f, 5, 7, 0.8f, 1, 9, 11, 0, -2, 1 });
            var parts = scan.GetParts;
            Assert.Equal(new[] { 3, 9, 9 }, parts.Select(p => p.StartPoint));
            Assert.Equal(new[] { 6, 4.5, 0 }, parts.Select(p => p.Average));
            Assert.Equal(1.414, parts[0].StDev, 3);
            Assert.Equal(23.57, parts[0].Var, 2);

            scan = new Conversion(ScannerTypeEnum.None, new float[] { 12, 8, 14, 16 }) { PartMarker = 10 };
            Assert.Equal(new[] { 12, 15d }, scan.GetParts.Select(p => p.Average));
        }

        [Fact]
        public void SameLengthStretchesAndShrinksToDataLength()
        {
            // Stretching fills every slot and keeps every value.
            var scan = new Conversion(ScannerTypeEnum.None, new float[] { 2, 3, 4 }) { DataLength = 10 };
            Assert.Equal(new float[] { 2, 3, 3, 3, 3, 4, 4, 4, 4, 4 }, scan.ScanData);
            Assert.Equal(new float[] { 1, 2, 3, 4, 5, 5 }, new Conversion(ScannerTypeEnum.None, new float[] { 1, 2, 3, 4, 5 }) { DataLength = 6 }.ScanData);
            Assert.Equal(40, scan.ScanDataString.Length);
            Assert.Equal(new float[] { 2, 3, 4 }, scan.ScanDataFloatArray);

            // Shrinking averages blocks; at DataLength - 1 the last block takes the rest.
            scan = new Conversion(ScannerTypeEnum.None, Enumerable.Range(0, 1030).Select(i => (float)i).ToArray()) { DataLength = 100 };
            var shrunk = scan.ScanData;
            Assert.Equal(100, shrunk.Length);
            Assert.Equal(new[] { 4.5f, 14.5f, 984.5f, 1009.5f }, new[] { shrunk[0], shrunk[1], shrunk[98], shrunk[99] });
        }

        [Fact]
        public void TextAndBytesConvertToFloats()
        {
            // Comma text: each field through Convert.ToSingle, so an empty field throws; the
            // FloatArrayToString text (the cache file's form) reads back the same floats. '.' is
            // the decimal point in a culture that writes ','.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var text = new Conversion(ScannerTypeEnum.None, "12.5,13,0.75");
                Assert.Equal(new[] { 12.5f, 13, 0.75f }, text.ScanData);
                Assert.Equal("12.5,13,0.75", text.FloatArrayToString);
                Assert.Throws<FormatException>(() => new Conversion(ScannerTypeEnum.None, "1,,2"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            var cached = new ScanDownload.ScanDataConversion(ScannerTypeEnum.CalteVik, new[] { 12.5f, 13, 0.75f });
            Assert.Equal(new[] { 12.5f, 13, 0.75f }, new ScanDownload.ScanDataConversion(ScannerTypeEnum.CalteVik, cached.FloatArrayToString).ScanData);
            // A copy is edited apart from its source.
            cached.Clone().UpdateScanDataElement(0, 99);
            Assert.Equal(12.5f, cached.ScanDataFloatArray[0]);

            // Flag false: the characters are code page 1252 bytes of the floats.
            var raw = Encoding.GetEncoding(1252).GetString(BitConverter.GetBytes(1.5f).Concat(BitConverter.GetBytes(-7f)).ToArray());
            var scan = new Conversion(ScannerTypeEnum.None, raw, false);
            Assert.Equal(new[] { 1.5f, -7 }, scan.ScanData);
            Assert.Equal(raw, scan.RawToString);
            Assert.Equal(raw, scan.ScanDataString);
        }
    }
}
