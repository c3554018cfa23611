/*
 * Fills the dialog's list with one row per .dll and .exe file in the running assembly's folder,
 * showing file name and file version.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ScanDownload.Properties;

namespace ScanDownload
{
    /// <summary>
    /// Lists the file versions of the .dll and .exe files in the program's folder.
    /// </summary>
    public partial class FileVersions : Form
    {
        public FileVersions()
        {
            InitializeComponent();
            btnClose.Text = Strings.Close;
            // The folder is the one holding the running assembly, not the current working
            // directory.
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // DLL files are listed before EXE files.
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                lvVersions.Items.Add(new ListViewItem(new[]
                {
                    Path.GetFileName(file), FileVersionInfo.GetVersionInfo(file).FileVersion
                }));
            }
        }
    }
}
