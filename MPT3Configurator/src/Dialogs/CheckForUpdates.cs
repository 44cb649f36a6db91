using System;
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
        public CheckForUpdates()
        {
            InitializeComponent();
        }

        private void CheckForUpdates_Load(object sender, EventArgs e)
        {
            // The release list's location is a setting, a path or URL; a relative one is taken from
            // the exe's folder, where the build puts the stand-in list (stubs/updates).
            Updater updater = new Updater(new Uri(new Uri(Application.StartupPath + "/"), Properties.Settings.Default.ReleaseListPath).AbsoluteUri);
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
