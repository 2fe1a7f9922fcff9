/*
 * A check box that only displays a state inside a menu item. It takes neither focus nor clicks,
 * sits centred without padding or margin, and shows the given three-state value, where null is
 * indeterminate.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles;

internal class MenuItemCheckBox : CheckBox
{
    public MenuItemCheckBox(bool? isChecked)
    {
        Focusable = false;
        IsHitTestVisible = false;
        HorizontalAlignment = HorizontalAlignment.Center;
        VerticalAlignment = VerticalAlignment.Center;
        IsThreeState = true;
        Padding = new Thickness(0);
        Margin = new Thickness(0);
        IsChecked = isChecked;
    }
}
