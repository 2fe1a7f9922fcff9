/*
 * Code-behind for the assignments dialog view, a BaseView whose constructor loads the element tree
 * declared in the paired XAML through InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    /// <summary>
    /// AssignmentsView.xaml
    /// </summary>
    internal partial class AssignmentsView : BaseView
    {
        public AssignmentsView()
        {
            InitializeComponent();
        }
    }
}
