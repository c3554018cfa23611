// Stand-in for Syncfusion XlsIO: only the members the report builder uses. A workbook holds
// worksheets of numeric cells and charts (title, position, size, series value ranges and named
// text boxes); it is opened from and saved to this stand-in's own plain XML format, not xlsx.
namespace Syncfusion.XlsIO
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Syncfusion.XlsIO.Implementation.Shapes;

    public enum ExcelVersion
    {
        /// <summary>
        /// This stub defines only this one version, whereas XlsIO's ExcelVersion also lists the
        /// other Excel file versions.
        /// </summary>
        Excel2013
    }

    public class ExcelEngine
    {
        public IApplication Excel { get; } = new Application();
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }

        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook OpenReadOnly(string path);
    }

    public interface IWorkbook
    {
        IList<IWorksheet> Worksheets { get; }

        void SaveAs(string path);
    }

    public interface IWorksheet
    {
        IList<ChartShapeImpl> Charts { get; }

        IRange Range { get; }
    }

    public interface IRange
    {
        IRange this[int row, int column] { get; }

        IRange this[string address] { get; }

        double Number { get; set; }

        string AddressLocal { get; }
    }

    public interface IChartSerie
    {
        IRange Values { get; set; }
    }

    public interface IShape
    {
        string Name { get; set; }

        int Top { get; set; }

        int Left { get; set; }

        void Remove();
    }

    public interface IChart
    {
        string Name { get; set; }

        string ChartTitle { get; set; }

        IList<IChartSerie> Series { get; }

        IList<IShape> Shapes { get; }
    }

    public interface IChartShape : IChart, IShape
    {
    }

    internal class Application : IApplication, IWorkbooks
    {
        /// <summary>
        /// This stub keeps the value and nothing reads it, whereas in XlsIO it sets the file
        /// version of the workbooks the application creates.
        /// </summary>
        public ExcelVersion DefaultVersion { get; set; }

        public IWorkbooks Workbooks => this;

        /// <summary>
        /// Reads a workbook file; the file itself is never written back.
        /// </summary>
        public IWorkbook OpenReadOnly(string path)
        {
            var workbook = new Workbook();
            foreach (var sheetElement in XDocument.Load(path).Root.Elements("Worksheet"))
            {
                var sheet = new Worksheet();
                foreach (var cell in sheetElement.Elements("Cell"))
                {
                    sheet.Cells[(string)cell.Attribute("Address")] = (double)cell.Attribute("Number");
                }

                foreach (var chartElement in sheetElement.Elements("Chart"))
                {
                    var chart = new ChartShapeImpl(sheet)
                    {
                        Name = (string)chartElement.Attribute("Name"),
                        ChartTitle = (string)chartElement.Attribute("Title"),
                        Top = (int)chartElement.Attribute("Top"),
                        Left = (int)chartElement.Attribute("Left"),
                        Width = (int)chartElement.Attribute("Width"),
                        Height = (int)chartElement.Attribute("Height")
                    };
                    foreach (var serie in chartElement.Elements("Series"))
                    {
                        chart.Series.Add(new ChartSerie { Values = sheet.Range[(string)serie.Attribute("Values")] });
                    }

                    foreach (var box in chartElement.Elements("TextBox"))
                    {
                        chart.Shapes.Add(new TextBoxShapeImpl(chart)
                        {
                            Name = (string)box.Attribute("Name"),
                            Text = (string)box.Attribute("Text"),
                            Top = (int)box.Attribute("Top"),
                            Left = (int)box.Attribute("Left"),
                            Width = (int)box.Attribute("Width"),
                            Height = (int)box.Attribute("Height")
                        });
                    }

                    sheet.Charts.Add(chart);
                }

                workbook.Worksheets.Add(sheet);
            }

            return workbook;
        }
    }

    internal class Workbook : IWorkbook
    {
        public IList<IWorksheet> Worksheets { get; } = new List<IWorksheet>();

        public void SaveAs(string path)
        {
            new XDocument(new XElement("Workbook", Worksheets.Cast<Worksheet>().Select(sheet => new XElement("Worksheet",
                sheet.Cells.Select(cell => new XElement("Cell", new XAttribute("Address", cell.Key), new XAttribute("Number", cell.Value))),
                sheet.Charts.Select(chart => new XElement("Chart",
                    new XAttribute("Name", chart.Name),
                    new XAttribute("Title", chart.ChartTitle ?? ""),
                    new XAttribute("Top", chart.Top),
                    new XAttribute("Left", chart.Left),
                    new XAttribute("Width", chart.Width),
                    new XAttribute("Height", chart.Height),
                    chart.Series.Select(serie => new XElement("Series", new XAttribute("Values", serie.Values?.AddressLocal ?? ""))),
                    chart.Shapes.OfType<TextBoxShapeImpl>().Select(box => new XElement("TextBox",
                        new XAttribute("Name", box.Name),
                        new XAttribute("Text", box.Text ?? ""),
                        new XAttribute("Top", box.Top),
                        new XAttribute("Left", box.Left),
                        new XAttribute("Width", box.Width),
                        new XAttribute("Height", box.Height))))))))).Save(path);
        }
    }

    internal class Worksheet : IWorksheet
    {
        public Worksheet()
        {
            Range = new Range(this, "");
        }

        /// <summary>
        /// Numeric cells by address, e.g. "AA10".
        /// </summary>
        public Dictionary<string, double> Cells { get; } = new Dictionary<string, double>();

        public IList<ChartShapeImpl> Charts { get; } = new List<ChartShapeImpl>();

        public IRange Range { get; }
    }

    /// <summary>
    /// A cell ("AA10") or a block of cells ("AA10:AA522") of a worksheet.
    /// </summary>
    internal class Range : IRange
    {
        private readonly Worksheet _sheet;

        public Range(Worksheet sheet, string address)
        {
            _sheet = sheet;
            AddressLocal = address;
        }

        public IRange this[int row, int column]
        {
            get
            {
                // Columns are lettered A to Z, then AA, AB and so on: column 27 is AA.
                var letters = "";
                for (; column > 0; column = (column - 1) / 26)
                {
                    letters = (char)('A' + (column - 1) % 26) + letters;
                }

                return new Range(_sheet, letters + row);
            }
        }

        public IRange this[string address] => new Range(_sheet, address);

        public double Number
        {
            get => _sheet.Cells.TryGetValue(AddressLocal, out var number) ? number : 0;
            set => _sheet.Cells[AddressLocal] = value;
        }

        public string AddressLocal { get; }
    }

    internal class ChartSerie : IChartSerie
    {
        public IRange Values { get; set; }
    }
}

namespace Syncfusion.XlsIO.Implementation.Shapes
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A chart placed on a worksheet.
    /// </summary>
    public class ChartShapeImpl : IChartShape
    {
        internal ChartShapeImpl(IWorksheet parent)
        {
            Parent = parent;
        }

        public IWorksheet Parent { get; }

        public string Name { get; set; }

        public string ChartTitle { get; set; }

        public int Top { get; set; }

        public int Left { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public IList<IChartSerie> Series { get; } = new List<IChartSerie>();

        public IList<IShape> Shapes { get; } = new List<IShape>();

        /// <summary>
        /// Copies this chart, its series and its text boxes onto the parent worksheet and returns the copy.
        /// </summary>
        public ChartShapeImpl Clone(IWorksheet parent)
        {
            var chart = new ChartShapeImpl(parent) { Name = Name, ChartTitle = ChartTitle, Top = Top, Left = Left, Width = Width, Height = Height };
            foreach (var serie in Series)
            {
                chart.Series.Add(new ChartSerie { Values = serie.Values });
            }

            foreach (var box in Shapes.Cast<TextBoxShapeImpl>())
            {
                chart.Shapes.Add(new TextBoxShapeImpl(chart) { Name = box.Name, Text = box.Text, Top = box.Top, Left = box.Left, Width = box.Width, Height = box.Height });
            }

            parent.Charts.Add(chart);
            return chart;
        }

        public void Remove()
        {
            Parent.Charts.Remove(this);
        }
    }

    /// <summary>
    /// A named text box inside a chart.
    /// </summary>
    public class TextBoxShapeImpl : IShape
    {
        private readonly IChart _chart;

        internal TextBoxShapeImpl(IChart chart)
        {
            _chart = chart;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        public int Top { get; set; }

        public int Left { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public void Remove()
        {
            _chart.Shapes.Remove(this);
        }
    }
}
