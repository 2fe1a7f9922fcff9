// Stand-in for the DevExpress WPF suite, written from how this project's code and XAML use it.
namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Row selection mode of a data control.
    /// </summary>
    public enum MultiSelectMode
    {
        None,
        Row,
    }

    /// <summary>
    /// When the filter panel of a view is shown.
    /// </summary>
    public enum ShowFilterPanelMode
    {
        Never,
    }

    /// <summary>
    /// Which row templates a view uses.
    /// </summary>
    public enum UseLightweightTemplates
    {
        None,
    }

    /// <summary>
    /// When editor buttons are shown in cells.
    /// </summary>
    public enum EditorButtonShowMode
    {
        ShowAlways,
    }

    /// <summary>
    /// Which rows are measured when column widths are fitted.
    /// </summary>
    public enum BestFitArea
    {
        All,
    }

    /// <summary>
    /// How a tree list view finds the child rows of a row.
    /// </summary>
    public enum TreeDerivationMode
    {
        ChildNodesSelector,
    }
}
