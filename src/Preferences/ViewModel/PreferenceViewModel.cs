/*
 * Lets the user edit the diff-tool preferences and two serializer settings: the default AUTOSAR
 * project file schema version and the use of simple names for diagram files. ToolItems wraps each
 * DiffTool in Model.DiffTools in a DiffToolViewModel. Two derived lists offer the default entry
 * plus the tools marked as comparison tool or as viewer. Six per-file-type selections map between
 * these view models and the model's DiffTool fields. Every change to persisted data raises
 * SettingsModified. Apply writes the model and both settings and then saves them. Commands add,
 * auto-detect, delete and browse tools, and each one ends by refreshing the derived lists through
 * UpdateToolSelection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ToolSupport;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Helper;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel;

internal class PreferenceViewModel : BasePropertyChanged
{
    /// <summary>
    /// Holds the schema version as display text. Apply converts it back with StringToSchemaVersion.
    /// </summary>
    private string defaultSchemaVersion;

    private bool useSimpleNamesForDiagramFiles;

    private DiffToolViewModel tool;

    private bool isExtendedOptionsExpanded;

    public DiffToolPreferences Model
    { get; }

    /// <summary>
    /// Loads the preferences from the stored settings through DiffToolPreferences.ReadFromSettings.
    /// </summary>
    public PreferenceViewModel()
        : this(DiffToolPreferences.ReadFromSettings())
    {
    }

    /// <summary>
    /// Fallback entry. The selection getters return it when the model's tool matches no item in
    /// ToolItems, and both file-type lists include it.
    /// </summary>
    public DefaultDiffToolViewModel DefaultDiffToolViewModel { get; } = new DefaultDiffToolViewModel();

    /// <summary>
    /// Starts as true, so Apply, New and Delete stay enabled until something outside this class
    /// sets ToolHasValidName to false.
    /// </summary>
    private bool toolHasValidName = true;

    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public PreferenceViewModel(DiffToolPreferences model)
    {
        Model = model;

        DefaultSchemaVersionItems = AutosarCapability.GetSupportedAutosarProjectFileSchemas()
                                                     .Select(AutosarSchemaProvider.SchemaVersionToString).ToArray();
        DefaultSchemaVersion = AutosarSchemaProvider.SchemaVersionToString(Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion);
        UseSimpleNamesForDiagramFiles = Properties.Settings.Default.UseSimpleNamesForDiagramFiles;

        // The arguments are the source of DiffTool models, a factory that gives each
        // DiffToolViewModel this instance as parent, and a selector back from the view model to
        // its model.
        ToolItems = new UpdateableObservableCollection<DiffToolViewModel, DiffTool>(() => Model.DiffTools,
                                                                                    diffTool => new DiffToolViewModel(this, diffTool),
                                                                                    vm => vm.DiffTool);
        ToolItems.Update();
        // Selects the first tool, or null when the preferences contain no tools.
        Tool = ToolItems.FirstOrDefault();

        // The source lambda reads IsComparisonToolSelected for each tool. A flag change therefore
        // shows in this list only after Update runs again, as in UpdateToolSelection. Each item is
        // its own view model and its own key.
        FileTypeComparisonToolItems = new UpdateableObservableCollection<ISelectableToolViewModel, ISelectableToolViewModel>(
            () => new ISelectableToolViewModel[] { DefaultDiffToolViewModel }.Concat(ToolItems.Where(o => o.IsComparisonToolSelected)), 
            o => o,
            o => o);
        FileTypeComparisonToolItems.SortOnUpdate = true;
        FileTypeComparisonToolItems.Update();

        FileTypeDifferenceViewerItems = new UpdateableObservableCollection<ISelectableToolViewModel, ISelectableToolViewModel>(
            () => new ISelectableToolViewModel[] { DefaultDiffToolViewModel }.Concat(ToolItems.Where(o => o.IsViewerToolSelected)),
            o => o,
            o => o);
        FileTypeDifferenceViewerItems.SortOnUpdate = true;
        FileTypeDifferenceViewerItems.Update();

        NewToolConfigurationCommand = new RelayCommand(ExecuteNewToolConfiguration, CanExecuteNewToolConfiguration);
        DeleteToolConfigurationCommand = new RelayCommand(ExecuteDeleteToolConfiguration, CanExecuteDeleteToolConfiguration);
        AddAutosarCompareCommand = new RelayCommand(ExecuteAddAutosarCompareCommand);
        AddBeyondCompareCommand = new RelayCommand(ExecuteAddBeyondCompareCommand);
        AddWinMergeCommand = new RelayCommand(ExecuteAddWinMergeCommand);
        BrowseComparisonToolExecutablePathCommand = new RelayCommand(ExecuteBrowseComparisonToolExecutable, CanExecuteBrowseComparisonToolExecutable);
        BrowseDifferenceViewerExecutablePathCommand = new RelayCommand(ExecuteBrowseDifferenceViewerExecutable, CanExecuteBrowseDifferenceViewerExecutable);
    }

    /// <summary>
    /// Applying is blocked while the current tool name is marked invalid.
    /// </summary>
    public bool CanApply()
    {
        return ToolHasValidName;
    }


    /// <summary>
    /// The model is written first. The two settings must be assigned before TrySave, or they would
    /// not be saved.
    /// </summary>
    public void Apply()
    {
        Model.WriteToSettings();
        Properties.Settings.Default.DefaultAutosarProjectFileSchemaVersion = AutosarSchemaProvider.StringToSchemaVersion(DefaultSchemaVersion);
        Properties.Settings.Default.UseSimpleNamesForDiagramFiles = UseSimpleNamesForDiagramFiles;
        SettingsManager.TrySave(Properties.Settings.Default);
    }


    public event EventHandler SettingsModified;
    /// <summary>
    /// Raised only by setters and commands that change persisted data. Tool, ToolHasValidName and
    /// IsExtendedOptionsExpanded are UI state and never raise it.
    /// </summary>
    public void OnSettingsModified() => SettingsModified?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Call after tools are added or removed, or after their comparison or viewer flags change. The
    /// lists are rebuilt first, then all six selections are announced, so bindings read the getters
    /// again and a removed tool falls back to DefaultDiffToolViewModel.
    /// </summary>
    public void UpdateToolSelection()
    {
        FileTypeComparisonToolItems.Update();
        FileTypeDifferenceViewerItems.Update();
        OnPropertyChanged(nameof(ArxmlComparisonTool));
        OnPropertyChanged(nameof(CatalogComparisonTool));
        OnPropertyChanged(nameof(DiagramComparisonTool));
        OnPropertyChanged(nameof(ArxmlDifferenceViewer));
        OnPropertyChanged(nameof(CatalogDifferenceViewer));
        OnPropertyChanged(nameof(DiagramDifferenceViewer));
    }

    public string[] DefaultSchemaVersionItems { get; }

    public string DefaultSchemaVersion
    {
        get => defaultSchemaVersion;
        set
        {
            defaultSchemaVersion = value;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    public bool UseSimpleNamesForDiagramFiles
    {
        get => useSimpleNamesForDiagramFiles;
        set
        {
            useSimpleNamesForDiagramFiles = value;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }
    /// <summary>
    /// The getter finds the tool view model whose DiffTool equals (==) the model's field. If none
    /// matches, for example because that tool was deleted, it returns DefaultDiffToolViewModel. The
    /// setter stores the DiffTool of the chosen entry.
    /// </summary>
    public ISelectableToolViewModel ArxmlComparisonTool
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.ArxmlComparisonTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.ArxmlComparisonTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    /// <summary>
    /// Same lookup and fallback as ArxmlComparisonTool, using the model's CatalogComparisonTool.
    /// </summary>
    public ISelectableToolViewModel CatalogComparisonTool
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.CatalogComparisonTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.CatalogComparisonTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    public ISelectableToolViewModel DiagramComparisonTool
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.DiagramComparisonTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.DiagramComparisonTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    /// <summary>
    /// The three viewer selections follow the same pattern but read and write the model's viewer
    /// fields, such as ArxmlViewerTool.
    /// </summary>
    public ISelectableToolViewModel ArxmlDifferenceViewer
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.ArxmlViewerTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.ArxmlViewerTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    public ISelectableToolViewModel CatalogDifferenceViewer
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.CatalogViewerTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.CatalogViewerTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    public ISelectableToolViewModel DiagramDifferenceViewer
    {
        get => ToolItems.FirstOrDefault<ISelectableToolViewModel>(o => o.DiffTool == Model.DiagramViewerTool) ?? DefaultDiffToolViewModel;
        set
        {
            Model.DiagramViewerTool = value.DiffTool;
            OnPropertyChanged();
            OnSettingsModified();
        }
    }

    public UpdateableObservableCollection<ISelectableToolViewModel, ISelectableToolViewModel> FileTypeComparisonToolItems { get; set; }
    public UpdateableObservableCollection<ISelectableToolViewModel, ISelectableToolViewModel> FileTypeDifferenceViewerItems { get; set; }

    /// <summary>
    /// The tool being edited, or null when none exists. The delete and browse commands depend on it
    /// being non-null.
    /// </summary>
    public DiffToolViewModel Tool
    {
        get => tool;
        set
        {
            tool = value;
            OnPropertyChanged();
        }
    }

    public UpdateableObservableCollection<DiffToolViewModel, DiffTool> ToolItems { get; set; }

    public bool ToolHasValidName
    {
        get => toolHasValidName;
        set
        {
            toolHasValidName = value;
            OnPropertyChanged();
        }
    }


    public bool IsExtendedOptionsExpanded
    {
        get => isExtendedOptionsExpanded;
        set
        {
            isExtendedOptionsExpanded = value;
            OnPropertyChanged();
        }
    }

    public ICommand NewToolConfigurationCommand { get; }

    /// <summary>
    /// Adds a tool to the model and selects the first item after the refresh. It also expands the
    /// extended options for editing and refreshes the file-type lists.
    /// </summary>
    private void ExecuteNewToolConfiguration(object obj)
    {
        Model.AddNewDiffTool();
        OnSettingsModified();
        Tool = ToolItems.Update().FirstOrDefault();
        IsExtendedOptionsExpanded = true;
        UpdateToolSelection();
    }

    /// <summary>
    /// A new tool cannot be added while the current one has an invalid name.
    /// </summary>
    private bool CanExecuteNewToolConfiguration(object obj)
    {
        return ToolHasValidName;
    }

    public ICommand DeleteToolConfigurationCommand { get; }

    /// <summary>
    /// The deletion runs inside a SelectionMonitor, which receives ToolItems, the current Tool and
    /// a callback that assigns Tool.
    /// </summary>
    private void ExecuteDeleteToolConfiguration(object obj)
    {
        using (new SelectionMonitor<DiffToolViewModel>(ToolItems, [Tool], o => Tool = o))
        {
            Model.DeleteDiffTool(Tool.DiffTool);
            OnSettingsModified();
            ToolItems.Update();
        }
        // When the last tool is removed, Tool is cleared explicitly. This disables the delete and
        // browse commands through their Tool != null checks.
        if (ToolItems.Count == 0)
        {
            Tool = null;
        }
        UpdateToolSelection();
    }

    private bool CanExecuteDeleteToolConfiguration(object obj)
    {
        return Tool != null && ToolHasValidName;
    }


    public ICommand AddAutosarCompareCommand { get; }

    private void ExecuteAddAutosarCompareCommand(object obj)
    {
        ExecuteAddNewExisting(SupportedToolType.AutosarCompare);
    }

    /// <summary>
    /// AutoSetup.AddSupportedTool reports success and returns the added DiffTool. On failure
    /// nothing is refreshed and SettingsModified is not raised. On success the new tool's view
    /// model is found by its DiffTool and selected.
    /// </summary>
    private void ExecuteAddNewExisting(SupportedToolType autosarCompare)
    {
        if (AutoSetup.AddSupportedTool(Model, autosarCompare, out DiffTool addedTool))
        {
            OnSettingsModified();
            ToolItems.Update();
            Tool = ToolItems.FirstOrDefault(o => o.DiffTool == addedTool);
            UpdateToolSelection();
        }
    }

    public ICommand AddBeyondCompareCommand { get; }

    private void ExecuteAddBeyondCompareCommand(object obj)
    {
        ExecuteAddNewExisting(SupportedToolType.BeyondCompare);
    }
    public ICommand AddWinMergeCommand { get; }

    private void ExecuteAddWinMergeCommand(object obj)
    {
        ExecuteAddNewExisting(SupportedToolType.WinMerge);
    }
    public ICommand BrowseComparisonToolExecutablePathCommand { get; }

    private void ExecuteBrowseComparisonToolExecutable(object obj)
    {
        // Opens the dialog at the tool's current comparison-tool path and writes the chosen file
        // back to that property.
        ExecuteBrowseExecutable(() => Tool.ComparisonToolExecutablePath, o => Tool.ComparisonToolExecutablePath = o);
    }

    /// <summary>
    /// The getter and setter lambdas dereference Tool, so the command is available only while a
    /// tool is selected.
    /// </summary>
    private bool CanExecuteBrowseComparisonToolExecutable(object obj)
    {
        return Tool != null;
    }

    public ICommand BrowseDifferenceViewerExecutablePathCommand { get; }

    private void ExecuteBrowseDifferenceViewerExecutable(object obj)
    {
        // Same as the comparison-tool browse, but for the difference viewer path.
        ExecuteBrowseExecutable(() => Tool.DifferenceViewerExecutablePath, o => Tool.DifferenceViewerExecutablePath = o);
    }

    private bool CanExecuteBrowseDifferenceViewerExecutable(object obj)
    {
        return Tool != null;
    }

    /// <summary>
    /// Shared by both browse commands. The getter seeds the dialog's default file name, and the
    /// setter receives the chosen path. Only existing .exe files can be picked, and only one at a
    /// time.
    /// </summary>
    private void ExecuteBrowseExecutable(Func<string> getValue, Action<string> setValue)
    {
        var configuration = new OpenFileDialogConfiguration
        {
            CheckFileExists = true,
            CheckPathExists = true,
            DereferenceLinks = true,
            Multiselect = false,
            DefaultFileName = getValue(),
            Filter = "Programs (*.exe)|*.exe"
        };
        OpenFileDialogResult result = DialogManager.ShowOpenFileDialog(PersistentFileDialogCategories.None, configuration, null);

        // OpenFileDialogResult is tested as a bool. If the dialog is cancelled, the stored path
        // stays unchanged.
        if (result)
        {
            setValue(result.FileName);
        }
    }


}
