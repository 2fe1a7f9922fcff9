/*
 * Shows the WPF wait cursor while an operation is busy. In the default AppIdle mode, the
 * constructor sets the wait cursor and starts a zero-interval timer at ApplicationIdle priority,
 * so the cursor is cleared once the dispatcher has no higher-priority work left. In Disposed mode,
 * the cursor stays until Dispose. Dispose restores the cursor that was active at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    internal class WaitCursorMonitor : IDisposable
    {
        private readonly Cursor previousCursor;
        /// <summary>
        /// Tracks the AppIdle state, so a repeated busy request does not start a second timer.
        /// </summary>
        private bool isBusy;

        public WaitCursorMonitor(WaitMode waitMode = WaitMode.AppIdle)
        {
            this.previousCursor = Mouse.OverrideCursor;
            this.SetBusyState(true, waitMode);
        }

        private void SetBusyState(bool busy, WaitMode waitMode)
        {
            switch (waitMode)
            {
                case WaitMode.Disposed:
                    Mouse.OverrideCursor = busy ? Cursors.Wait : this.previousCursor;
                    break;

                case WaitMode.AppIdle:
                    if (busy != this.isBusy)
                    {
                        this.isBusy = busy;
                        // Clearing to null here removes any override instead of restoring the
                        // saved cursor, unlike Dispose.
                        Mouse.OverrideCursor = busy ? Cursors.Wait : null;

                        // The DispatcherTimer constructor that takes a callback starts the timer
                        // itself, so no reference is kept here; the tick stops it.
                        if (this.isBusy)
                        {
                            // ReSharper disable once ObjectCreationAsStatement
                            new DispatcherTimer(TimeSpan.FromSeconds(0), DispatcherPriority.ApplicationIdle, this.DispatcherTimer_Tick, Dispatcher.CurrentDispatcher);
                        }
                    }

                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(waitMode));
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer dispatcherTimer)
            {
                this.SetBusyState(false, WaitMode.AppIdle);
                dispatcherTimer.Stop();
            }
        }

        public void Dispose()
        {
            this.SetBusyState(false, WaitMode.Disposed);
        }
    }
}
