using System;
using System.IO;
using System.Windows.Forms;
using MPT3Configurator.Updates;

namespace MPT3Configurator.Dialogs
{
    /// <summary>
    /// Checks the release list with Updater and shows the newer releases. OK (Download) means the
    /// caller opens the download location.
    /// </summary>
    public partial class CheckForUpdates : Form
    {
        // The release list sits next to the exe (copied from stubs/updates, a stand-in for the
        // maker's update server).
        private const string ReleaseListFile = "releases.xml";

        public CheckForUpdates()
        {
            InitializeComponent();
        }

        private void CheckForUpdates_Load(object sender, EventArgs e)
        {
            Updater updater = new Updater(Path.Combine(Application.StartupPath, ReleaseListFile));
            updater.OnCheckingComplete = new OnCheckingUpdateComplete(CheckingComplete);
            updater.Check();
        }

        private void CheckingComplete(UpdateCompletedArgs args)
        {
            if (args.Error != null)
            {
                labelStatus.Text = args.Error.Message;
            }
            else if (args.IsUpdated)
            {
                labelStatus.Text = "You have the latest version.";
            }
            else
            {
                labelStatus.Text = "A newer version is available.";
                textBoxHistory.Text = args.History;
                buttonDownload.Enabled = true;
            }
        }
    }
}
