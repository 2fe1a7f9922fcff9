/*
 * Tracks progress as finished steps out of a total that grows while work is queued, and reports it
 * as a percentage to the progress bar. One lock guards both counters, because steps finish on
 * several block threads.
 */
using System.Windows.Threading;
using torneTec.SystemDesk.Components.AutosarSerializer.Internal;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs;

internal class DiffCheckerProgress
{
    public DiffCheckerProgress(ProgressBarHelper progressBarHelper, int stepCount)
    {
        this.progressBarHelper = progressBarHelper;
        this.stepCount = stepCount;
        currentStep = 0;
        UpdateProgress();
    }

    public void IncreaseStepCount(int count)
    {
        lock (lockObject)
        {
            stepCount += count;
        }
    }

    /// <summary>
    /// Reporting inside the lock keeps the percentages in step order; e.g. step 4 of 10 reports 40.
    /// </summary>
    public void FinishedStep()
    {
        lock (lockObject)
        {
            currentStep++;

            Dispatcher.CurrentDispatcher.Invoke(UpdateProgress);
        }
    }

    private readonly ProgressBarHelper progressBarHelper;

    private int stepCount;
    private int currentStep;
    private readonly object lockObject = new();

    private void UpdateProgress()
    {
        progressBarHelper.ReportProgress(
            Resources.ProgressDialogTextPreparingAndComparing,
            (double)currentStep / stepCount * 100);
    }
}
