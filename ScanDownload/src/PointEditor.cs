using System.Windows.Forms;
using ScanDownload.Properties;

namespace ScanDownload
{
    /// <summary>
    /// Edits the value of one point of a graph. The text is returned as typed; the caller
    /// converts it.
    /// </summary>
    public partial class PointEditor : Form
    {
        public PointEditor()
        {
            InitializeComponent();
            btnOk.Text = Strings.Accept;
            btnCancel.Text = Strings.Cancel;
        }

        public string PointValue
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }
    }
}
