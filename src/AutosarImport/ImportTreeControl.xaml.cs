/*
 * Code-behind for the import tree grid: it exposes the bound ImportNodes collection and adds
 * keyboard and mouse handling. Space toggles the selected node's check box. Left and right
 * collapse or expand a node, or move the selection to its parent or first child. A double-click on
 * a row toggles expansion, while a left double-click on the check box is swallowed. The key
 * handlers do nothing while any modifier key is held.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using System.Linq;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport
{
    /// <summary>
    /// Interaction logic for ImportTreeControl.xaml
    /// </summary>
    internal partial class ImportTreeControl
    {
        /// <summary>
        /// The default collection is created once at registration, so controls that never set
        /// ImportNodes share that single instance.
        /// </summary>
        public static readonly DependencyProperty ImportNodesProperty = DependencyProperty.Register("ImportNodes", typeof(ObservableCollection<IImportNode>), typeof(ImportTreeControl), new PropertyMetadata(new ObservableCollection<IImportNode>()));

        public ImportTreeControl()
        {
            InitializeComponent();
        }

        public ObservableCollection<IImportNode> ImportNodes
        {
            get { return (ObservableCollection<IImportNode>)GetValue(ImportNodesProperty); }

            set { SetValue(ImportNodesProperty, value); }
        }

        void GridControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.None) return;
            if (e.Key == Key.Space)
            {
                // Toggle CheckEdit when pressing space, as DevExpress does not support this feature
                if (gridControl.SelectedItem is IImportNode selectedNode)
                    selectedNode.ViewChecked = !selectedNode.ViewChecked;
            }
        }

        void GridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Manually implement the behavior of the left and right arrow keys on the GridControl
            if (Keyboard.Modifiers != ModifierKeys.None) return;
            if (e.Key == Key.Left)
            {
                if (gridControl.SelectedItem is IImportNode selectedNode)
                {
                    // ImportElement nodes count as leaves, so Left on an element or on a collapsed
                    // node selects the parent.
                    if (!(selectedNode is ImportElement) && selectedNode.ViewIsExpanded)
                    {
                        // Collapse if not an element (element nodes do not have expander icons either)
                        selectedNode.ViewIsExpanded = false;
                    }
                    else
                    {
                        // Move one up
                        gridControl.SelectedItem = selectedNode.Parent;
                    }
                    // Marked handled so the grid's own arrow-key handling does not also run.
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Right)
            {
                if (gridControl.SelectedItem is IImportNode selectedNode)
                {
                    if (!(selectedNode is ImportElement) && !selectedNode.ViewIsExpanded)
                    {
                        // Expand if not already expanded
                        selectedNode.ViewIsExpanded = true;
                    }
                    else if (selectedNode.ViewChildren.Any())
                    {
                        // Move one down
                        gridControl.SelectedItem = selectedNode.ViewChildren.First();
                    }
                    // Handled even when nothing changed, e.g. Right on an expanded node without
                    // children.
                    e.Handled = true;
                }
            }
        }

        void CheckEdit_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Disable triple click
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
            }
        }

        void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reacts only to the second click of a pair and acts on whatever row the grid has
            // selected then.
            if (e.ClickCount != 2) return;
            if (gridControl.SelectedItem is IImportNode selectedNode)
            {
                selectedNode.ViewIsExpanded = !selectedNode.ViewIsExpanded;
            }
        }
    }
}
