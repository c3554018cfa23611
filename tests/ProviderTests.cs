/*
 * Tests the scan data providers end to end. Serial providers download from a scanner process
 * started by TestSetup.StartScanner on the port named in Settings. File providers read folders the
 * test writes. Each provider's private ParseScanData is called through reflection to check parsing
 * and the DataException cases. Settings changed through Set, and the scanner processes, are
 * restored and stopped in Dispose. The last test drives a modal GraphsPanel through Get Data,
 * Append Data and Get Data again, starting each step when the panel's worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ErrorLoggerLib;
using ScanDownload;
using ScanDownload.DataTier;
using ScanDownload.Enums;
using ScanDownload.Exceptions;
using ScanDownload.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The downloads through the six providers (serial ones against the scanner stand-in), the
    /// CalteVik port test, the providers' parse errors and appending a second download.
    /// </summary>
    public class ProviderTests : IDisposable
    {
        /// <summary>
        /// Port is where the scanner process runs. On Silent, a CalteVik provider finds no CalteVik
        /// scanner: either none is started there or a PressTuner one is.
        /// </summary>
        private const string Port = "/dev/ttyUSB1", Silent = "/dev/ttyUSB2";
        /// <summary>
        /// Holds each setting's value from before its first Set, so Dispose can put it back. Later
        /// Sets of the same name leave the stored original alone.
        /// </summary>
        private readonly Dictionary<string, object> _saved = new Dictionary<string, object>();
        private readonly List<System.Diagnostics.Process> _scanners = new List<System.Diagnostics.Process>();
        /// <summary>
        /// Each test instance logs into its own new folder, so one test's errors do not mix with
        /// another's.
        /// </summary>
        private readonly string _log = TestSetup.NewFolder() + "errors.log";

        // Errors are logged (a failed port open would otherwise wait on a message box).
        public ProviderTests() => ErrorLogger.FileName = _log;

        private void Set(string name, object value)
        {
            if (!_saved.ContainsKey(name)) _saved[name] = Settings.Default[name];
            Settings.Default[name] = value;
        }

        public void Dispose()
        {
            // Scanner processes are stopped before the settings are restored. Save then persists
            // the restored values, so one test's ports and paths do not carry into later tests.
            _scanners.ForEach(TestSetup.Stop);
            foreach (var s in _saved) Settings.Default[s.Key] = s.Value;
            Settings.Default.Save();
        }

        /// <summary>
        /// Starts a scanner process of the given type on the port with these scans and keeps it for
        /// Dispose to stop. auto is passed through to TestSetup.StartScanner unchanged.
        /// </summary>
        private void Scanner(string type, string port, float[][] scans, int auto = 0) =>
            _scanners.Add(TestSetup.StartScanner(type, port, scans, auto));

        private static IScanDataProvider Download(IScanDataProvider p, bool append = false)
        {
            // DownLoadData runs synchronously on the test thread and the worker is never started.
            // WorkerReportsProgress is set so that a ReportProgress call does not throw
            // InvalidOperationException.
            p.DownLoadData(append, new BackgroundWorker { WorkerReportsProgress = true });
            return p;
        }

        /// <summary>Scans of the given length: base + a quarter step per point (exact in binary).</summary>
        private static float[][] Scans(int count, int length, float step = 0.25f) =>
            Enumerable.Range(0, count).Select(n => Enumerable.Range(0, length).Select(i => 10 * (n + 1) + i * step).ToArray()).ToArray();

        /// <summary>
        /// Checks the count first, then each scan's values as exact float arrays, then its scan
        /// type letter. The exact comparison is why Scans uses steps that are exact in binary.
        /// </summary>
        private static void AssertScans(float[][] sent, string type, IScanDataProvider p)
        {
            Assert.Equal(sent.Length, p.Scans.Count);
            for (var i = 0; i < sent.Length; i++)
            {
                Assert.Equal(sent[i], p.Scans[i].ScanData);
                Assert.Equal(type, p.Scans[i].ScanType);
            }
        }

        [Fact]
        public void CalteVikDownloadsItsScans()
        {
            // Two scans of 120 points: the first runs 10, 10.25 … 39.75 and the second 20, 20.25 …
            // 49.75.
            var sent = Scans(2, 120);
            Scanner("CalteVik", Port, sent);
            // The provider takes its port from this setting, so it is pointed at the scanner's
            // port before the provider is built.
            Set("CalteVik_PortName", Port);
            var p = Download(new CalteVikDataProvider(TestSetup.NewFolder()));
            AssertScans(sent, "M", p);

            // A 'P' inside the data leaves a segment too short for a header, which is skipped.
            var text = string.Concat(sent.Select((s, n) => $"P0{n + 1}M{s.Length:D11}" + string.Join(",", s) + ",")).Replace("49.75,", "49.75,P1,");
            // Each scan is written as P, its number, M and its length padded to 11 digits, then
            // its values each followed by a comma. 49.75 is only the last value of the second
            // scan, so the extra "P1," lands at the very end.
            Parse(p, text);
            // Both scans still hold 120 values, so the stray segment adds no scan and removes no
            // value.
            Assert.Equal(sent.Select(s => s.Length), p.Scans.Select(s => s.ScanData.Length));
        }

        [Fact]
        public void PressTunerDownloadsItsScans()
        {
            // Step 7 gives whole numbers: 10, 17 … 283 and 20, 27 … 293.
            var sent = Scans(2, 40, 7);
            Scanner("PressTuner", Port, sent, 2);
            Set("PressTuner_PortName", Port);
            var p = Download(new PressTunerDataProvider(TestSetup.NewFolder()));
            AssertScans(sent, "M", p);

            // Text before the start marker "SA", and the end marker "PM" with what follows cut.
            Parse(p, "\r\nSA1300B1000G0000.0010003000000000100020003.0020003000000000400050006PM12E");
            Assert.Equal(new[] { new float[] { 1, 2, 3 }, new float[] { 4, 5, 6 } }, p.Scans.Select(s => s.ScanData));
        }

        [Fact]
        public void JetMemDownloadsItsScans()
        {
            var sent = Scans(3, 30, 5);
            Scanner("JetMem", Port, sent, 2);
            Set("JetMem_PortName", Port);
            // Three scans of 30 points, the first being 10, 15 … 155.
            AssertScans(sent, "M", Download(new JetMemDataProvider(TestSetup.NewFolder())));
        }

        [Fact]
        public void PermTesterDownloadsItsScans()
        {
            var sent = Scans(2, 50);
            Scanner("PermTester", Port, sent, 2);
            Set("PermTester_PortName", Port);
            // PermTester scans carry the type P, while the other serial providers give M.
            AssertScans(sent, "P", Download(new PermTesterDataProvider(TestSetup.NewFolder())));
        }

        /// <summary>A Cytenia drive: .HUM and *m.mdr files hold moisture scans, .PERM perm scans.</summary>
        private string CyteniaFolder()
        {
            var dir = TestSetup.NewFolder();
            // The moisture scan is the first column of the rows after the header (10, 11.5, 12).
            // The other columns are not part of it.
            File.WriteAllText(dir + "a.HUM", "Cytenia\r\nPress;Temp;Trigger\r\n10;20.5;0\r\n11.5;21;0\r\n12;22;1\r\n");
            // The trailing "0000,00" line is not a scan value: the expected scan is 40, 50, 60.
            File.WriteAllText(dir + "b_m.mdr", "40\r\n50\r\n60\r\n0000,00");
            // For .PERM files the second column (30, 31.5) is the scan, unlike .HUM files.
            File.WriteAllText(dir + "c.PERM", "Cytenia\r\nPress;Perm;Trigger\r\n1;30;0\r\n2;31.5;0\r\n");
            File.WriteAllText(dir + "d_p.mdr", "70\r\n80\r\n0000,00");
            // Both providers read this folder, while the folder passed to their constructors is a
            // separate new one.
            Set("Cytenia_FilePath", dir);
            return dir;
        }

        [Fact]
        public void CyteniaReadsTheFilesOfItsScanType()
        {
            var dir = CyteniaFolder();
            // A line that is not numbers after the trigger line is skipped.
            File.WriteAllText(dir + "a.HUM", File.ReadAllText(dir + "a.HUM").Replace("Trigger\r\n", "Trigger\r\nkPa;C;-\r\n"));
            var m = Download(new CyteniaDataProvider(TestSetup.NewFolder(), "M"));
            Assert.Equal(new[] { new[] { 10, 11.5f, 12 }, new float[] { 40, 50, 60 } }, m.Scans.Select(s => s.ScanData));
            Assert.Equal(new[] { 0, 1 }, m.Scans.Select(s => s.Index));

            // A P provider on the same folder reads only the .PERM file and d_p.mdr.
            var p = Download(new CyteniaDataProvider(TestSetup.NewFolder(), "P"));
            Assert.Equal(new[] { new[] { 30, 31.5f }, new float[] { 70, 80 } }, p.Scans.Select(s => s.ScanData));
        }

        [Fact]
        public void LWPermTesterRunsTheConverterAndReadsItsExports()
        {
            var dir = TestSetup.NewFolder();
            // The converter and its two DLLs are copied from the test output folder into the scan
            // folder.
            foreach (var f in new[] { "lwconverter.exe", "IniFile.dll", "INIFileParser.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), dir + f);
            // The ini names the export folder as a subfolder of the scan folder.
            File.WriteAllText(dir + "lwconverter.ini", "[Converter]\nExportPath=" + dir + "export\n");
            // One file lists its values comma-separated and the other one per line; both are read.
            File.WriteAllText(dir + "scan01.csv", "60,61.5,63");
            File.WriteAllText(dir + "scan02 b.csv", "1\n2\n3\n4");
            Set("LWPressTuner_FilePath", dir);
            // Setting the path to its current value changes nothing now. It only records the
            // value, so Dispose restores it if the download changes it.
            Set("LWPressTunerConverterProgramPath", Settings.Default.LWPressTunerConverterProgramPath);

            var p = Download(new LWDataProvider(TestSetup.NewFolder(), "P"));
            Assert.Equal(new[] { new[] { 60, 61.5f, 63 }, new float[] { 1, 2, 3, 4 } }, p.Scans.Select(s => s.ScanData));
            Assert.Equal(new[] { "scan0", "scan1" }, p.Scans.Select(s => s.HeaderData.Name));
        }

        [Fact]
        public void CalteVikPortTestNeedsAnAnswer()
        {
            // A CalteVik scanner answers on Port. On Silent a PressTuner scanner runs, and the
            // CalteVik port test fails there.
            Scanner("CalteVik", Port, Scans(2, 100));
            Scanner("PressTuner", Silent, Scans(2, 10));
            Set("CalteVik_PortName", Port);
            Assert.True(new CalteVikDataProvider("").TestDataPort());
            Set("CalteVik_PortName", Silent);
            Assert.False(new CalteVikDataProvider("").TestDataPort());
        }

        [Fact]
        public void ProbePortsCloseAndTheScannerPortStays()
        {
            Scanner("CalteVik", Port, Scans(2, 100));
            Set("CalteVik_PortName", Silent);
            var p = new CalteVikDataProvider("");
            // The probe opens Port, where the scanner runs, directly and independently of the
            // provider's own port.
            var probe = new ComportSettings { ComPort = { PortName = Port } };
            probe.ComPort.Open();
            p.OpenedPorts = new List<ComportSettings> { probe };
            // CloseComports closes every port in OpenedPorts, while the provider's own port keeps
            // the name from the setting.
            p.CloseComports();
            Assert.False(probe.ComPort.IsOpen);
            Assert.Equal(Silent, p.Port.PortName);
        }

        private static void Parse(object provider, string text)
        {
            // Looks up the private instance ParseScanData(string) by exact signature. Scans is
            // emptied first, so only this text's scans are counted.
            var parse = provider.GetType().GetMethod("ParseScanData", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
            ((IScanDataProvider)provider).Scans = new List<ScanDataConversion>();
            // Invoke wraps exceptions in TargetInvocationException. The inner exception is
            // rethrown so Assert.Throws sees the DataException itself.
            try { parse.Invoke(provider, new object[] { text }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        [Fact]
        public void BadInputRaisesDataErrors()
        {
            var dir = TestSetup.NewFolder();
            // Too short: CalteVik rejects 1042 characters or fewer, PermTester a block of 14 or fewer.
            Assert.Throws<DataException>(() => Parse(new CalteVikDataProvider(dir), "P01M00000000003" + "1.5,2.5,3.5,"));
            Assert.Throws<DataException>(() => Parse(new PermTesterDataProvider(dir), "P00100003000000E"));
            // No start of scans: no "SA", no 'Z' block end, no 'P'.
            var e = Assert.Throws<DataException>(() => Parse(new PressTunerDataProvider(dir), ".001000300000000100020003E"));
            Assert.Contains("Can Not Find Start Of Scans", e.Message);
            Assert.Throws<DataException>(() => Parse(new JetMemDataProvider(dir), "00# F\r1\r2\rE"));
            Assert.Throws<DataException>(() => Parse(new PermTesterDataProvider(dir), "1.5,2.5,E"));
            // A Cytenia file with a single value is too short.
            File.WriteAllText(CyteniaFolder() + "e_m.mdr", "5\r\n0000,00");
            var cytenia = new CyteniaDataProvider(dir, "M");
            // The download throws on the one-value file.
            Assert.Throws<DataException>(() => Download(cytenia));
            // After the error, no scan with fewer than 2 values is left in Scans.
            Assert.DoesNotContain(cytenia.Scans, s => s.ScanData.Length < 2);
        }

        /// <summary>
        /// Reads a private instance field of GraphsPanel by name. A wrong name makes GetField
        /// return null and fails with NullReferenceException.
        /// </summary>
        private static T F<T>(GraphsPanel p, string name) =>
            (T)typeof(GraphsPanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p);

        /// <summary>Picks the menu item as a click does (it must be offered), then presses the button.</summary>
        private static void Run(GraphsPanel p, string command)
        {
            var menu = F<ContextMenuStrip>(p, "SplitButtonDropDown");
            var item = menu.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == command);
            Assert.True(item != null, command + " is not in the menu");
            // ToolStrip.OnItemClicked is protected, so it is invoked by reflection to raise
            // ItemClicked on the drop-down as a real click would.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
            // The button then runs the command the chosen item selected.
            F<Button>(p, "BtnGetData").PerformClick();
        }

        [Fact]
        public void AppendDataKeepsTheFirstDownload()
        {
            CyteniaFolder();
            // CyteniaFolder's .HUM and _m.mdr files give this M panel two scans.
            var p = new GraphsPanel(TestSetup.NewFolder(), "en-US", ScannerTypeEnum.Cytenia, "M");
            p.DisplayScreen();
            // Get Data loads 2 scans, Append Data adds 2 more for 4, and a second Get Data
            // replaces them with 2 again, giving the expected counts.
            var steps = new Queue<string>(new[] { Strings.GetData, Strings.AppendData, Strings.GetData });
            var counts = new List<int>();
            Exception error = null;
            // Each call runs the next queued step, or closes the dialog once none are left. An
            // exception is kept and the dialog closed so ShowDialog returns.
            Action next = () => {
                try { if (steps.Count > 0) Run(p, steps.Dequeue()); else p.Close(); }
                catch (Exception ex) { error = ex; p.Close(); }
            };
            // Downloads run on the panel's worker, so the next step waits for RunWorkerCompleted
            // and the count is read there, after each download.
            F<BackgroundWorker>(p, "bgWorker").RunWorkerCompleted += (s, e) => { counts.Add(p.ScanCount); next(); };
            // The first step starts only once the dialog is on screen.
            p.Shown += (s, e) => next();
            // This Windows Forms timer ticks on the dialog's message loop and ends a stuck run
            // after 20 seconds with a TimeoutException.
            var guard = new Timer { Interval = 20000 };
            guard.Tick += (s, e) => { error = new TimeoutException(); p.Close(); };
            guard.Start();
            p.ShowDialog();
            guard.Dispose();
            // The error is rethrown on the test thread only after ShowDialog has returned.
            if (error != null) throw error;
            Assert.Equal(new[] { 2, 4, 2 }, counts);
        }
    }
}
