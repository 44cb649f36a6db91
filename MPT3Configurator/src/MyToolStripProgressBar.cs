using System;
using System.Windows.Forms;
using MPT3Configurator.Progress;

namespace MPT3Configurator
{
    /// <summary>
    /// Status-bar progress indicator for background work. The IProgressCallback members are
    /// called from the worker thread, so each one is posted to the UI thread. AbortWork makes
    /// IsAborting true until the next Begin.
    /// </summary>
    class MyToolStripProgressBar : ToolStripProgressBar, IProgressCallback
    {
        private volatile bool aborting;

        public void AbortWork()
        {
            aborting = true;
        }

        public void Begin(int minimum, int maximum)
        {
            aborting = false;
            SetRange(minimum, maximum);
        }

        public void Begin()
        {
            aborting = false;
            Post(delegate { Value = Minimum; });
        }

        public void SetRange(int minimum, int maximum)
        {
            Post(delegate
            {
                Minimum = minimum;
                Maximum = maximum;
                Value = minimum;
            });
        }

        public void SetText(string text)
        {
            Post(delegate { ToolTipText = text; });
        }

        public void StepTo(int val)
        {
            Post(delegate { Value = val; });
        }

        public new void Increment(int val)
        {
            Post(delegate { base.Increment(val); });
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
            Post(delegate { Value = Minimum; });
        }

        private void Post(MethodInvoker method)
        {
            ProgressBar.BeginInvoke(method);
        }
    }
}
