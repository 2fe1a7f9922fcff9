// Stand-in for the host program's progress dialogs (torneTec.SystemDesk.Core.Progress), written
// from the component's callers. No window is shown: a progress bar set keeps its caption, text and
// value, and can be cancelled by the host.
using System;

namespace torneTec.SystemDesk.Core.Progress
{
    /// <summary>What a progress dialog shows: caption, range and step.</summary>
    public class ProgressBarSettings
    {
        private ProgressBarSettings()
        {
        }

        public string Caption { get; private set; }

        public int Minimum { get; private set; }

        public int Maximum { get; private set; }

        public double Step { get; private set; }

        /// <summary>Whether the user can cancel.</summary>
        public bool CanCancel { get; private set; }

        /// <summary>Whether the dialog stays in front of the other windows.</summary>
        public bool TopMost { get; private set; }

        public static ProgressBarSettings Create(string caption, int minimum = 0, int maximum = 100, double step = 1,
                                                 bool canCancel = false, bool topMost = false)
        {
            return new ProgressBarSettings
            {
                Caption = caption,
                Minimum = minimum,
                Maximum = maximum,
                Step = step,
                CanCancel = canCancel,
                TopMost = topMost,
            };
        }
    }

    /// <summary>An open progress dialog.</summary>
    public class ProgressBarSet
    {
        internal ProgressBarSet(ProgressBarSettings settings)
        {
            Settings = settings;
            Value = settings.Minimum;
            IsOpen = true;
        }

        public ProgressBarSettings Settings { get; }

        /// <summary>The last text reported.</summary>
        public string Text { get; internal set; }

        /// <summary>The last value reported.</summary>
        public double Value { get; internal set; }

        public bool IsOpen { get; internal set; }

        /// <summary>Raised when the user cancels.</summary>
        public event EventHandler Cancel;

        /// <summary>Cancels, as the user would with the dialog's cancel button.</summary>
        public void RequestCancel()
        {
            Cancel?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Opens, updates and closes progress dialogs.</summary>
    public static class ProgressDialogManager
    {
        public static ProgressBarSet OpenProgressBar(ProgressBarSettings settings)
        {
            return new ProgressBarSet(settings ?? ProgressBarSettings.Create(string.Empty));
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, string text)
        {
            if (progressBarSet != null)
                progressBarSet.Text = text;
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, double value)
        {
            if (progressBarSet != null)
                progressBarSet.Value = value;
        }

        public static void ReportProgress(ProgressBarSet progressBarSet, string text, double value)
        {
            if (progressBarSet == null)
                return;
            progressBarSet.Text = text;
            progressBarSet.Value = value;
        }

        public static void CloseProgressBar(ProgressBarSet progressBarSet)
        {
            if (progressBarSet != null)
                progressBarSet.IsOpen = false;
        }
    }
}
