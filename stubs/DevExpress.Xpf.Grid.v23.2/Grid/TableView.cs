// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
using System;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A view that shows rows as a flat table.
    /// </summary>
    public class TableView : DataViewBase
    {
        /// <summary>
        /// Identifies <see cref="ShowGroupPanel"/>.
        /// </summary>
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(
            nameof(ShowGroupPanel),
            typeof(bool),
            typeof(TableView),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies <see cref="AutoWidth"/>.
        /// </summary>
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register(
            nameof(AutoWidth),
            typeof(bool),
            typeof(TableView),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies <see cref="IndicatorWidth"/>.
        /// </summary>
        public static readonly DependencyProperty IndicatorWidthProperty = DependencyProperty.Register(
            nameof(IndicatorWidth),
            typeof(double),
            typeof(TableView),
            new PropertyMetadata(0d));

        /// <summary>
        /// Identifies <see cref="ShowTotalSummary"/>.
        /// </summary>
        public static readonly DependencyProperty ShowTotalSummaryProperty = DependencyProperty.Register(
            nameof(ShowTotalSummary),
            typeof(bool),
            typeof(TableView),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies <see cref="ShowFilterPanelMode"/>.
        /// </summary>
        public static readonly DependencyProperty ShowFilterPanelModeProperty = DependencyProperty.Register(
            nameof(ShowFilterPanelMode),
            typeof(ShowFilterPanelMode),
            typeof(TableView),
            new PropertyMetadata(ShowFilterPanelMode.Never));

        /// <summary>
        /// Raised while a cell value is being changed in an editor.
        /// </summary>
        public event EventHandler<CellValueChangedEventArgs> CellValueChanging;

        /// <summary>
        /// Whether the group panel is shown.
        /// </summary>
        public bool ShowGroupPanel
        {
            get => (bool)this.GetValue(ShowGroupPanelProperty);
            set => this.SetValue(ShowGroupPanelProperty, value);
        }

        /// <summary>
        /// Whether columns are stretched to the view width.
        /// </summary>
        public bool AutoWidth
        {
            get => (bool)this.GetValue(AutoWidthProperty);
            set => this.SetValue(AutoWidthProperty, value);
        }

        /// <summary>
        /// Width of the row indicator.
        /// </summary>
        public double IndicatorWidth
        {
            get => (double)this.GetValue(IndicatorWidthProperty);
            set => this.SetValue(IndicatorWidthProperty, value);
        }

        /// <summary>
        /// Whether the total summary row is shown.
        /// </summary>
        public bool ShowTotalSummary
        {
            get => (bool)this.GetValue(ShowTotalSummaryProperty);
            set => this.SetValue(ShowTotalSummaryProperty, value);
        }

        /// <summary>
        /// When the filter panel is shown.
        /// </summary>
        public ShowFilterPanelMode ShowFilterPanelMode
        {
            get => (ShowFilterPanelMode)this.GetValue(ShowFilterPanelModeProperty);
            set => this.SetValue(ShowFilterPanelModeProperty, value);
        }
    }
}
