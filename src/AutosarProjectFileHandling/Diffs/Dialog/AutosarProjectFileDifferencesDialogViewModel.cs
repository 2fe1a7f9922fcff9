/*
 * Runs a dialog that checks a fixed set of AUTOSAR project files for differences and lets the user
 * act on the results. Refresh runs DiffChecker over the files, stores the DiffResult array and
 * rebuilds Entries with one DiffResultViewModel per result. Every read or write action calls
 * Refresh afterwards, so the list shows the new state. Commands are created lazily on first access
 * and disposed in BeforeClosingDialog. Selection-dependent menu texts and icons are re-announced
 * whenever SelectedEntries changes. ShowDiffs opens a viewer for each result and reports a missing
 * viewer only once per artifact type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs.Dialog;

internal class AutosarProjectFileDifferencesDialogViewModel : BaseViewModel<AutosarProjectFileDifferencesDialog>
{
    /// <summary>
    /// Backing fields for the lazily created commands. BeforeClosingDialog disposes each one and
    /// resets it to null, so a later getter call would create a fresh command.
    /// </summary>
    private RelayCommand? closeDialogCommand;
    private RelayCommand? refreshCommand;
    private RelayCommand? showAllDifferencesCommand;
    private RelayCommand? readDifferentCommand;
    private RelayCommand? writeDifferentCommand;
    private RelayCommand? readSelectionCommand;
    private RelayCommand? writeSelectionCommand;
    private RelayCommand? showDifferencesSelectionCommand;
    private RelayCommand? rowDoubleClickCommand;

    /// <summary>
    /// Starts as an empty collection so the constructor can subscribe to CollectionChanged before
    /// any row is selected.
    /// </summary>
    private ObservableCollection<DiffResultViewModel> selectedEntries = new ObservableCollection<DiffResultViewModel>();

    public AutosarProjectFileDifferencesDialogViewModel(IEnumerable<IAutosarProjectFile> autosarProjectFiles)
    {
        // The files are copied into an array, so every Refresh checks the same set even if the
        // passed sequence changes later.
        AutosarProjectFiles = autosarProjectFiles.ToArray();

        Entries = new ObservableCollection<DiffResultViewModel>();

        // Subscribed before the first Refresh; the handler keeps the selection-dependent headers
        // and icons in step with the number of selected rows.
        SelectedEntries.CollectionChanged += SelectedEntriesOnCollectionChanged;

        // Fills DiffResults and Entries straight away, so the dialog opens with the results
        // already listed.
        Refresh();

        DialogWidth = 720;
        DialogHeight = 400;
        DialogMinWidth = 720;
        DialogMinHeight = 200;

        MainModuleNumber = 93;
        SubModuleNumber = 600;
        ContextId = HelpContexts.AutosarProjectFileDifferences;
    }

    /// <summary>
    /// Any add, remove or reset can move the count across the one-row boundary, which switches the
    /// headers and icons between their singular and plural forms.
    /// </summary>
    private void SelectedEntriesOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        OnPropertyChanged(nameof(ReadSelectionHeader));
        OnPropertyChanged(nameof(WriteSelectionHeader));
        OnPropertyChanged(nameof(ReadSelectionIcon));
        OnPropertyChanged(nameof(WriteSelectionIcon));
    }

    /// <summary>
    /// Clears DiffDirectories before the new check, then replaces every row. The old view models
    /// are dropped, so each Result string is rebuilt from the new DiffResults.
    /// </summary>
    private void Refresh()
    {
        // If Dialog is null, the using statement disposes nothing and the check runs without
        // disabling the dialog. Otherwise the dialog stays disabled until the rows are rebuilt.
        using (Dialog?.TemporarilyDisable())
        {
            DiffDirectories.ClearAll();
            DiffResults = new DiffChecker().CheckDiffs(AutosarProjectFiles);

            Entries.Clear();
            foreach (var diffResult in DiffResults)
            {
                Entries.Add(new DiffResultViewModel(diffResult));
            }
        }
    }

    public override string DialogTitle => Properties.Resources.DialogTitleAutosarProjectFileDifferences;
    public override ImageSource Icon => AutosarSerializerImages.ShowDifferences.Source;

    public ObservableCollection<DiffResultViewModel> Entries { get; }

    public ObservableCollection<DiffResultViewModel> SelectedEntries
    {
        get => selectedEntries;
        set
        {
            selectedEntries = value;
            OnPropertyChanged(nameof(SelectedEntries));
        }
    }

    public ICommand CloseDialogCommand
    {
        get
        {
            // Closing goes through the base OK-button path, and the command can always execute.
            closeDialogCommand ??= new RelayCommand(o => { OnOkButtonClicked(); },
                                                    o => true);
            return closeDialogCommand;
        }
    }

    public ICommand RefreshCommand
    {
        get
        {
            refreshCommand ??= new RelayCommand(o => { Refresh(); },
                                                o => true);
            return refreshCommand;
        }
    }

    public ICommand ShowAllDifferencesCommand
    {
        get
        {
            showAllDifferencesCommand ??= new RelayCommand(ShowAllDifferences, CanShowAllDifferences);

            return showAllDifferencesCommand;
        }
    }

    public ICommand ReadDifferentCommand
    {
        get
        {
            readDifferentCommand ??= new RelayCommand(ReadDifferent, CanReadDifferent);

            return readDifferentCommand;
        }
    }

    public ICommand WriteDifferentCommand
    {
        get
        {
            writeDifferentCommand ??= new RelayCommand(WriteDifferent, CanWriteDifferent);

            return writeDifferentCommand;
        }
    }

    public ICommand ReadSelectionCommand
    {
        get
        {
            readSelectionCommand ??= new RelayCommand(ReadSelection, CanReadSelection);

            return readSelectionCommand;
        }
    }

    public ICommand WriteSelectionCommand
    {
        get
        {
            writeSelectionCommand ??= new RelayCommand(WriteSelection, CanWriteSelection);

            return writeSelectionCommand;
        }
    }

    public ICommand ShowDifferencesSelectionCommand
    {
        get
        {
            showDifferencesSelectionCommand ??= new RelayCommand(ShowDifferencesSelection, CanShowDifferencesSelection);

            return showDifferencesSelectionCommand;
        }
    }

    public ICommand RowDoubleClickCommand
    {
        get
        {
            rowDoubleClickCommand ??= new RelayCommand(RowDoubleClick, CanRowDoubleClick);

            return rowDoubleClickCommand;
        }
    }

    /// <summary>
    /// The plural text is used only for two or more selected rows. Zero or one selected rows get
    /// the singular text.
    /// </summary>
    public string ReadSelectionHeader =>
        SelectedEntries.Count > 1
            ? Properties.Resources.MenuItem_ReadAutosarProjectFiles
            : Properties.Resources.MenuItem_ReadAutosarProjectFile;

    public string WriteSelectionHeader =>
        SelectedEntries.Count > 1
            ? Properties.Resources.MenuItem_WriteAutosarProjectFiles
            : Properties.Resources.MenuItem_WriteAutosarProjectFile;

    /// <summary>
    /// Follows the same rule as the headers: two or more selected rows get the plural icon.
    /// </summary>
    public Image ReadSelectionIcon =>
        SelectedEntries.Count > 1 ? AutosarSerializerImages.ReadAutosarProjectFiles : AutosarSerializerImages.ReadAutosarProjectFile;

    public Image WriteSelectionIcon =>
        SelectedEntries.Count > 1 ? AutosarSerializerImages.WriteAutosarProjectFiles : AutosarSerializerImages.WriteAutosarProjectFile;

    /// <summary>
    /// Enabled only when exactly one row is selected and it has Different or MinorDifferences
    /// entries. With two rows selected, a double-click does nothing.
    /// </summary>
    private bool CanRowDoubleClick(object? obj)
    {
        return SelectedEntries.Count == 1 && CanShowDifferencesSelection(obj);
    }

    private void RowDoubleClick(object? obj)
    {
        // Checked again before indexing SelectedEntries[0], which would throw on an empty
        // selection.
        if (CanRowDoubleClick(obj))
        {
            ShowDiffs([SelectedEntries[0].DiffResult]);
        }
    }

    private bool CanReadSelection(object? obj)
    {
        return SelectedEntries.Any();
    }

    /// <summary>
    /// Loads the selected files without asking for confirmation, then re-runs the comparison so
    /// that every row shows the new state.
    /// </summary>
    private void ReadSelection(object? obj)
    {
        AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(SelectedEntries.Select(drv => drv.DiffResult.AutosarProjectFile),
                                                  RequestConfirmation.Never
        );

        Refresh();
    }

    private bool CanWriteSelection(object? obj)
    {
        return SelectedEntries.Any();
    }

    /// <summary>
    /// Saves the selected files without confirmation. The following Refresh recomputes every row,
    /// not only the saved ones.
    /// </summary>
    private void WriteSelection(object? obj)
    {
        AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(SelectedEntries.Select(drv => drv.DiffResult.AutosarProjectFile),
                                                  RequestConfirmation.Never
        );
        Refresh();
    }

    /// <summary>
    /// A selection whose rows have only Missing or Error entries leaves this command disabled.
    /// </summary>
    private bool CanShowDifferencesSelection(object? obj)
    {
        return SelectedEntries.Any(drv =>
                                       drv.DiffResult.Different.Any() || drv.DiffResult.MinorDifferences.Any()
        );
    }

    private void ShowDifferencesSelection(object? obj)
    {
        ShowDiffs(SelectedEntries.Select(e => e.DiffResult));
    }

    /// <summary>
    /// Enabled when any file has Different, MinorDifferences or Missing entries. Results with only
    /// Error entries do not enable it.
    /// </summary>
    private bool CanWriteDifferent(object? obj)
    {
        return DiffResults?.Any(dr =>
                                    dr.Different.Any() || dr.MinorDifferences.Any() || dr.Missing.Any()) ?? false;
    }

    private void WriteDifferent(object? obj)
    {
        // Saves exactly the files that match the three conditions of CanWriteDifferent, so
        // identical files are left untouched.
        AutosarSerializerComponentAccess.AutosarSerializer.SaveAutosarProjectFiles(DiffResults.Where(dr =>
                                                                        dr.Different.Any() ||
                                                                        dr.MinorDifferences.Any() ||
                                                                        dr.Missing.Any()
                                                  ).Select(dr => dr.AutosarProjectFile),
                                                  RequestConfirmation.Never
        );
        Refresh();
    }

    private bool CanReadDifferent(object? obj)
    {
        return DiffResults?.Any(dr =>
                                    dr.Different.Any() || dr.MinorDifferences.Any() || dr.Missing.Any()) ?? false;
    }

    private void ReadDifferent(object? obj)
    {
        // Passes only files with Different or MinorDifferences entries to the loader. A result
        // with only Missing entries is not loaded.
        AutosarSerializerComponentAccess.AutosarSerializer.LoadAutosarProjectFiles(DiffResults.Where(dr =>
                                                                        dr.Different.Any() ||
                                                                        dr.MinorDifferences.Any()
                                                  ).Select(dr => dr.AutosarProjectFile),
                                                  RequestConfirmation.Never
        );
        Refresh();
    }

    private bool CanShowAllDifferences(object? obj)
    {
        // Only Different and MinorDifferences entries enable the viewer; Missing and Error entries
        // do not.
        return DiffResults?.Any(dr => dr.Different.Any() || dr.MinorDifferences.Any()) ?? false;
    }

    private void ShowAllDifferences(object? obj)
    {
        // Passes every result, not only those with differences, and ShowDiffs calls the viewer for
        // each one.
        ShowDiffs(DiffResults);
    }

    private void ShowDiffs(IEnumerable<DiffResult> resultsToShow)
    {
        // Records the artifact types already reported as lacking a viewer. The set lives for one
        // ShowDiffs call, so each call starts empty.
        var submittedNoDiffMessages = new HashSet<ArtifactType>();

        try
        {
            foreach (var diffResult in resultsToShow)
            {
                try
                {
                    // A NoDiffViewerException is handled per result, so the loop continues with
                    // the next result.
                    new DiffViewer().ViewExistingDiff(diffResult);
                }
                catch (NoDiffViewerException noDiffViewerException)
                {
                    // Block displaying more than once for each artifact type
                    if (CanSubmitNoDiffViewerMessage(noDiffViewerException.ArtifactTypes, submittedNoDiffMessages))
                    {
                        noDiffViewerException.SubmitOrDisplayMessage();
                    }
                }
            }
        }
        catch (DiffException diffException)
        {
            // A DiffException that is not handled inside the loop ends it. The remaining results
            // are skipped and only this one message is raised.
            diffException.SubmitOrDisplayMessage();
        }
    }

    /// <summary>
    /// Adds every type to the set without stopping early, and returns true if at least one type was
    /// new. For example, {Arxml} returns true, then {Arxml, Ctlg} returns true because Ctlg is new,
    /// then {Ctlg} returns false. An empty set of types returns false.
    /// </summary>
    private bool CanSubmitNoDiffViewerMessage(IEnumerable<ArtifactType> types,
                                              HashSet<ArtifactType> alreadySubmittedTypes)
    {
        var result = false;
        foreach (var type in types)
        {
            if (alreadySubmittedTypes.Add(type))
            {
                result = true;
            }
        }

        return result;
    }

    public IAutosarProjectFile[] AutosarProjectFiles { get; }

    /// <summary>
    /// Replaced on each Refresh. The Can* methods guard it with ?. and ?? false.
    /// </summary>
    private DiffResult[] DiffResults { get; set; }

    /// <summary>
    /// Centres the dialog over the main application window when one exists. For example, Left 100,
    /// Width 1200 and DialogWidth 720 give DialogLeft 100 + 600 - 360 = 340. Without a main window,
    /// the owner and position are left unchanged.
    /// </summary>
    public override void BeforeOpeningDialog()
    {
        Dialog.ResizeMode = ResizeMode.CanResize;
        Dialog.DisableMinimize();

        var applicationWindow = BarKeeperComponentAccess.BarKeeper.ApplicationWindow;
        if (applicationWindow?.ApplicationMainWindow != null)
        {
            Dialog.Owner = applicationWindow.ApplicationMainWindow;

            var systemDeskWindow = applicationWindow.ApplicationMainWindow;
            DialogLeft = systemDeskWindow.Left + systemDeskWindow.Width / 2 - DialogWidth / 2;
            DialogTop = systemDeskWindow.Top + systemDeskWindow.Height / 2 - DialogHeight / 2;
        }
    }

    public override void BeforeClosingDialog()
    {
        // Clears DiffDirectories, as each Refresh does before a check.
        DiffDirectories.ClearAll();

        closeDialogCommand?.Dispose();
        closeDialogCommand = null;
        refreshCommand?.Dispose();
        refreshCommand = null;
        showAllDifferencesCommand?.Dispose();
        showAllDifferencesCommand = null;
        readDifferentCommand?.Dispose();
        readDifferentCommand = null;
        writeDifferentCommand?.Dispose();
        writeDifferentCommand = null;
        readSelectionCommand?.Dispose();
        readSelectionCommand = null;
        writeSelectionCommand?.Dispose();
        writeSelectionCommand = null;
        showDifferencesSelectionCommand?.Dispose();
        showDifferencesSelectionCommand = null;
        rowDoubleClickCommand?.Dispose();
        rowDoubleClickCommand = null;

        // Detaching the handler removes the reference the selection collection holds back to this
        // view model.
        SelectedEntries.CollectionChanged -= SelectedEntriesOnCollectionChanged;

        base.BeforeClosingDialog();
    }
}
