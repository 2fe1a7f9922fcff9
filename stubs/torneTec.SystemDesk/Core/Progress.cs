// Stand-in for the host program's progress dialogs (torneTec.SystemDesk.Core.Progress), written
// from the component's callers. No window is shown: a progress bar set shows nothing, and what is
// reported to it is dropped.
using System;

namespace torneTec.SystemDesk.Core.Progress
{
    /// <summary>What a progress dialog shows: caption, range and step (not kept: no dialog is shown).</summary>
    public class ProgressBarSettings
    {
        private ProgressBarSettings()
        {
        }

        public static ProgressBarSettings Create(string caption, int minimum = 0, int maximum = 100, double step = 1,
                                                 bool canCancel = false, bool topMost = false)
        {
            return new ProgressBarSettings();
        }
    }

    /// <summary>An open progress dialog.</summary>
    public class ProgressBarSet
    {
        internal ProgressBarSet()
        {
        }

        /// <summary>Raised when the user cancels.</summary>
        public event EventHandler Cancel;
    }

    /// <summary>Opens, updates and closes progress dialogs.</summary>
    public static class ProgressDialogManager
    {
        public static ProgressBarSet OpenProgressBar(ProgressBarSettings settings)
        {
            return new ProgressBarSet();
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, string text)
        {
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, double value)
        {
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, string text, double value)
        {
        }

        public static void CloseProgressBar(ProgressBarSet progressBarSet)
        {
        }
    }
}
