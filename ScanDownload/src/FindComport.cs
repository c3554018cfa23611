using System;
using System.Linq;
using System.Windows.Forms;
using ScanDownload.DataTier;
using ScanDownload.Enums;
using ScanDownload.Events;
using ScanDownload.Properties;

namespace ScanDownload
{
    /// <summary>
    /// Opens every serial port with the settings of the chosen scanner and waits for the scanner
    /// to send something. The first port that delivers text becomes FoundComport and the dialog
    /// closes with OK.
    /// </summary>
    public partial class FindComport : Form
    {
        private readonly DataProviderFactory _provider;

        public FindComport(ScannerTypeEnum scannerType)
        {
            InitializeComponent();
            btnClose.Text = Strings.Close;
            switch (scannerType)
            {
                case ScannerTypeEnum.PermTester:
                    _provider = new PermTesterDataProvider(Settings.Default.DataPath);
                    break;
                case ScannerTypeEnum.PressTuner:
                    _provider = new PressTunerDataProvider(Settings.Default.DataPath);
                    break;
                case ScannerTypeEnum.JetMem:
                    _provider = new JetMemDataProvider(Settings.Default.DataPath);
                    break;
                default:
                    _provider = new CalteVikDataProvider(Settings.Default.DataPath);
                    break;
            }
            _provider.Message += ProviderMessage;
            _provider.TestPortData += ProviderTestPortData;
        }

        public string FoundComport { get; private set; }

        private void FindComportShown(object sender, EventArgs e)
        {
            lstMessages.Items.Add(Strings.WaitingForData);
            _provider.FindComportProcess();
            tmrPoll.Start();
        }

        private void ProviderMessage(string message)
        {
            lstMessages.Items.Add(message);
        }

        /// <summary>
        /// Raised on the serial port's thread when DataReceived fires, or on this thread by the
        /// poll.
        /// </summary>
        private void ProviderTestPortData(PortEventArgs portData)
        {
            Invoke((MethodInvoker)(() =>
            {
                FoundComport = _provider.TestComPort;
                lstMessages.Items.Add(portData.Message);
                DialogResult = DialogResult.OK;
            }));
        }

        /// <summary>
        /// Mono never raises SerialPort.DataReceived, so the opened ports are also read here.
        /// </summary>
        private void TmrPollTick(object sender, EventArgs e)
        {
            foreach (var cs in _provider.OpenedPorts.Where(p => p.ComPort.IsOpen && p.ComPort.BytesToRead > 0).ToList())
            {
                if (FoundComport != null) return;
                _provider.SerialPortDataReceived(cs.ComPort, null);
            }
        }

        private void FindComportFormClosed(object sender, FormClosedEventArgs e)
        {
            tmrPoll.Stop();
            _provider.CloseAllOpenPorts();
        }
    }
}
