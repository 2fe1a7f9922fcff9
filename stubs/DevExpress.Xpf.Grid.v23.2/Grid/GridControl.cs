// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data grid made of <see cref="GridColumn"/>s.
    /// </summary>
    public class GridControl : DataControlBase
    {
        /// <summary>
        /// Identifies <see cref="EnableSmartColumnsGeneration"/>.
        /// </summary>
        public static readonly DependencyProperty EnableSmartColumnsGenerationProperty = DependencyProperty.Register(
            nameof(EnableSmartColumnsGeneration),
            typeof(bool),
            typeof(GridControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies <see cref="ShowLoadingPanel"/>.
        /// </summary>
        public static readonly DependencyProperty ShowLoadingPanelProperty = DependencyProperty.Register(
            nameof(ShowLoadingPanel),
            typeof(bool),
            typeof(GridControl),
            new PropertyMetadata(false));

        /// <summary>
        /// The columns of the grid.
        /// </summary>
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        /// <summary>
        /// Whether columns are generated from the data item properties.
        /// </summary>
        public bool EnableSmartColumnsGeneration
        {
            get => (bool)this.GetValue(EnableSmartColumnsGenerationProperty);
            set => this.SetValue(EnableSmartColumnsGenerationProperty, value);
        }

        /// <summary>
        /// Whether a loading indicator is shown while data loads.
        /// </summary>
        public bool ShowLoadingPanel
        {
            get => (bool)this.GetValue(ShowLoadingPanelProperty);
            set => this.SetValue(ShowLoadingPanelProperty, value);
        }
    }
}
