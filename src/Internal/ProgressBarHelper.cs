/*
 * Wraps one progress bar opened through ProgressDialogManager: the constructor opens it, the
 * ReportProgress overloads pass on text, a value or both, and Dispose closes it, so it fits a
 * using block around a long operation. After Dispose has set active to false, further reports are
 * dropped instead of reaching the closed bar.
 */
using System;
using torneTec.SystemDesk.Core.Progress;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    internal class ProgressBarHelper : IDisposable
    {
        private readonly ProgressBarSet progressBarSet;

        private bool active;

        public ProgressBarHelper(ProgressBarSettings settings)
        {
            this.progressBarSet = ProgressDialogManager.OpenProgressBar(settings);
            this.active = true;
        }

        /// <summary>
        /// Handlers are added to and removed from the underlying bar's Cancel event directly;
        /// nothing is stored here.
        /// </summary>
        public event EventHandler Cancel
        {
            add { this.progressBarSet.Cancel += value; }
            remove { this.progressBarSet.Cancel -= value; }
        }

        public void ReportProgress(string text)
        {
            if (this.active)
            {
                ProgressDialogManager.ReportProgress(this.progressBarSet, text);
            }
        }

        public void ReportProgress(double value)
        {
            if (this.active)
            {
                ProgressDialogManager.ReportProgress(this.progressBarSet, value);
            }
        }

        public void ReportProgress(string text, double value)
        {
            if (this.active)
            {
                ProgressDialogManager.ReportProgress(this.progressBarSet, text, value);
            }
        }

        public void Dispose()
        {
            this.active = false;
            ProgressDialogManager.CloseProgressBar(this.progressBarSet);
        }
    }
}
