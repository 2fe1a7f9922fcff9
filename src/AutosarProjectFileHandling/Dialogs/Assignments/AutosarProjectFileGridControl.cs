namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    using DevExpress.Xpf.Grid;

    using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels;

    using Properties;

    /// <summary>
    /// The grid control for mounted file.
    /// </summary>
    internal class AutosarProjectFileGridControl : TreeListControl
    {
        /// <summary>
        /// The AutosarProjectFileColumns property.
        /// </summary>
        public static readonly DependencyProperty AutosarProjectFileColumnsProperty = DependencyProperty.Register(
            nameof(AutosarProjectFileColumns),
            typeof(AutosarProjectFileColumns),
            typeof(AutosarProjectFileGridControl),
            new PropertyMetadata(AutosarProjectFileColumnsChanged));

        /// <summary>
        /// Property changed callback for AutosarProjectFileColumn. Generates columns in the grid control.
        /// </summary>
        /// <param name="autosarProjectFileGridControl">The original caller.</param>
        /// <param name="eventArgs">The event args.</param>
        private static void AutosarProjectFileColumnsChanged(
            DependencyObject autosarProjectFileGridControl,
            DependencyPropertyChangedEventArgs eventArgs)
        {
            ((AutosarProjectFileGridControl)autosarProjectFileGridControl).GenerateAutosarProjectFileColumns(
                (AutosarProjectFileColumns)eventArgs.NewValue);
        }

        /// <summary>
        /// Gets or sets the AutosarProjectFileColumns property.
        /// </summary>
        public AutosarProjectFileColumns AutosarProjectFileColumns
        {
            get => (AutosarProjectFileColumns)this.GetValue(AutosarProjectFileColumnsProperty);
            set => this.SetValue(AutosarProjectFileColumnsProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutosarProjectFileGridControl"/> class.
        /// </summary>
        public AutosarProjectFileGridControl()
        {
            // Selection is turned off so that clicks in the grid only act on cells, such as the
            // checkboxes, and never mark rows as selected.
            this.SetValue(SelectionModeProperty, MultiSelectMode.None);

            // we need a fixed height, otherwise the height will be set to zero when an empty tree is displayed
            this.SetValue(MaxHeightProperty, 20000d);
        }

        /// <summary>
        /// Generates columns in the grid control according to the parameter.
        /// </summary>
        /// <param name="newColumns">The new columns to be displayed in the grid control.</param>
        private void GenerateAutosarProjectFileColumns(AutosarProjectFileColumns newColumns)
        {
            // Clear existing AutosarProjectFileColumn columns
            foreach (TreeListColumn columnBase in this.Columns.Where(c => c.Tag is AutosarProjectFileColumn).ToArray())
            {
                // The matching columns are collected with ToArray before any removal, because
                // removing items while still enumerating the live Columns collection would
                // invalidate that enumeration. Columns whose Tag is not an
                // AutosarProjectFileColumn are left in place.
                this.Columns.Remove(columnBase);
            }

            // Removal runs before this null check, so setting the property to null leaves the grid
            // without any file columns.
            if (newColumns == null)
            {
                // There's a special requirement that if AutosarProjectFileColumns is null, the columns should be cleared
                return;
            }

            foreach (AutosarProjectFileColumn autosarProjectFileColumn in newColumns)
            {
                // The Tag holds the source column. The clearing step above and the context menu
                // hit test both rely on it to recognize file columns.
                var column = new TreeListColumn()
                {
                    Name = autosarProjectFileColumn.PropertyPrefix,
                    Tag = autosarProjectFileColumn,
                };

                // A multiple column stands in for several files. Its header shows only their
                // count, and its tooltip lists each file's long name on its own line. For example,
                // three hidden files give a formatted count of 3 and three tooltip lines.
                if (autosarProjectFileColumn.IsMultiple)
                {
                    var hiddenFiles = autosarProjectFileColumn.AutosarProjectFiles;
                    column.Header = string.Format(Properties.Resources.ColumnHeader_HiddenCount, hiddenFiles.Count);
                    column.HeaderToolTip = string.Join(
                        System.Environment.NewLine,
                        hiddenFiles.Select(mf => mf.GetLongDisplayName()));
                }
                else
                {
                    column.Header = autosarProjectFileColumn.AutosarProjectFile.GetShortDisplayName();
                    column.HeaderToolTip = autosarProjectFileColumn.AutosarProjectFile.GetLongDisplayName();
                }

                // Marking the column read-only stops the grid from opening an editor on a plain
                // cell click. The checkbox in the template still writes through the two-way
                // binding below.
                column.ReadOnly = true;
                // Each column gets its own template, because the prefix is built into the CanEdit
                // and SplitIcon binding paths inside the XAML.
                column.CellTemplate = GetCellTemplate(autosarProjectFileColumn.PropertyPrefix);
                // The row view model must expose a property named prefix + "IsAssigned". If it
                // does not, the binding fails without any error being raised.
                column.Binding = new Binding($"{autosarProjectFileColumn.PropertyPrefix}IsAssigned")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode = BindingMode.TwoWay,
                };

                // Columns are added in the enumeration order of newColumns, so that collection
                // sets the left-to-right order.
                this.Columns.Add(column);
            }
        }

        /// <summary>
        /// Gets the DataTemplate to be used in the CellTemplate.
        /// </summary>
        /// <param name="propertyPrefix">The prefix of the property, which includes information about the AutosarProjectFolderName and the AutosarProjectFileName.  </param>
        /// <returns>the DataTemplate to be used in the CellTemplate.</returns>
        private static DataTemplate GetCellTemplate(string propertyPrefix)
        {
            // The XAML is built as a string because the binding paths depend on the prefix, and
            // that prefix is only known at run time. Braces are doubled so the interpolated string
            // emits literal markup-extension braces. The namespaces use assembly-qualified names
            // so that XamlReader can resolve the types.
            var dataTemplate = (DataTemplate)XamlReader.Parse($@"<DataTemplate DataType=""{{x:Type treeViewModels:{
                typeof(SplittableViewModel).Name}}}""
                    xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                    xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""
                    xmlns:dxe=""http://schemas.devexpress.com/winfx/2008/xaml/editors""
                    xmlns:dxg=""http://schemas.devexpress.com/winfx/2008/xaml/grid""
                    xmlns:local=""clr-namespace:{
                        typeof(AutosarProjectFileGridControl).Namespace};assembly={
                        typeof(AutosarProjectFileGridControl).Assembly.FullName}""
                    xmlns:treeViewModels=""clr-namespace:{
                        typeof(SplittableViewModel).Namespace};assembly={
                        typeof(SplittableViewModel).Assembly.FullName}"">
                       <Grid HorizontalAlignment=""Center"" UseLayoutRounding=""True"">
                           <Grid.ColumnDefinitions>
                               <ColumnDefinition Width=""Auto""/>
                               <ColumnDefinition Width=""Auto""/>
                               <ColumnDefinition Width=""Auto""/>
                           </Grid.ColumnDefinitions>
                           <Border Grid.Column=""0""
                                   Visibility=""Hidden""
                                   Width=""7""
                                   Height=""16""/>
                           <dxe:CheckEdit Grid.Column=""1""
                                          Name=""PART_Editor"" 
                                          IsEnabled=""{{Binding RowData.Row.{propertyPrefix}{
                                              SplittableViewModel.CanEditProperty}, UpdateSourceTrigger=PropertyChanged}}""/>
                           <Image Grid.Column=""2""
                                  Source=""{{Binding RowData.Row.{propertyPrefix}{
                                      SplittableViewModel.SplitIconProperty}, UpdateSourceTrigger=PropertyChanged}}""
                                  Width=""7""
                                  Height=""16"" />
                       </Grid>
                   </DataTemplate>");

            // Sealing makes the template immutable once it has been parsed.
            dataTemplate.Seal();
            return dataTemplate;
        }
    }
}
