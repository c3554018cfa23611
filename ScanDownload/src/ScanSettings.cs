/*
 * Lets the user pick a scanner model and set how it is reached: serial port values for most
 * models, or a folder path for LW and Cytenia. The choice is recorded in the application's user
 * settings. Each radio-style checkbox has a CheckedChanged handler that updates the label, swaps
 * the serial and USB panels, and calls GetComportSettings and SetComSettings in a model-specific
 * order. The constructor drives these handlers by setting Checked. Sdp, _cs, Scanner and
 * ScanDataType are shared state that these calls overwrite, so the last call decides their values.
 * Settings change in memory as soon as a model is selected, and the LW and Cytenia paths also save
 * them, so Cancel does not undo those writes.
 */
using System.Windows.Forms;
using ScanDownload.Enums;
using ScanDownload.Events;
using ScanDownload.DataTier;

namespace ScanDownload {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Globalization;

    /// <summary>
    /// Scanner, ScanDataType, ComSettings and Result are the public values this form leaves behind
    /// once it closes.
    /// </summary>
    public class ScanSettings : Form {
        /// <summary>
        /// Port settings last built by SetComSettings, GetCurrentPortSettings or
        /// GetComportSettings; each call replaces the object, and ComSettings exposes it.
        /// </summary>
        private ComportSettings _cs;

        private IContainer components;
        private Panel mainWizardPanel1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX BtnOK;
        private DevComponents.DotNetBar.ButtonX BtnCancel;
        private DevComponents.DotNetBar.ButtonX BtnTest;
        private DevComponents.DotNetBar.ButtonX BtnFindComport;
        private DevComponents.DotNetBar.ButtonX BtnVersions;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        private RichTextBox EbRawData;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.CheckBoxX ChkPowerOff;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbJetMem;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbPermTester;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbCalteVik;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbLWPermTester;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbPressTuner;
        private DevComponents.DotNetBar.Controls.GroupPanel GpSettings;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CbStopBits;
        private DevComponents.Editors.ComboItem one;
        private DevComponents.Editors.ComboItem onepointfive;
        private DevComponents.Editors.ComboItem two;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CbDataBits;
        private DevComponents.Editors.ComboItem bit5;
        private DevComponents.Editors.ComboItem bit6;
        private DevComponents.Editors.ComboItem bit7;
        private DevComponents.Editors.ComboItem bit8;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CbParity;
        private DevComponents.Editors.ComboItem None;
        private DevComponents.Editors.ComboItem Even;
        private DevComponents.Editors.ComboItem Odd;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CbBaudRate;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CbComport;
        private DevComponents.DotNetBar.Controls.GroupPanel GpUSBSettings;
        private TextBox TxtPath;
        private Label LblUSBPath;
        private Button BtnSelect;
        private Button BtnFind;
        private FolderBrowserDialog folderBrowserDialog1;
        private DevComponents.DotNetBar.Validator.Highlighter highlighter1;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbCytenia;
        private Label LblScannerType;

        public ScanSettings(string scanType, bool miscScans, ScannerTypeEnum scannerType) {
            InitializeComponent();

            ScanDataType = scanType;
            MiscScans = miscScans;

            // The USB panel is moved onto the serial panel's spot so SetSettingsPanel can swap the
            // two in place; it starts hidden.
            GpUSBSettings.Top = GpSettings.Top;
            GpUSBSettings.Left = GpSettings.Left;
            GpUSBSettings.Visible = false;

            // The port list is filled before any handler runs, since the handlers fired below read
            // and set CbComport.
            GetAvailableComports();
            // RbCalteVik starts checked from the designer, so clearing it here also fires its
            // handler and hides ChkPowerOff.
            RbCalteVik.Checked = false;
            RbPermTester.Checked = false;
            RbJetMem.Checked = false;
            RbPressTuner.Checked = false;
            RbLWPermTester.Checked = false;
            RbCytenia.Checked = false;

            // Scanner holds the enum name and the chain below compares names; any value not
            // matched, CalteVik included, falls to the CalteVik branch.
            Scanner = scannerType.ToString();

            if (Scanner.Equals(ScannerTypeEnum.PermTester.ToString())) {
                // Setting Checked fires RbPermTesterCheckedChanged at once, and its SetComSettings
                // call sets ScanDataType to "P" before the MiscScans check below.
                RbPermTester.Checked = true;
            }
            else if (Scanner.Equals(ScannerTypeEnum.PressTuner.ToString()))
            {
                RbPressTuner.Checked = true;
            }
            else if (Scanner.Equals(ScannerTypeEnum.JetMem.ToString()))
            {
                RbJetMem.Checked = true;
            }
            else if (Scanner.Equals(ScannerTypeEnum.LWPermTester.ToString()))
            {
                RbLWPermTester.Checked = true;
                TxtPath.Text = Properties.Settings.Default.LWPressTuner_FilePath;
                // No handler sets DefaultFileType or DefaultFilePath, so selecting another model
                // later keeps the values assigned here.
                DefaultFileType = Properties.Settings.Default.LWPressTuner_FileType;
                DefaultFilePath = Properties.Settings.Default.LWPressTuner_FilePath;
            }
            else if (Scanner.Equals(ScannerTypeEnum.Cytenia.ToString()))
            {
                RbCytenia.Checked = true;
                TxtPath.Text = Properties.Settings.Default.Cytenia_FilePath;
                // Cytenia has separate file types for "P" scans and for all other scan types.
                DefaultFileType = ScanDataType.Equals("P") ? Properties.Settings.Default.Cytenia_PermFileType : Properties.Settings.Default.Cytenia_MoistureFileType;
                DefaultFilePath = Properties.Settings.Default.Cytenia_FilePath;
            }
            else
            {
                RbCalteVik.Checked = true;
            }

            // ScanDataType may already have been changed by the handler fired above: CalteVik,
            // JetMem and PressTuner leave "S", PermTester leaves "P", and LW and Cytenia keep the
            // caller's value. When MiscScans is true every radio stays enabled.
            if (MiscScans)
                return;
            
            // "S" disables the perm-only scanners, and any other value disables the moisture-only
            // ones. Cytenia is never disabled here.
            if (ScanDataType.Equals("S"))
            {
                RbPermTester.Enabled = false;
                RbLWPermTester.Enabled = false;
            }
            else
            {
                RbCalteVik.Enabled = false;
                RbJetMem.Enabled = false;
                RbPressTuner.Enabled = false;
            }
        }

        /// <summary>
        /// A ';'-separated list of file extensions used for the USB tooltip; it is assigned only in
        /// the constructor and only for LW and Cytenia, and is null otherwise.
        /// </summary>
        private string DefaultFileType { get; set; }

        /// <summary>
        /// Starting folder for the folder dialog; null unless the constructor sets it for LW or
        /// Cytenia, and reset to "" once that folder no longer exists.
        /// </summary>
        private string DefaultFilePath { get; set; }

        /// <summary>
        /// Set to -1 by PortData whenever a provider reports port status; no other code in this
        /// form assigns it.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// The ScannerTypeEnum name of the selected model, set by the constructor and by each
        /// handler when its radio becomes checked; SaveUSBPath writes it to settings.
        /// </summary>
        public string Scanner { get; set; }

        /// <summary>
        /// Replaced with a new provider by each test, each selection, and each GetComportSettings
        /// or SetComSettings call; BtnFindClick uses whichever provider was created last.
        /// </summary>
        private DataTier.IScanDataProvider Sdp { get; set; }

        /// <summary>
        /// Compared only against "P" and "S" in this form; SetComSettings overwrites it for every
        /// model except LW and Cytenia.
        /// </summary>
        public string ScanDataType { get; set; }

        private bool MiscScans { get; set; }

        private void GetAvailableComports() {
            // Clearing first keeps repeated calls, such as the one after FindComport, from
            // duplicating names.
            CbComport.Items.Clear();
            // Show all available COM ports.
            foreach (var s in SerialPort.GetPortNames()) {
                CbComport.Items.Add(s);
            }

            // The drop-down height follows the item count, so 3 ports give 4 rows and no ports
            // give 1.
            CbComport.MaxDropDownItems = CbComport.Items.Count + 1;
        }


        /// <summary>
        /// Which call last replaced _cs decides what a caller sees; for example, after a connection
        /// test it holds the test's values.
        /// </summary>
        public ComportSettings ComSettings {
            get { return _cs; }
            set { _cs = value; }
        }

        private void ButTestClick(object sender, EventArgs e) {
            // The result starts as the success text. NoFeedback replaces it when the port answers
            // nothing, and its "\n" escapes are turned into real line breaks.
            var result = Properties.Strings.CommunicationSuccess;

            try {
                Cursor = Cursors.WaitCursor;

                // LW and Cytenia are not listed here and fall to the CalteVik provider.
                if (RbPermTester.Checked) {
                    Sdp = new PermTesterDataProvider("");
                }
                else if(RbPressTuner.Checked)
                {
                    Sdp = new PressTunerDataProvider("");
                }
                else if(RbJetMem.Checked)
                {
                    Sdp = new JetMemDataProvider("");
                }
                else {
                    Sdp = new CalteVikDataProvider("");
                }

                // GetCurrentPortSettings throws when a combo holds text that is not a number or
                // enum name, or when no port is chosen; the catch below shows that message and
                // returns.
                Sdp.Port = GetCurrentPortSettings();

                // PortData logs each status report into EbRawData, while SerialPortData ignores
                // its event.
                Sdp.PortData += PortData;
                Sdp.SerialData += SerialPortData;

                if (!Sdp.TestDataPort())
                    result = Properties.Strings.NoFeedback.Replace(@"\n", "\n");
            }
            catch (Exception ex) {
                // The finally block would reset the cursor too, but resetting it here first keeps
                // the wait cursor off the error box.
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, Properties.Strings.CommunicationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally {
                Cursor = Cursors.Default;
            }
            // Reached only without an exception; success and no-feedback are both shown with the
            // warning icon.
            MessageBox.Show(result, Properties.Strings.ComportTest, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        private void SerialPortData(object sender, ScanEventArgs e) {
        }

        private void PortData(object sender, PortEventArgs e) {
            // Any exception while formatting the report is swallowed and that report is dropped,
            // so Result is then left unchanged.
            try {
                var sp = e.SerialPort;
                // Appends one block per report, for example "Status: ...\nPort: COM3\nBaudRate:
                // 9600\n...", followed by the provider's message.
                var txt = string.Format("Status: {0}\nPort: {1}\nBaudRate: {2}\nDataBits: {3}\nHandshake: {4}\nParity: {5}\nStopbits: {6}\nMessage: {7}\n", sp.IsOpen ? Properties.Strings.Open:Properties.Strings.Close, sp.PortName, sp.BaudRate, sp.DataBits, sp.Handshake, sp.Parity, sp.StopBits, e.Message);
                EbRawData.Text += txt;
                Result = -1;

            }
            catch {}
        }

        /// <summary>
        /// Writes the selected scanner into user settings. Perm scans use PermTestScanner and
        /// moisture scans use Scanner. Single-type scanners force ScanDataType to "P" or "S", while
        /// LW and Cytenia keep the current value.
        /// </summary>
        private void SetComSettings() {
            if (RbPermTester.Checked) {
                Sdp = new PermTesterDataProvider("");
                Properties.Settings.Default.PermTestScanner = ScannerTypeEnum.PermTester.ToString();
                ScanDataType = "P";
            }
            else if (RbLWPermTester.Checked) {
                Sdp = new LWDataProvider("", ScanDataType);

                if (ScanDataType.Equals("P"))
                    Properties.Settings.Default.PermTestScanner = ScannerTypeEnum.LWPermTester.ToString();
                else
                    Properties.Settings.Default.Scanner = ScannerTypeEnum.LWPermTester.ToString();

                // The path box is stored before SaveUSBPath, whose Save then persists it along
                // with every other in-memory settings change.
                Properties.Settings.Default.LWPressTuner_FilePath = TxtPath.Text;
                // Only the LW and Cytenia branches call Save; the other branches change the
                // settings in memory only.
                SaveUSBPath();
            }
            else if (RbPressTuner.Checked)
            {
                Sdp = new PressTunerDataProvider("");
                Properties.Settings.Default.Scanner = ScannerTypeEnum.PressTuner.ToString();
                ScanDataType = "S";
            }
            else if (RbCytenia.Checked)
            {
                Sdp = new CyteniaDataProvider("", ScanDataType);

                if (ScanDataType.Equals("P"))
                    Properties.Settings.Default.PermTestScanner = ScannerTypeEnum.Cytenia.ToString();
                else
                    Properties.Settings.Default.Scanner = ScannerTypeEnum.Cytenia.ToString();

                Properties.Settings.Default.Cytenia_FilePath = TxtPath.Text;
                SaveUSBPath();
            }
            else if (RbJetMem.Checked)
            {
                Sdp = new JetMemDataProvider("");
                Properties.Settings.Default.Scanner = ScannerTypeEnum.JetMem.ToString();
                ScanDataType = "S";
            }
            else {
                Sdp = new CalteVikDataProvider("");
                // The power-off choice is written only when CalteVik is the selected model.
                Properties.Settings.Default.CalteVik_AllowAutoPowerOff = ChkPowerOff.Checked;
                Properties.Settings.Default.Scanner = ScannerTypeEnum.CalteVik.ToString();
                ScanDataType = "S";
            }

            // With no port chosen, _cs is left as it was, and the provider created above keeps the
            // port settings it was built with.
            if (CbComport.Text.Length <= 0)
                return;

            // The nested initializer ComPort = { ... } sets properties on the SerialPort that
            // ComportSettings already holds rather than assigning a new one, so that object must
            // exist. Parity and StopBits parse the combo text by enum name: the designer items
            // "None", "Even", "Odd" and "One", "OnePointFive", "Two" match those names, and other
            // text throws.
            _cs = new ComportSettings() {
                ComPort = {
                    BaudRate = Convert.ToInt32(CbBaudRate.Text),
                    PortName = CbComport.Text,
                    Parity = (Parity) Enum.Parse(typeof (Parity), CbParity.Text),
                    DataBits = Convert.ToInt32(CbDataBits.Text),
                    StopBits = (StopBits) Enum.Parse(typeof (StopBits), CbStopBits.Text),
                    Handshake = Handshake.None,
                    ReadBufferSize = 9096,
                    RtsEnable = true,
                    DtrEnable = true
                }};
            // Any exception from this assignment is ignored, and the port keeps its previous
            // threshold.
            try {
                _cs.ComPort.ReceivedBytesThreshold = 1;
            }
            catch {
            }
            
            Sdp.SerialPortSettings = _cs.ComPort;
        }

        private void SaveUSBPath()
        {
            // "P" stores Scanner under PermTestScanner and any other scan type stores it under
            // Scanner; then all user settings are persisted.
            if (ScanDataType.Equals("P"))
                Properties.Settings.Default.PermTestScanner = Scanner;
            else
                Properties.Settings.Default.Scanner = Scanner;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Builds port settings from the combos the same way SetComSettings does, but without the
        /// empty-port check, and it replaces _cs as a side effect.
        /// </summary>
        private SerialPort GetCurrentPortSettings() {

            _cs = new ComportSettings()
            {
                ComPort = {
                    BaudRate = Convert.ToInt32(CbBaudRate.Text),
                    PortName = CbComport.Text,
                    Parity = (Parity) Enum.Parse(typeof (Parity), CbParity.Text),
                    DataBits = Convert.ToInt32(CbDataBits.Text),
                    StopBits = (StopBits) Enum.Parse(typeof (StopBits), CbStopBits.Text),
                    Handshake = Handshake.None,
                    ReadBufferSize = 9096,
                    RtsEnable = true,
                    DtrEnable = true
                }
            };
            try {
                _cs.ComPort.ReceivedBytesThreshold = 1;
            }
            catch {
            }

            return _cs.ComPort;
        }

        /// <summary>
        /// Fills the combos from a fresh provider's port settings. Only the CalteVik branch also
        /// restores the auto power-off box.
        /// </summary>
        private void GetComportSettings() {
            if (RbPermTester.Checked) {
                Sdp = new PermTesterDataProvider("");
            }
            else if(RbPressTuner.Checked)
            {
                Sdp = new PressTunerDataProvider("");
            }
            else if(RbJetMem.Checked)
            {
                Sdp = new JetMemDataProvider("");
            }
            else {
                Sdp = new CalteVikDataProvider("");
                ChkPowerOff.Checked = Properties.Settings.Default.CalteVik_AllowAutoPowerOff;
            }

            // Here ComPort is assigned the provider's own port object, unlike the nested
            // initializers elsewhere that fill an existing one.
            _cs = new ComportSettings() {ComPort = Sdp.SerialPortSettings};
            // Invariant formatting gives plain digits, so 9600 becomes "9600", which
            // Convert.ToInt32 reads back in SetComSettings.
            CbBaudRate.Text = _cs.ComPort.BaudRate.ToString(CultureInfo.InvariantCulture);
            CbComport.Text = _cs.ComPort.PortName;
            // Enum names are written back, matching the designer item texts, so Enum.Parse can
            // read them later.
            CbParity.Text = _cs.ComPort.Parity.ToString();
            CbDataBits.Text = _cs.ComPort.DataBits.ToString(CultureInfo.InvariantCulture);
            CbStopBits.Text = _cs.ComPort.StopBits.ToString();
        }

        private void BtnOkClick(object sender, EventArgs e) {
            // OK writes the current selection once more before closing; the button's DialogResult
            // is OK, while Cancel has no click handler.
            SetComSettings();
            Close();
        }

        /// <summary>
        /// When checked, the provider's defaults are loaded into the combos and then written back
        /// through SetComSettings, so the stored CalteVik settings follow those defaults unless no
        /// port name is shown.
        /// </summary>
        private void RbCalteVikCheckedChanged(object sender, EventArgs e) {
            if (RbCalteVik.Checked) {
                LblScannerType.Text = Properties.Resources.Settings_Moisture_Scans_Only;
                LblScannerType.Top = RbCalteVik.Top;
                Scanner = ScannerTypeEnum.CalteVik.ToString();
                SetSettingsPanel(false);
                GetComportSettings();
                SetComSettings();
            }
            // This runs on uncheck as well, so the power-off option is visible only while CalteVik
            // is selected.
            ChkPowerOff.Visible = RbCalteVik.Checked;
            BtnFindComport.Enabled = true;
        }

        /// <summary>
        /// Same order as CalteVik: the combos are loaded from the provider before SetComSettings,
        /// which sets ScanDataType to "P".
        /// </summary>
        private void RbPermTesterCheckedChanged(object sender, EventArgs e) {
            if (RbPermTester.Checked) {
                LblScannerType.Text = Properties.Resources.Settings_Perm_Scans_Only;
                LblScannerType.Top = RbPermTester.Top;
                Scanner = ScannerTypeEnum.PermTester.ToString();
                SetSettingsPanel(false);
                GetComportSettings();
                SetComSettings();
            }
            // Test is disabled and Find Com Port enabled while this model is selected; unchecking
            // reverses both.
            BtnTest.Enabled = !RbPermTester.Checked;
            BtnFindComport.Enabled = RbPermTester.Checked;
        }

        private void BtnFindComportClick(object sender, EventArgs e)
        {
            // Maps the selected radio to a scanner type for FindComport, with LW and Cytenia
            // mapping to CalteVik.
            ScannerTypeEnum stype;
            if(RbPermTester.Checked)
            {
                stype = ScannerTypeEnum.PermTester;
            }
            else if (RbPressTuner.Checked)
            {
                stype = ScannerTypeEnum.PressTuner;
            }
            else if(RbJetMem.Checked)
            {
                stype = ScannerTypeEnum.JetMem;
            }
            else
            {
                stype = ScannerTypeEnum.CalteVik;
            }
            // The using declaration disposes the dialog when the method ends, after FoundComport
            // has been read.
            using var fc = new FindComport(stype);
            fc.ShowDialog();
            // The list is refreshed first so a port that appeared during the dialog can be matched
            // by SelectedItem.
            GetAvailableComports();
            if (!string.IsNullOrEmpty(fc.FoundComport)) {
                // The green background marks it as found.
                CbComport.SelectedItem = fc.FoundComport;
                // Nothing in this form resets this colour afterwards.
                CbComport.BackColor = Color.SpringGreen;
            }
        }

        private void RbPressTunerCheckedChanged(object sender, EventArgs e) {
            if (RbPressTuner.Checked) {
                LblScannerType.Text = Properties.Resources.Settings_Moisture_Scans_Only;
                LblScannerType.Top = RbPressTuner.Top;
                Scanner = ScannerTypeEnum.PressTuner.ToString();
                // SetComSettings, called two steps below, changes this back to "S" in its
                // PressTuner branch, so the handler ends with "S".
                ScanDataType = "P";
                SetSettingsPanel(false);
                // Here, unlike the CalteVik handler, settings are written before the combos are
                // reloaded from a new provider.
                SetComSettings();
                GetComportSettings();
            }
            // Test stays disabled and Find Com Port enabled whether this radio was checked or
            // unchecked.
            BtnTest.Enabled = false;
            BtnFindComport.Enabled = true;
        }

        private void RbJetMemCheckedChanged(object sender, EventArgs e) {
            if (RbJetMem.Checked) {
                LblScannerType.Text = Properties.Resources.Settings_Moisture_Scans_Only;
                LblScannerType.Top = RbJetMem.Top;
                Scanner = ScannerTypeEnum.JetMem.ToString();
                SetSettingsPanel(false);
                // SetComSettings reads the combos as the previous model left them, and
                // GetComportSettings then replaces Sdp and _cs with a fresh JetMem provider's
                // settings.
                SetComSettings();
                GetComportSettings();
            }
            BtnTest.Enabled = false;
            BtnFindComport.Enabled = true;
        }

        private void BtnVersionsClick(object sender, EventArgs e) {
            // Shown modally, so the method returns only when the window closes.
            var f = new FileVersions();
            f.ShowDialog();
        }

        /// <summary>
        /// On check, loads the stored LW path, shows the USB panel and stores the choice. On
        /// uncheck, keeps the edited path under the LW setting and saves it, so the path is there
        /// the next time LW is selected.
        /// </summary>
        private void RbLWPermTesterCheckedChanged(object sender, EventArgs e)
        {
            if(RbLWPermTester.Checked)
            {
                LblScannerType.Text = Properties.Resources.Settings_Perm_Scans_Only;
                LblScannerType.Top = RbLWPermTester.Top;
                Scanner = ScannerTypeEnum.LWPermTester.ToString();
                TxtPath.Text = Properties.Settings.Default.LWPressTuner_FilePath;
                SetSettingsPanel(true);
                SetComSettings();
            }
            else
            {
                Properties.Settings.Default.LWPressTuner_FilePath = TxtPath.Text;
                SaveUSBPath();
            }
            // Both serial buttons stay disabled whether this radio was checked or unchecked.
            BtnTest.Enabled = false;
            BtnFindComport.Enabled = false;
        }

        /// <summary>
        /// The two panels share one spot, so exactly one is shown; HighLightUSBPath runs after the
        /// visibility change because it tests GpUSBSettings.Visible.
        /// </summary>
        private void SetSettingsPanel(bool flag)
        {
            GpUSBSettings.Visible = flag;
            GpSettings.Visible = !flag;
            HighLightUSBPath(TxtPath.Text);
        }

        private void BtnFindClick(object sender, EventArgs e)
        {
            // A TextBox stores null as "", so a null or empty drive letter both give length 0 and
            // the warning below.
            TxtPath.Text = FindUSBPath();
            if(TxtPath.Text.Length == 0)
            {
                MessageBox.Show(this, Properties.Resources.PathSelector_BtnFindClick_Can_Not_Find_USB_File_Path, Properties.Resources.PathSelector_BtnFindClick_USB_File_Path_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            HighLightUSBPath(TxtPath.Text);
        }

        private string FindUSBPath()
        {
            // Sdp is the provider from the last selection; for LW and Cytenia that is the provider
            // SetComSettings built when the radio was checked.
            return Sdp.DriveLetter();
        }

        /// <summary>
        /// Clears the highlight, then, only for a non-empty path with the USB panel showing, copies
        /// the path into the box, marks it green if the folder exists and lists the matching files
        /// in the box's tooltip.
        /// </summary>
        private void HighLightUSBPath(string usbPath)
        {
            highlighter1.SetHighlightColor(TxtPath, DevComponents.DotNetBar.Validator.eHighlightColor.None);
            var ti = new DevComponents.DotNetBar.SuperTooltipInfo();
            // Visible reads false while any parent, the form included, is hidden, so during
            // construction this branch is skipped.
            if (usbPath.Length > 0 && GpUSBSettings.Visible)
            {
                TxtPath.Text = usbPath;
                if(System.IO.Directory.Exists(TxtPath.Text))
                {
                    highlighter1.SetHighlightColor(TxtPath, DevComponents.DotNetBar.Validator.eHighlightColor.Green);
                }
                ti.HeaderVisible = true;
                ti.HeaderText = Properties.Resources.Settings_HighLightUSBPath_Scan_Files;
                ti.FooterVisible = false;
                try
                {
                    // Each ';'-separated type gives a pattern: ".HUM;.mdr" gives "*.HUM" and
                    // "*.mdr". A null DefaultFileType, which is set only for LW and Cytenia, gives
                    // "*" and lists every file.
                    foreach (var fileType in (DefaultFileType ?? "").Split(';'))
                    {
                        // GetFiles throws when the folder is missing or unreadable; the catch logs
                        // the error without showing it, and the tooltip keeps any files listed
                        // before the failure.
                        foreach (var file in System.IO.Directory.GetFiles(usbPath, "*" + fileType))
                        {
                            ti.BodyText += file + "\n";
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorLoggerLib.ErrorLogger.DisplayError = false;
                    ErrorLoggerLib.ErrorLogger.LogErrorToFile(ex.ToString());
                }
            }
            else
            {
                // With no path or a hidden USB panel, null is passed to SetSuperTooltip in place
                // of tooltip info.
                ti = null;
            }
            superTooltip1.SetSuperTooltip(TxtPath, ti);
        }

        private void BtnSelectClick(object sender, EventArgs e)
        {
            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.Desktop;

            var exists = false;
            try
            {
                // Directory.Exists returns false for a null or empty path, so the models without a
                // stored path reach the dialog with an empty start folder.
                exists = System.IO.Directory.Exists(DefaultFilePath);
            }
            catch (Exception)
            {
                exists = false;
            }

            if (!exists)
                DefaultFilePath = "";

            folderBrowserDialog1.SelectedPath = DefaultFilePath;
            folderBrowserDialog1.ShowNewFolderButton = false;
            // On Cancel, SelectedPath stays as preset, so the start folder is highlighted again;
            // an empty one leaves TxtPath unchanged.
            folderBrowserDialog1.ShowDialog();
            HighLightUSBPath(folderBrowserDialog1.SelectedPath);
        }

        private void TxtPathLeave(object sender, EventArgs e)
        {
            // Re-checks a typed path when focus leaves the box, updating the highlight and the
            // file list.
            HighLightUSBPath(TxtPath.Text);
        }

        /// <summary>
        /// Same flow as LW, but it uses the Cytenia path setting and a label that allows both scan
        /// types.
        /// </summary>
        private void RbCyteniaCheckedChanged(object sender, EventArgs e)
        {
            if(RbCytenia.Checked)
            {
                LblScannerType.Text = Properties.Resources.Settings_Moisture_Or_Perm_Scans;
                LblScannerType.Top = RbCytenia.Top;
                Scanner = ScannerTypeEnum.Cytenia.ToString();
                TxtPath.Text = Properties.Settings.Default.Cytenia_FilePath;
                SetSettingsPanel(true);
                SetComSettings();
            }
            else
            {
                Properties.Settings.Default.Cytenia_FilePath = TxtPath.Text;
                SaveUSBPath();
            }
            BtnTest.Enabled = false;
            BtnFindComport.Enabled = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// RbCalteVik and ChkPowerOff start checked and the other five model radios start
        /// unchecked. CbComport is a fixed drop-down list, while the other combos accept typed
        /// text, and CbBaudRate offers only "9600".
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(ScanSettings));
            mainWizardPanel1 = new Panel();
            panelEx1 = new DevComponents.DotNetBar.PanelEx();
            BtnOK = new DevComponents.DotNetBar.ButtonX();
            BtnCancel = new DevComponents.DotNetBar.ButtonX();
            BtnTest = new DevComponents.DotNetBar.ButtonX();
            BtnFindComport = new DevComponents.DotNetBar.ButtonX();
            BtnVersions = new DevComponents.DotNetBar.ButtonX();
            panelEx5 = new DevComponents.DotNetBar.PanelEx();
            GpUSBSettings = new DevComponents.DotNetBar.Controls.GroupPanel();
            BtnSelect = new Button();
            BtnFind = new Button();
            TxtPath = new TextBox();
            LblUSBPath = new Label();
            EbRawData = new RichTextBox();
            labelX7 = new DevComponents.DotNetBar.LabelX();
            GpSettings = new DevComponents.DotNetBar.Controls.GroupPanel();
            labelX5 = new DevComponents.DotNetBar.LabelX();
            CbStopBits = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            one = new DevComponents.Editors.ComboItem();
            onepointfive = new DevComponents.Editors.ComboItem();
            two = new DevComponents.Editors.ComboItem();
            labelX4 = new DevComponents.DotNetBar.LabelX();
            CbDataBits = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            bit5 = new DevComponents.Editors.ComboItem();
            bit6 = new DevComponents.Editors.ComboItem();
            bit7 = new DevComponents.Editors.ComboItem();
            bit8 = new DevComponents.Editors.ComboItem();
            labelX3 = new DevComponents.DotNetBar.LabelX();
            CbParity = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            None = new DevComponents.Editors.ComboItem();
            Even = new DevComponents.Editors.ComboItem();
            Odd = new DevComponents.Editors.ComboItem();
            labelX2 = new DevComponents.DotNetBar.LabelX();
            CbBaudRate = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            comboItem1 = new DevComponents.Editors.ComboItem();
            labelX1 = new DevComponents.DotNetBar.LabelX();
            CbComport = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            LblScannerType = new Label();
            RbCytenia = new DevComponents.DotNetBar.Controls.CheckBoxX();
            RbLWPermTester = new DevComponents.DotNetBar.Controls.CheckBoxX();
            RbCalteVik = new DevComponents.DotNetBar.Controls.CheckBoxX();
            ChkPowerOff = new DevComponents.DotNetBar.Controls.CheckBoxX();
            RbJetMem = new DevComponents.DotNetBar.Controls.CheckBoxX();
            RbPressTuner = new DevComponents.DotNetBar.Controls.CheckBoxX();
            RbPermTester = new DevComponents.DotNetBar.Controls.CheckBoxX();
            panelEx2 = new DevComponents.DotNetBar.PanelEx();
            labelX6 = new DevComponents.DotNetBar.LabelX();
            folderBrowserDialog1 = new FolderBrowserDialog();
            highlighter1 = new DevComponents.DotNetBar.Validator.Highlighter();
            superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            mainWizardPanel1.SuspendLayout();
            panelEx1.SuspendLayout();
            panelEx5.SuspendLayout();
            GpUSBSettings.SuspendLayout();
            GpSettings.SuspendLayout();
            groupPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // mainWizardPanel1
            // 
            mainWizardPanel1.Controls.Add(panelEx1);
            mainWizardPanel1.Controls.Add(panelEx5);
            mainWizardPanel1.Dock = DockStyle.Fill;
            mainWizardPanel1.Location = new Point(0, 0);
            mainWizardPanel1.Name = "mainWizardPanel1";
            mainWizardPanel1.Size = new Size(672, 377);
            mainWizardPanel1.TabIndex = 3;
            // 
            // panelEx1
            // 
            panelEx1.CanvasColor = SystemColors.Control;
            panelEx1.Controls.Add(BtnOK);
            panelEx1.Controls.Add(BtnCancel);
            panelEx1.Controls.Add(BtnTest);
            panelEx1.Controls.Add(BtnFindComport);
            panelEx1.Controls.Add(BtnVersions);
            panelEx1.Dock = DockStyle.Bottom;
            panelEx1.Font = new Font("Verdana", 12.75f, FontStyle.Bold);
            panelEx1.Location = new Point(0, 345);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new Size(672, 32);
            panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelEx1.Style.Font = new Font("Verdana", 12.75f, FontStyle.Bold);
            panelEx1.Style.ForeColor.Color = Color.White;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.Style.LineAlignment = StringAlignment.Near;
            panelEx1.TabIndex = 38;
            // 
            // BtnOK
            // 
            BtnOK.AccessibleRole = AccessibleRole.PushButton;
            BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnOK.BackColor = Color.LightSkyBlue;
            BtnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Font = new Font("Microsoft Sans Serif", 8.25f);
            BtnOK.Location = new Point(16, 4);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(76, 22);
            BtnOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BtnOK.TabIndex = 4;
            BtnOK.Text = "OK";
            BtnOK.Click += BtnOkClick;
            // 
            // BtnCancel
            // 
            BtnCancel.AccessibleRole = AccessibleRole.PushButton;
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnCancel.BackColor = Color.LightSkyBlue;
            BtnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Font = new Font("Microsoft Sans Serif", 8.25f);
            BtnCancel.Location = new Point(109, 4);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(76, 22);
            BtnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BtnCancel.TabIndex = 3;
            BtnCancel.Text = "Cancel";
            // 
            // BtnTest
            // 
            BtnTest.AccessibleRole = AccessibleRole.PushButton;
            BtnTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnTest.BackColor = Color.LightSkyBlue;
            BtnTest.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            BtnTest.Font = new Font("Microsoft Sans Serif", 8.25f);
            BtnTest.Location = new Point(542, 3);
            BtnTest.Name = "BtnTest";
            BtnTest.Size = new Size(108, 23);
            BtnTest.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BtnTest.TabIndex = 2;
            BtnTest.Text = "Test Connection";
            BtnTest.Click += ButTestClick;
            // 
            // BtnFindComport
            // 
            BtnFindComport.AccessibleRole = AccessibleRole.PushButton;
            BtnFindComport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnFindComport.BackColor = Color.LightSkyBlue;
            BtnFindComport.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            BtnFindComport.Font = new Font("Microsoft Sans Serif", 8.25f);
            BtnFindComport.Location = new Point(211, 4);
            BtnFindComport.Name = "BtnFindComport";
            BtnFindComport.Size = new Size(94, 22);
            BtnFindComport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BtnFindComport.TabIndex = 1;
            BtnFindComport.Text = "Find Com Port";
            BtnFindComport.Click += BtnFindComportClick;
            // 
            // BtnVersions
            // 
            BtnVersions.AccessibleRole = AccessibleRole.PushButton;
            BtnVersions.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnVersions.BackColor = Color.LightSkyBlue;
            BtnVersions.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            BtnVersions.Font = new Font("Microsoft Sans Serif", 8.25f);
            BtnVersions.Location = new Point(328, 4);
            BtnVersions.Name = "BtnVersions";
            BtnVersions.Size = new Size(111, 22);
            BtnVersions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            BtnVersions.TabIndex = 0;
            BtnVersions.Text = "File Versions";
            BtnVersions.Click += BtnVersionsClick;
            // 
            // panelEx5
            // 
            panelEx5.CanvasColor = SystemColors.Control;
            panelEx5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            panelEx5.Controls.Add(GpUSBSettings);
            panelEx5.Controls.Add(EbRawData);
            panelEx5.Controls.Add(labelX7);
            panelEx5.Controls.Add(GpSettings);
            panelEx5.Controls.Add(groupPanel1);
            panelEx5.Controls.Add(panelEx2);
            panelEx5.Dock = DockStyle.Fill;
            panelEx5.Location = new Point(0, 0);
            panelEx5.Name = "panelEx5";
            panelEx5.Size = new Size(672, 377);
            panelEx5.Style.Alignment = StringAlignment.Center;
            panelEx5.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx5.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelEx5.Style.GradientAngle = 90;
            panelEx5.TabIndex = 38;
            // 
            // GpUSBSettings
            // 
            GpUSBSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            GpUSBSettings.BackColor = Color.White;
            GpUSBSettings.CanvasColor = SystemColors.Control;
            GpUSBSettings.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            GpUSBSettings.Controls.Add(BtnSelect);
            GpUSBSettings.Controls.Add(BtnFind);
            GpUSBSettings.Controls.Add(TxtPath);
            GpUSBSettings.Controls.Add(LblUSBPath);
            GpUSBSettings.Location = new Point(160, 218);
            GpUSBSettings.Name = "GpUSBSettings";
            GpUSBSettings.Size = new Size(490, 82);
            GpUSBSettings.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            GpUSBSettings.Style.BackColorGradientAngle = 90;
            GpUSBSettings.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            GpUSBSettings.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpUSBSettings.Style.BorderBottomWidth = 1;
            GpUSBSettings.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            GpUSBSettings.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpUSBSettings.Style.BorderLeftWidth = 1;
            GpUSBSettings.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpUSBSettings.Style.BorderRightWidth = 1;
            GpUSBSettings.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpUSBSettings.Style.BorderTopWidth = 1;
            GpUSBSettings.Style.CornerDiameter = 4;
            GpUSBSettings.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            GpUSBSettings.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            GpUSBSettings.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            GpUSBSettings.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            GpUSBSettings.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            GpUSBSettings.TabIndex = 40;
            GpUSBSettings.Text = "Settings";
            // 
            // BtnSelect
            // 
            BtnSelect.BackColor = Color.LightSkyBlue;
            BtnSelect.FlatStyle = FlatStyle.Flat;
            BtnSelect.Location = new Point(246, 33);
            BtnSelect.Name = "BtnSelect";
            BtnSelect.Size = new Size(105, 23);
            superTooltip1.SetSuperTooltip(BtnSelect, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "Manually Select File Path", null, null, DevComponents.DotNetBar.eTooltipColor.System, false, false, new Size(0, 0)));
            BtnSelect.TabIndex = 5;
            BtnSelect.Text = "Select USB Path";
            BtnSelect.UseVisualStyleBackColor = false;
            BtnSelect.Click += BtnSelectClick;
            // 
            // BtnFind
            // 
            BtnFind.BackColor = Color.LightSkyBlue;
            BtnFind.FlatStyle = FlatStyle.Flat;
            BtnFind.Location = new Point(137, 33);
            BtnFind.Name = "BtnFind";
            BtnFind.Size = new Size(103, 23);
            superTooltip1.SetSuperTooltip(BtnFind, new DevComponents.DotNetBar.SuperTooltipInfo("", "", "Let System Find The USB Directory", null, null, DevComponents.DotNetBar.eTooltipColor.Default, false, false, new Size(208, 19)));
            BtnFind.TabIndex = 4;
            BtnFind.Text = "Find USB Path";
            BtnFind.UseVisualStyleBackColor = false;
            BtnFind.Click += BtnFindClick;
            // 
            // TxtPath
            // 
            TxtPath.Location = new Point(137, 3);
            TxtPath.Name = "TxtPath";
            TxtPath.Size = new Size(333, 20);
            TxtPath.TabIndex = 3;
            TxtPath.Leave += TxtPathLeave;
            // 
            // LblUSBPath
            // 
            LblUSBPath.AutoSize = true;
            LblUSBPath.BackColor = Color.Transparent;
            LblUSBPath.Location = new Point(10, 3);
            LblUSBPath.Name = "LblUSBPath";
            LblUSBPath.Size = new Size(100, 13);
            LblUSBPath.TabIndex = 2;
            LblUSBPath.Text = "Scanner USB Path:";
            // 
            // EbRawData
            // 
            EbRawData.Location = new Point(7, 188);
            EbRawData.Name = "EbRawData";
            EbRawData.ReadOnly = true;
            EbRawData.Size = new Size(157, 75);
            EbRawData.TabIndex = 41;
            EbRawData.Text = "";
            // 
            // labelX7
            // 
            labelX7.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            labelX7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX7.Location = new Point(7, 60);
            labelX7.Name = "labelX7";
            labelX7.Size = new Size(160, 185);
            labelX7.TabIndex = 40;
            labelX7.Text = "Place your image here";
            labelX7.TextAlignment = StringAlignment.Center;
            // 
            // GpSettings
            // 
            GpSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            GpSettings.BackColor = Color.White;
            GpSettings.CanvasColor = SystemColors.Control;
            GpSettings.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            GpSettings.Controls.Add(labelX5);
            GpSettings.Controls.Add(CbStopBits);
            GpSettings.Controls.Add(labelX4);
            GpSettings.Controls.Add(CbDataBits);
            GpSettings.Controls.Add(labelX3);
            GpSettings.Controls.Add(CbParity);
            GpSettings.Controls.Add(labelX2);
            GpSettings.Controls.Add(CbBaudRate);
            GpSettings.Controls.Add(labelX1);
            GpSettings.Controls.Add(CbComport);
            GpSettings.Location = new Point(173, 253);
            GpSettings.Name = "GpSettings";
            GpSettings.Size = new Size(490, 82);
            GpSettings.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            GpSettings.Style.BackColorGradientAngle = 90;
            GpSettings.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            GpSettings.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpSettings.Style.BorderBottomWidth = 1;
            GpSettings.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            GpSettings.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpSettings.Style.BorderLeftWidth = 1;
            GpSettings.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpSettings.Style.BorderRightWidth = 1;
            GpSettings.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            GpSettings.Style.BorderTopWidth = 1;
            GpSettings.Style.CornerDiameter = 4;
            GpSettings.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            GpSettings.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            GpSettings.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            GpSettings.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            GpSettings.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            GpSettings.TabIndex = 39;
            GpSettings.Text = "Settings";
            // 
            // labelX5
            // 
            labelX5.BackColor = Color.Transparent;
            labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            labelX5.Location = new Point(393, 10);
            labelX5.Name = "labelX5";
            labelX5.Size = new Size(83, 18);
            labelX5.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            labelX5.TabIndex = 9;
            labelX5.Text = "Stop Bits";
            labelX5.TextAlignment = StringAlignment.Center;
            labelX5.TextLineAlignment = StringAlignment.Near;
            // 
            // CbStopBits
            // 
            CbStopBits.DisplayMember = "Text";
            CbStopBits.DrawMode = DrawMode.OwnerDrawFixed;
            CbStopBits.FormattingEnabled = true;
            CbStopBits.ItemHeight = 14;
            CbStopBits.Items.AddRange(new object[] { one, onepointfive, two });
            CbStopBits.Location = new Point(391, 34);
            CbStopBits.Name = "CbStopBits";
            CbStopBits.Size = new Size(83, 20);
            CbStopBits.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            CbStopBits.TabIndex = 8;
            one.Text = "One";
            onepointfive.Text = "OnePointFive";
            two.Text = "Two";
            // 
            // labelX4
            // 
            labelX4.BackColor = Color.Transparent;
            labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            labelX4.Location = new Point(297, 11);
            labelX4.Name = "labelX4";
            labelX4.Size = new Size(83, 18);
            labelX4.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            labelX4.TabIndex = 7;
            labelX4.Text = "Data Bits";
            labelX4.TextAlignment = StringAlignment.Center;
            labelX4.TextLineAlignment = StringAlignment.Near;
            // 
            // CbDataBits
            // 
            CbDataBits.DisplayMember = "Text";
            CbDataBits.DrawMode = DrawMode.OwnerDrawFixed;
            CbDataBits.FormattingEnabled = true;
            CbDataBits.ItemHeight = 14;
            CbDataBits.Items.AddRange(new object[] { bit5, bit6, bit7, bit8 });
            CbDataBits.Location = new Point(295, 35);
            CbDataBits.Name = "CbDataBits";
            CbDataBits.Size = new Size(83, 20);
            CbDataBits.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            CbDataBits.TabIndex = 6;
            bit5.Text = "5";
            bit6.Text = "6";
            bit7.Text = "7";
            bit8.Text = "8";
            // 
            // labelX3
            // 
            labelX3.BackColor = Color.Transparent;
            labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            labelX3.Location = new Point(202, 11);
            labelX3.Name = "labelX3";
            labelX3.Size = new Size(83, 18);
            labelX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            labelX3.TabIndex = 5;
            labelX3.Text = "Parity";
            labelX3.TextAlignment = StringAlignment.Center;
            labelX3.TextLineAlignment = StringAlignment.Near;
            // 
            // CbParity
            // 
            CbParity.DisplayMember = "Text";
            CbParity.DrawMode = DrawMode.OwnerDrawFixed;
            CbParity.FormattingEnabled = true;
            CbParity.ItemHeight = 14;
            CbParity.Items.AddRange(new object[] { None, Even, Odd });
            CbParity.Location = new Point(200, 35);
            CbParity.Name = "CbParity";
            CbParity.Size = new Size(83, 20);
            CbParity.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            CbParity.TabIndex = 4;
            None.Text = "None";
            Even.Text = "Even";
            Odd.Text = "Odd";
            // 
            // labelX2
            // 
            labelX2.BackColor = Color.Transparent;
            labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            labelX2.Location = new Point(103, 10);
            labelX2.Name = "labelX2";
            labelX2.Size = new Size(83, 18);
            labelX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            labelX2.TabIndex = 3;
            labelX2.Text = "Baud Rate";
            labelX2.TextAlignment = StringAlignment.Center;
            labelX2.TextLineAlignment = StringAlignment.Near;
            // 
            // CbBaudRate
            // 
            CbBaudRate.DisplayMember = "Text";
            CbBaudRate.DrawMode = DrawMode.OwnerDrawFixed;
            CbBaudRate.FormattingEnabled = true;
            CbBaudRate.ItemHeight = 14;
            CbBaudRate.Items.AddRange(new object[] { comboItem1 });
            CbBaudRate.Location = new Point(100, 34);
            CbBaudRate.Name = "CbBaudRate";
            CbBaudRate.Size = new Size(83, 20);
            CbBaudRate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            CbBaudRate.TabIndex = 2;
            comboItem1.Text = "9600";
            // 
            // labelX1
            // 
            labelX1.BackColor = Color.Transparent;
            labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            labelX1.Location = new Point(13, 10);
            labelX1.Name = "labelX1";
            labelX1.Size = new Size(68, 16);
            labelX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            labelX1.TabIndex = 1;
            labelX1.Text = "Com Port";
            labelX1.TextAlignment = StringAlignment.Center;
            labelX1.TextLineAlignment = StringAlignment.Near;
            // 
            // CbComport
            // 
            CbComport.DisplayMember = "Text";
            CbComport.DrawMode = DrawMode.OwnerDrawFixed;
            CbComport.DropDownStyle = ComboBoxStyle.DropDownList;
            CbComport.FormattingEnabled = true;
            CbComport.ItemHeight = 14;
            CbComport.Location = new Point(11, 34);
            CbComport.Name = "CbComport";
            CbComport.Size = new Size(83, 20);
            CbComport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            CbComport.TabIndex = 0;
            // 
            // groupPanel1
            // 
            groupPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupPanel1.BackColor = Color.White;
            groupPanel1.CanvasColor = SystemColors.Control;
            groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            groupPanel1.Controls.Add(LblScannerType);
            groupPanel1.Controls.Add(RbCytenia);
            groupPanel1.Controls.Add(RbLWPermTester);
            groupPanel1.Controls.Add(RbCalteVik);
            groupPanel1.Controls.Add(ChkPowerOff);
            groupPanel1.Controls.Add(RbJetMem);
            groupPanel1.Controls.Add(RbPressTuner);
            groupPanel1.Controls.Add(RbPermTester);
            groupPanel1.Location = new Point(173, 38);
            groupPanel1.Name = "groupPanel1";
            groupPanel1.Size = new Size(487, 210);
            groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            groupPanel1.Style.BackColorGradientAngle = 90;
            groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderBottomWidth = 1;
            groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderLeftWidth = 1;
            groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderRightWidth = 1;
            groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            groupPanel1.Style.BorderTopWidth = 1;
            groupPanel1.Style.CornerDiameter = 4;
            groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            groupPanel1.TabIndex = 38;
            groupPanel1.Text = "Scanner";
            // 
            // LblScannerType
            // 
            LblScannerType.AutoSize = true;
            LblScannerType.BackColor = Color.ForestGreen;
            LblScannerType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            LblScannerType.ForeColor = Color.White;
            LblScannerType.Location = new Point(176, 4);
            LblScannerType.Name = "LblScannerType";
            LblScannerType.Size = new Size(123, 13);
            LblScannerType.TabIndex = 6;
            LblScannerType.Text = "Moisture Scans Only";
            // 
            // RbCytenia
            // 
            RbCytenia.BackColor = Color.Transparent;
            RbCytenia.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbCytenia.BackgroundStyle.PaddingBottom = 5;
            RbCytenia.CheckBoxImageChecked = (Image)resources.GetObject("RbCytenia.CheckBoxImageChecked");
            RbCytenia.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbCytenia.Location = new Point(13, 94);
            RbCytenia.Name = "RbCytenia";
            RbCytenia.Size = new Size(144, 24);
            RbCytenia.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbCytenia.TabIndex = 3;
            RbCytenia.Text = "Cytenia";
            RbCytenia.CheckedChanged += RbCyteniaCheckedChanged;
            // 
            // RbLWPermTester
            // 
            RbLWPermTester.BackColor = Color.Transparent;
            RbLWPermTester.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbLWPermTester.BackgroundStyle.PaddingBottom = 5;
            RbLWPermTester.CheckBoxImageChecked = (Image)resources.GetObject("RbLWPermTester.CheckBoxImageChecked");
            RbLWPermTester.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbLWPermTester.Location = new Point(13, 154);
            RbLWPermTester.Name = "RbLWPermTester";
            RbLWPermTester.Size = new Size(144, 24);
            RbLWPermTester.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbLWPermTester.TabIndex = 1;
            RbLWPermTester.Text = "LW Perm Tester (New)";
            RbLWPermTester.CheckedChanged += RbLWPermTesterCheckedChanged;
            // 
            // RbCalteVik
            // 
            RbCalteVik.BackColor = Color.Transparent;
            RbCalteVik.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbCalteVik.BackgroundStyle.PaddingBottom = 5;
            RbCalteVik.CheckBoxImageChecked = Properties.Resources.GreenLight;
            RbCalteVik.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbCalteVik.Checked = true;
            RbCalteVik.CheckState = CheckState.Checked;
            RbCalteVik.CheckValue = "Y";
            RbCalteVik.Location = new Point(13, 4);
            RbCalteVik.Name = "RbCalteVik";
            RbCalteVik.Size = new Size(144, 24);
            RbCalteVik.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbCalteVik.TabIndex = 0;
            RbCalteVik.Text = "CalteVik";
            RbCalteVik.CheckedChanged += RbCalteVikCheckedChanged;
            // 
            // ChkPowerOff
            // 
            ChkPowerOff.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            ChkPowerOff.BackgroundStyle.PaddingBottom = 5;
            ChkPowerOff.CheckBoxImageChecked = Properties.Resources.CheckMark;
            ChkPowerOff.Checked = true;
            ChkPowerOff.CheckState = CheckState.Checked;
            ChkPowerOff.CheckValue = "Y";
            ChkPowerOff.Location = new Point(319, 3);
            ChkPowerOff.Name = "ChkPowerOff";
            ChkPowerOff.Size = new Size(137, 19);
            ChkPowerOff.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            ChkPowerOff.TabIndex = 4;
            ChkPowerOff.Text = "Allow Auto Power Off";
            // 
            // RbJetMem
            // 
            RbJetMem.BackColor = Color.Transparent;
            RbJetMem.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbJetMem.BackgroundStyle.PaddingBottom = 5;
            RbJetMem.CheckBoxImageChecked = (Image)resources.GetObject("RbJetMem.CheckBoxImageChecked");
            RbJetMem.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbJetMem.Location = new Point(13, 64);
            RbJetMem.Name = "RbJetMem";
            RbJetMem.Size = new Size(144, 24);
            RbJetMem.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbJetMem.TabIndex = 5;
            RbJetMem.Text = "Jet Mem";
            RbJetMem.CheckedChanged += RbJetMemCheckedChanged;
            // 
            // RbPressTuner
            // 
            RbPressTuner.BackColor = Color.Transparent;
            RbPressTuner.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbPressTuner.BackgroundStyle.PaddingBottom = 5;
            RbPressTuner.CheckBoxImageChecked = (Image)resources.GetObject("RbPressTuner.CheckBoxImageChecked");
            RbPressTuner.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbPressTuner.Location = new Point(13, 34);
            RbPressTuner.Name = "RbPressTuner";
            RbPressTuner.Size = new Size(144, 24);
            RbPressTuner.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbPressTuner.TabIndex = 4;
            RbPressTuner.Text = "Press Tuner";
            RbPressTuner.CheckedChanged += RbPressTunerCheckedChanged;
            // 
            // RbPermTester
            // 
            RbPermTester.BackColor = Color.Transparent;
            RbPermTester.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            RbPermTester.BackgroundStyle.PaddingBottom = 5;
            RbPermTester.CheckBoxImageChecked = Properties.Resources.GreenLight;
            RbPermTester.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            RbPermTester.Location = new Point(13, 124);
            RbPermTester.Name = "RbPermTester";
            RbPermTester.Size = new Size(144, 24);
            RbPermTester.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            RbPermTester.TabIndex = 2;
            RbPermTester.Text = "LW Perm Tester (Old)";
            RbPermTester.CheckedChanged += RbPermTesterCheckedChanged;
            // 
            // panelEx2
            // 
            panelEx2.CanvasColor = SystemColors.Control;
            panelEx2.Dock = DockStyle.Top;
            panelEx2.Font = new Font("Verdana", 12.75f, FontStyle.Bold);
            panelEx2.Location = new Point(0, 0);
            panelEx2.Name = "panelEx2";
            panelEx2.Size = new Size(672, 32);
            panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelEx2.Style.Font = new Font("Verdana", 12.75f, FontStyle.Bold);
            panelEx2.Style.ForeColor.Color = Color.White;
            panelEx2.Style.GradientAngle = 90;
            panelEx2.Style.LineAlignment = StringAlignment.Near;
            panelEx2.TabIndex = 37;
            panelEx2.Text = "Scanner Settings";
            // 
            // labelX6
            // 
            labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX6.Location = new Point(0, 0);
            labelX6.Name = "labelX6";
            labelX6.Size = new Size(0, 0);
            labelX6.TabIndex = 0;
            labelX6.Text = "labelX6";
            // 
            // folderBrowserDialog1
            // 
            folderBrowserDialog1.SelectedPath = "C:\\";
            folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // highlighter1
            // 
            highlighter1.ContainerControl = this;
            highlighter1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // superTooltip1
            // 
            superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // ScanSettings
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(672, 377);
            Controls.Add(mainWizardPanel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Settings";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            mainWizardPanel1.ResumeLayout(false);
            panelEx1.ResumeLayout(false);
            panelEx5.ResumeLayout(false);
            GpUSBSettings.ResumeLayout(false);
            GpUSBSettings.PerformLayout();
            GpSettings.ResumeLayout(false);
            groupPanel1.ResumeLayout(false);
            groupPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
