using System;
using System.Windows.Forms;

namespace MPT3Configurator.Progress
{
    /// <summary>
    /// Modal progress window for work that runs on a BackgroundWorker. The IProgressCallback
    /// members are called from the worker thread, so each one is posted to the UI thread. End
    /// closes the window, even when it comes before the window has been shown.
    /// </summary>
    public partial class ProgressWindow : Form, IProgressCallback
    {
        private volatile bool aborting;
        private bool shown;
        private bool ended;

        public ProgressWindow()
        {
            InitializeComponent();
            // The handle is made here on the UI thread, so the worker can post to the window
            // before ShowDialog runs.
            CreateHandle();
        }

        public void Begin(int minimum, int maximum)
        {
            SetRange(minimum, maximum);
        }

        public void Begin()
        {
            Post(delegate { progressBar.Value = progressBar.Minimum; });
        }

        public void SetRange(int minimum, int maximum)
        {
            Post(delegate
            {
                progressBar.Minimum = minimum;
                progressBar.Maximum = maximum;
                progressBar.Value = minimum;
            });
        }

        public void SetText(string text)
        {
            Post(delegate { messageLabel.Text = text; });
        }

        public void StepTo(int val)
        {
            Post(delegate { progressBar.Value = val; });
        }

        public void Increment(int val)
        {
            Post(delegate { progressBar.Increment(val); });
        }

        public bool IsAborting
        {
            get
            {
                return aborting;
            }
        }

        public void End()
        {
            lock (this)
            {
                ended = true;
                // Not shown yet: OnShown closes the window.
                if (!shown)
                    return;
            }
            Post(delegate { Close(); });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            lock (this)
            {
                shown = true;
                if (!ended)
                    return;
            }
            Close();
        }

        private void Post(MethodInvoker method)
        {
            BeginInvoke(method);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            aborting = true;
        }
    }
}
