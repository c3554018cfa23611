/*
 * Opens the ScanSettings dialog modally, either directly or through the scan dialog's settings
 * handler. It acts on the dialog from its Shown event, or from a polling timer in Drive that also
 * records and closes message boxes. Tests pick scanners, ports and serial options and then check
 * Settings after Reload. Others run the port test and port search against a scanner process, list
 * file versions and locate the Cytenia folder by volume label. Every setting is snapshotted when
 * the test object is built and is written back and saved in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using ErrorLoggerLib;
using ScanDownload;
using ScanDownload.DataTier;
using ScanDownload.Enums;
using ScanDownload.Properties;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 8 to 12: the settings dialog (ScanSettings) as the scan dialog's settings button opens it.
    /// </summary>
    public class SettingsDialogTests : IDisposable
    {
        /// <summary>
        /// Port on which the scanner process runs in the tests that start one.
        /// </summary>
        private const string Link = "/dev/ttyUSB4";
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly Settings S = Settings.Default;
        /// <summary>
        /// Snapshot of every setting. It is taken in the field initializer, so before the
        /// constructor body changes the CalteVik baud rate and parity.
        /// </summary>
        private readonly Dictionary<string, object> _saved = S.Properties.Cast<SettingsProperty>().ToDictionary(p => p.Name, p => S[p.Name]);
        /// <summary>
        /// Texts of the message boxes Drive closed, in the order they appeared.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();
        private Process _scanner;

        public SettingsDialogTests()
        {
            ErrorLogger.FileName = Path.GetTempFileName();
            ErrorLogger.DisplayError = false;
            // Every test starts with CalteVik at 9600 baud and no parity; Dispose puts the
            // snapshot values back.
            S.CalteVik_BaudRate = 9600;
            S.CalteVik_Parity = Parity.None;
        }

        public void Dispose()
        {
            if (_scanner != null) TestSetup.Stop(_scanner);
            foreach (var setting in _saved) S[setting.Key] = setting.Value;
            S.Save();
            ErrorLogger.DisplayError = false;
        }

        /// <summary>
        /// Unlike the helpers in the other test files, this reads the field from the object's own
        /// runtime type, so it works on dialogs and components alike.
        /// </summary>
        private static T F<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>
        /// Calls an event handler by name with the object itself as sender, as if the event had
        /// fired.
        /// </summary>
        private static void Call(object o, string handler) => o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { o, EventArgs.Empty });

        /// <summary>
        /// Three scans of 512 values: 300, plus 20 per scan, plus i mod 7. For example, the second
        /// scan's tenth value is 300 + 20 + 2 = 322.
        /// </summary>
        private static float[][] Scans() => Enumerable.Range(0, 3).Select(s => Enumerable.Range(0, 512).Select(i => 300f + s * 20 + i % 7).ToArray()).ToArray();

        /// <summary>
        /// Runs start (which shows a dialog) with a timer that notes and closes message boxes, hands
        /// every other form that opens to other once, and closes whatever is still open after 20 s.
        /// </summary>
        private void Drive(Action start, Action<Form> other = null)
        {
            // Forms already handed to other, so each is handed over once.
            var handled = new HashSet<Form>();
            var end = DateTime.Now.AddSeconds(20);
            using (var timer = new Timer { Interval = 100 })
            {
                // The Windows Forms timer ticks every 100 ms on the UI thread, inside the modal
                // loop that start opens.
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Message boxes are recognised by their form type name, and their text is
                        // read from a private field before they are closed.
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            _boxes.Add(F<string>(f, "msgbox_text"));
                            f.Close();
                        }
                        else if (DateTime.Now > end) f.Close();
                        else if (f.Visible && handled.Add(f)) other?.Invoke(f);
                    }
                };
                timer.Start();
                // start blocks until its dialog closes; the using block then disposes the timer.
                start();
            }
        }

        /// <summary>Shows the settings dialog and runs act once it is on screen.</summary>
        private void Show(ScanSettings settings, Action act, Action<Form> other = null)
        {
            // The dialog closes itself once act returns, which ends the ShowDialog in Drive.
            settings.Shown += (s, e) => { act(); settings.Close(); };
            Drive(() => settings.ShowDialog(), other);
        }

        [Fact]
        public void ChosenScannerAndPortAreSavedAndTheScanDialogSwitchesProvider()
        {
            _scanner = TestSetup.StartScanner("JetMem", Link, Scans());
            // Opened as CalteVik with scan type S, so a switch to JetMem shows up in ScannerType
            // and in the provider.
            var panel = new GraphsPanel(TestSetup.NewFolder(), "en-US", ScannerTypeEnum.CalteVik, "S");
            panel.DisplayScreen();
            var calteVikUnchecked = false;

            // The settings handler opens ScanSettings modally, and the callback acts on it once it
            // is visible.
            Drive(() => Call(panel, "BtnSettingsClick"), f =>
            {
                if (!(f is ScanSettings)) return;
                // Control.OnClick is protected, so it is invoked by reflection to click the JetMem
                // option.
                typeof(Control).GetMethod("OnClick", Any).Invoke(F<CheckBoxX>(f, "RbJetMem"), new object[] { EventArgs.Empty });
                // Choosing JetMem unchecks the CalteVik option.
                calteVikUnchecked = !F<CheckBoxX>(f, "RbCalteVik").Checked;
                F<ComboBox>(f, "CbComport").SelectedItem = Link;
                F<ComboBox>(f, "CbBaudRate").Text = "4800";
                // Index 1 of the stop bits list is saved as OnePointFive, as the assertion below
                // shows.
                F<ComboBox>(f, "CbStopBits").SelectedIndex = 1;
                F<Button>(f, "BtnOK").PerformClick();
            });

            Assert.True(calteVikUnchecked);
            Assert.Equal(ScannerTypeEnum.JetMem, panel.ScannerType);
            // The panel's private provider is replaced by a JetMem one.
            Assert.IsType<JetMemDataProvider>(F<object>(panel, "_stdp"));
            // Reload reads the settings back from storage, so the checks below see what was saved
            // rather than what is in memory.
            S.Reload();
            Assert.Equal("JetMem", S.Scanner);
            Assert.Equal(Link, S.JetMem_PortName);
            Assert.Equal(4800, S.JetMem_BaudRate);
            Assert.Equal(StopBits.OnePointFive, S.JetMem_StopBits);
            panel.Dispose();
        }

        [Fact]
        public void PermScanTypeKeepsTheFileScannerUnderPermTestScanner()
        {
            // Opened for perm scans with a PermTester scanner.
            var panel = new GraphsPanel(TestSetup.NewFolder(), "en-US", ScannerTypeEnum.PermTester, "P");
            panel.DisplayScreen();
            var scanner = S.Scanner;
            var moistureScannersOff = false;

            Drive(() => Call(panel, "BtnSettingsClick"), f =>
            {
                if (!(f is ScanSettings)) return;
                // For scan type P the moisture scanners' options are disabled.
                moistureScannersOff = !F<CheckBoxX>(f, "RbCalteVik").Enabled && !F<CheckBoxX>(f, "RbJetMem").Enabled;
                typeof(Control).GetMethod("OnClick", Any).Invoke(F<CheckBoxX>(f, "RbLWPermTester"), new object[] { EventArgs.Empty });
                F<Button>(f, "BtnOK").PerformClick();
            });

            Assert.True(moistureScannersOff);
            Assert.Equal(ScannerTypeEnum.LWPermTester, panel.ScannerType);
            Assert.Equal("P", panel.ScanType);
            S.Reload();
            // The LW choice goes to PermTestScanner, while Scanner keeps the value it had.
            Assert.Equal("LWPermTester", S.PermTestScanner);
            Assert.Equal(scanner, S.Scanner);
            panel.Dispose();
        }

        [Fact]
        public void TestButtonReportsSuccessThenNoFeedbackWhenNothingAnswers()
        {
            _scanner = TestSetup.StartScanner("CalteVik", Link, Scans());
            S.CalteVik_PortName = Link;
            // ScanSettings is built directly here, not through the scan dialog.
            var settings = new ScanSettings("S", false, ScannerTypeEnum.CalteVik);

            var test = F<Button>(settings, "BtnTest");
            Show(settings, () =>
            {
                // The first click reaches the scanner and shows success. After the scanner stops,
                // the second click gets no answer.
                test.PerformClick();
                TestSetup.Stop(_scanner);
                test.PerformClick();
            });

            // Both texts come from the message boxes Drive closed.
            Assert.Equal(Strings.CommunicationSuccess, _boxes.First());
            Assert.Equal(Strings.NoFeedback, _boxes.Last());
        }

        [Fact]
        public void FindComportSelectsThePortWhereTheScannerSends()
        {
            _scanner = TestSetup.StartScanner("JetMem", Link, Scans(), 1);
            var calteVikPort = S.CalteVik_PortName;
            var settings = new ScanSettings("S", false, ScannerTypeEnum.JetMem);
            FindComport find = null;
            ComboBox ports = F<ComboBox>(settings, "CbComport");
            object selected = null;
            var green = false;

            Show(settings, () =>
            {
                // Find opens a FindComport form. Drive hands it to the callback, which keeps it
                // for the check on FoundComport.
                F<Button>(settings, "BtnFindComport").PerformClick();
                selected = ports.SelectedItem;
                // The found port is selected and marked with a SpringGreen background.
                green = ports.BackColor == Color.SpringGreen;
                F<Button>(settings, "BtnOK").PerformClick();
            }, f => find = f as FindComport ?? find);

            Assert.Equal(Link, find.FoundComport);
            Assert.Equal(Link, selected);
            Assert.True(green);
            // OK saves the found port for JetMem only; CalteVik's port is unchanged.
            Assert.Equal(Link, S.JetMem_PortName);
            Assert.Equal(calteVikPort, S.CalteVik_PortName);
        }

        [Fact]
        public void FileVersionsListsScanDownloadWithItsVersion()
        {
            var settings = new ScanSettings("S", false, ScannerTypeEnum.CalteVik);
            var rows = new List<string>();

            Show(settings, () => F<Button>(settings, "BtnVersions").PerformClick(), f =>
            {
                if (!(f is FileVersions)) return;
                // Each row gives the file name and, from its second column, the version.
                rows.AddRange(F<ListView>(f, "lvVersions").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                f.Close();
            });

            // The expected version is read from the ScanDownload assembly's own file.
            var version = FileVersionInfo.GetVersionInfo(typeof(ScanSettings).Assembly.Location).FileVersion;
            Assert.Contains("ScanDownload.dll " + version, rows);
        }

        [Fact]
        public void CyteniaFolderIsFoundByDriveLabelHighlightedAndItsScanFilesListed()
        {
            var folder = TestSetup.NewFolder();
            // Empty files are enough, since the listing goes by file name: only .HUM and .mdr
            // count as scan files.
            foreach (var name in new[] { "a.HUM", "b.mdr", "c.txt" }) File.WriteAllText(folder + name, "");
            S.Cytenia_FilePath = folder;
            var settings = new ScanSettings("S", false, ScannerTypeEnum.Cytenia);
            var path = F<TextBox>(settings, "TxtPath");
            // The plain ToolTip behind the superTooltip component, read from its private _toolTip
            // field.
            var tips = F<ToolTip>(F<object>(settings, "superTooltip1"), "_toolTip");
            bool green = false, greenRoot = false;
            string tip = null, notFound = null;

            Show(settings, () =>
            {
                // Leaving the path box checks the folder, colours the box light green and lists
                // the folder's scan files in its tooltip.
                Call(settings, "TxtPathLeave");
                green = path.BackColor == Color.LightGreen;
                tip = tips.GetToolTip(path);
                // No drive has this label, so Find clears the path and shows the can-not-find
                // message.
                S["Cytenia_ValumeName"] = "/no/such/label";
                F<Button>(settings, "BtnFind").PerformClick();
                notFound = path.Text;
                // Mono reports a drive's mount point as its volume label; "/" is always mounted.
                S["Cytenia_ValumeName"] = "/";
                F<Button>(settings, "BtnFind").PerformClick();
                greenRoot = path.BackColor == Color.LightGreen;
            });

            Assert.True(green);
            Assert.Contains(folder + "a.HUM", tip);
            Assert.Contains(folder + "b.mdr", tip);
            Assert.DoesNotContain("c.txt", tip);
            Assert.Equal("", notFound);
            // That message is the only box shown in this test.
            Assert.Equal(Resources.PathSelector_BtnFindClick_Can_Not_Find_USB_File_Path, _boxes.Single());
            Assert.Equal("/", path.Text);
            Assert.True(greenRoot);
        }
    }
}
