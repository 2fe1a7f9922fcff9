/*
 * Code-behind for a XAML resource dictionary of data templates; the constructor only loads its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview;

internal partial class DataTemplates : ResourceDictionary
{
    public DataTemplates()
    {
        InitializeComponent();
    }
}
