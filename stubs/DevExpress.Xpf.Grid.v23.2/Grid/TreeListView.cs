// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A view that shows rows as an expandable tree.
    /// </summary>
    public class TreeListView : DataViewBase
    {
        /// <summary>
        /// Identifies <see cref="TreeDerivationMode"/>.
        /// </summary>
        public static readonly DependencyProperty TreeDerivationModeProperty = DependencyProperty.Register(
            nameof(TreeDerivationMode),
            typeof(TreeDerivationMode),
            typeof(TreeListView),
            new PropertyMetadata(TreeDerivationMode.ChildNodesSelector));

        /// <summary>
        /// Identifies <see cref="ChildNodesPath"/>.
        /// </summary>
        public static readonly DependencyProperty ChildNodesPathProperty = DependencyProperty.Register(
            nameof(ChildNodesPath),
            typeof(string),
            typeof(TreeListView),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies <see cref="ExpandStateFieldName"/>.
        /// </summary>
        public static readonly DependencyProperty ExpandStateFieldNameProperty = DependencyProperty.Register(
            nameof(ExpandStateFieldName),
            typeof(string),
            typeof(TreeListView),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies the lightweight-templates setting, a <see cref="Grid.UseLightweightTemplates"/>.
        /// </summary>
        public static readonly DependencyProperty UseLightweightTemplatesProperty = DependencyProperty.Register(
            "UseLightweightTemplates",
            typeof(UseLightweightTemplates),
            typeof(TreeListView),
            new PropertyMetadata(UseLightweightTemplates.None));

        /// <summary>
        /// Identifies whether the auto filter row is shown (bool).
        /// </summary>
        public static readonly DependencyProperty ShowAutoFilterRowProperty = DependencyProperty.Register(
            "ShowAutoFilterRow",
            typeof(bool),
            typeof(TreeListView),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies when editor buttons are shown, an <see cref="Grid.EditorButtonShowMode"/>.
        /// </summary>
        public static readonly DependencyProperty EditorButtonShowModeProperty = DependencyProperty.Register(
            "EditorButtonShowMode",
            typeof(EditorButtonShowMode),
            typeof(TreeListView),
            new PropertyMetadata(EditorButtonShowMode.ShowAlways));

        /// <summary>
        /// Identifies whether editor values are posted as soon as they change (bool).
        /// </summary>
        public static readonly DependencyProperty EnableImmediatePostingProperty = DependencyProperty.Register(
            "EnableImmediatePosting",
            typeof(bool),
            typeof(TreeListView),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies which rows are measured for best fit, a <see cref="Grid.BestFitArea"/>.
        /// </summary>
        public static readonly DependencyProperty BestFitAreaProperty = DependencyProperty.Register(
            "BestFitArea",
            typeof(BestFitArea),
            typeof(TreeListView),
            new PropertyMetadata(BestFitArea.All));

        /// <summary>
        /// Identifies how column widths are fitted, a <see cref="Core.BestFitMode"/>.
        /// </summary>
        public static readonly DependencyProperty BestFitModeProperty = DependencyProperty.Register(
            "BestFitMode",
            typeof(BestFitMode),
            typeof(TreeListView),
            new PropertyMetadata(BestFitMode.Smart));

        /// <summary>
        /// Identifies the name of the data item property holding the node image (string).
        /// </summary>
        public static readonly DependencyProperty ImageFieldNameProperty = DependencyProperty.Register(
            "ImageFieldName",
            typeof(string),
            typeof(TreeListView),
            new PropertyMetadata(null));

        /// <summary>
        /// Identifies whether node images are shown (bool).
        /// </summary>
        public static readonly DependencyProperty ShowNodeImagesProperty = DependencyProperty.Register(
            "ShowNodeImages",
            typeof(bool),
            typeof(TreeListView),
            new PropertyMetadata(false));

        /// <summary>
        /// How the child rows of a row are found.
        /// </summary>
        public TreeDerivationMode TreeDerivationMode
        {
            get => (TreeDerivationMode)this.GetValue(TreeDerivationModeProperty);
            set => this.SetValue(TreeDerivationModeProperty, value);
        }

        /// <summary>
        /// Name of the data item property holding its children.
        /// </summary>
        public string ChildNodesPath
        {
            get => (string)this.GetValue(ChildNodesPathProperty);
            set => this.SetValue(ChildNodesPathProperty, value);
        }

        /// <summary>
        /// Name of the data item property holding its expanded state.
        /// </summary>
        public string ExpandStateFieldName
        {
            get => (string)this.GetValue(ExpandStateFieldNameProperty);
            set => this.SetValue(ExpandStateFieldNameProperty, value);
        }

        /// <summary>
        /// Binding of a node's expanded state to its data item.
        /// </summary>
        public BindingBase ExpandStateBinding { get; set; }

        /// <summary>
        /// Finds the part, column and row of the view that contain an element.
        /// </summary>
        public TreeListViewHitInfo CalcHitInfo(DependencyObject element)
        {
            return new TreeListViewHitInfo(TreeListViewHitTest.None, null, 0);
        }

        /// <summary>
        /// The element that shows a row, or null if the row has none.
        /// </summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle)
        {
            return null;
        }
    }
}
