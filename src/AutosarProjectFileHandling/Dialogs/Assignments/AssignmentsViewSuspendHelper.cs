/*
 * An attached bool? property switches bulk data updates of an AutosarProjectFileGridControl on and
 * off: true calls BeginDataUpdate, false calls EndDataUpdate, and null calls neither.
 */
using System.Windows;

using DevExpress.Xpf.Grid;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    internal class AssignmentsViewSuspendHelper
    {
        public static readonly DependencyProperty UpdateSuspendedProperty =
            DependencyProperty.RegisterAttached(
                "UpdateSuspended",
                typeof(bool?),
                typeof(AssignmentsViewSuspendHelper),
                new FrameworkPropertyMetadata(null, UpdateSuspendedPropertyChanged));

        public static void SetUpdateSuspended(UIElement element, bool? value)
        {
            element.SetValue(UpdateSuspendedProperty, value);
        }

        public static bool? GetUpdateSuspended(UIElement element)
        {
            return (bool?)element.GetValue(UpdateSuspendedProperty);
        }

        private static void UpdateSuspendedPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The cast means the property may only be set on an AutosarProjectFileGridControl.
            // Because null does nothing, a true, false, null sequence like the one UpdateSuspender
            // produces leads to exactly one Begin and one End.
            var datacontrol = (AutosarProjectFileGridControl)source;

            if ((bool?)e.NewValue == true)
            {
                datacontrol.BeginDataUpdate();
            }

            if ((bool?)e.NewValue == false)
            {
                datacontrol.EndDataUpdate();
            }
        }
    }
}
