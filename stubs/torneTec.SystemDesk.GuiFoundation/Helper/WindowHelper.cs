// Stand-in for the host program's GUI foundation (window helpers), written from the component's callers.
using System;
using System.Windows;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>
    /// Helpers for dialog windows.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>Removes the minimize button: the window can only be resized or closed.</summary>
        public static void DisableMinimize(this Window window)
        {
            if (window != null && window.ResizeMode == ResizeMode.CanMinimize)
            {
                window.ResizeMode = ResizeMode.NoResize;
            }
        }

        /// <summary>Keeps the window from being maximized.</summary>
        public static void DisableMaximize(this Window window)
        {
            if (window != null && window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
            }
        }

        /// <summary>Disables the element (a window, say) until the returned object is disposed.</summary>
        public static IDisposable TemporarilyDisable(this UIElement element)
        {
            return new DisabledScope(element);
        }

        private sealed class DisabledScope : IDisposable
        {
            private UIElement element;
            private readonly bool wasEnabled;

            public DisabledScope(UIElement element)
            {
                this.element = element;
                if (element != null)
                {
                    wasEnabled = element.IsEnabled;
                    element.IsEnabled = false;
                }
            }

            public void Dispose()
            {
                if (element != null)
                {
                    element.IsEnabled = wasEnabled;
                    element = null;
                }
            }
        }
    }
}
