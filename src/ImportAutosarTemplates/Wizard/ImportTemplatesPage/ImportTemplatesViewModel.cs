using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

using static torneTec.SystemDesk.Components.AutosarSerializer.AutosarSerializerPart;

using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport;
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarImport.ImportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Settings;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.ImportTemplatesPage;

/// <summary>
/// Class NodeState
/// </summary>
internal class NodeState
{
    /// <summary>
    /// Gets the selected nodes by file.
    /// </summary>
    /// <value>The selected nodes by file.</value>
    public Dictionary<string, ISet<string>> SelectedNodesByFile { get; } = new ();

    /// <summary>
    /// Gets the expanded nodes by file.
    /// </summary>
    /// <value>The expanded nodes by file.</value>
    public Dictionary<string, ISet<string>> ExpandedNodesByFile { get; } = new ();
}

/// <summary>
/// Class ImportTemplatesViewModel
/// </summary>
public class ImportTemplatesViewModel : WizardPageViewModel<ImportTemplatesControl>
{
    /// <summary>
    /// The import roots
    /// </summary>
    private List<ImportRoot> importRoots;

    /// <summary>
    /// show element path command
    /// </summary>
    private RelayCommand showElementPathsCommand;

    /// <summary>
    /// selectAllCommand
    /// </summary>
    private RelayCommand selectAllCommand;

    /// <summary>
    /// clearAllCommand
    /// </summary>
    private RelayCommand clearAllCommand;

    /// <summary>
    /// Gets a value indicating whether [show element path warning].
    /// </summary>
    /// <value><c>true</c> if [show element path warning]; otherwise, <c>false</c>.</value>
    public bool ShowElementPathWarning => ImportStructureHelper.GetDuplicateSplitKeysForDialog(true, this.ImportRoots).Any();

    /// <summary>
    /// Gets the import nodes.
    /// </summary>
    /// <value>The import nodes.</value>
    public ObservableCollection<IImportNode> ImportNodes { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether [valid autosar files].
    /// </summary>
    /// <value><c>true</c> if [valid autosar files]; otherwise, <c>false</c>.</value>
    internal bool ValidAutosarFiles { get; set; }

    /// <summary>
    /// Gets or sets the import roots.
    /// </summary>
    /// <value>The import roots.</value>
    public List<ImportRoot> ImportRoots
    {
        // Second wizard page: shows the elements of the parsed templates and runs the import on
        // Finish.
        get => this.importRoots;

        set
        {
            // Unsubscribes from the old roots so replaced roots no longer raise the warning
            // update.
            if (this.importRoots != null)
            {
                foreach (ImportRoot importRoot in this.importRoots)
                {
                    importRoot.SelectionChanged -= ImportRootOnSelectionChanged;
                }
            }
            this.importRoots = value;
            // A null value throws here; the constructor sets an empty list to keep this from
            // happening.
            foreach (ImportRoot importRoot in this.importRoots)
            {
                importRoot.SelectionChanged += ImportRootOnSelectionChanged;
            }
            if (this.ImportNodes == null)
            {
                this.ImportNodes = new ObservableCollection<IImportNode>();
            }
            // The same collection is reused so the bound tree keeps its source and only its items
            // change.
            this.ImportNodes.Clear();
            foreach (ImportRoot importRoot in this.importRoots)
            {
                this.ImportNodes.Add(importRoot);
            }

            this.OnPropertyChanged(nameof(this.ImportRoots));
            this.OnPropertyChanged(nameof(this.ImportNodes));
        }
    }

    /// <summary>
    /// Gets or sets the selected indexes.
    /// </summary>
    /// <value>The selected indexes.</value>
    internal HashSet<uint> SelectedIndexes { get; set; }

    /// <summary>
    /// Gets the state of the previous node.
    /// </summary>
    /// <value>The state of the previous node.</value>
    internal NodeState PreviousNodeState { get; private set; }

    /// <summary>
    /// Gets or sets the file streams.
    /// </summary>
    /// <value>The file streams.</value>
    private List<ImportFileStream> FileStreams { get; set; }

    /// <summary>
    /// Gets or sets the import settings.
    /// </summary>
    /// <value>The import settings.</value>
    private ImportSettings ImportSettings { get; set; }

    /// <summary>
    /// Gets or sets the error context.
    /// </summary>
    /// <value>The error context.</value>
    private ErrorContext ErrContext { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportTemplatesViewModel" /> class.
    /// </summary>
    /// <param name="importSettings">The import settings.</param>
    /// <param name="errContext">The error context.</param>
    internal ImportTemplatesViewModel(ImportSettings importSettings, ErrorContext errContext)
    {
        this.ImportSettings = importSettings;
        this.ErrContext = errContext;
        this.ImportRoots = new List<ImportRoot>();
    }

    /// <summary>
    /// Gets the show element paths command.
    /// </summary>
    /// <value>The show element paths command.</value>
    public ICommand ShowElementPathsCommand
    {
        get
        {
            return this.showElementPathsCommand ??
                   (this.showElementPathsCommand =
                       new RelayCommand(
                           obj =>
                           {
                               ImportStructureHelper.ShowDuplicateSplitKeys(this.ImportRoots);
                           },
                           item => true));
        }
    }

    /// <summary>
    /// Gets the select all command.
    /// </summary>
    /// <value>The select all command.</value>
    public ICommand SelectAllCommand
    {
        get
        {
            return this.selectAllCommand ??
                   (this.selectAllCommand = new RelayCommand(this.SelectAllButtonClick, item => true));
        }
    }

    /// <summary>
    /// Handles the Click event of the SelectAllButton control.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> instance containing the event data.</param>
    private void SelectAllButtonClick(object obj)
    {
        ImportStructureHelper.SetViewCheckedOnAll(true, this.ImportRoots);
        this.OnPropertyChanged(nameof(this.ShowElementPathWarning));
    }

    /// <summary>
    /// Gets the clear all command.
    /// </summary>
    /// <value>The clear all command.</value>
    public ICommand ClearAllCommand
    {
        get
        {
            return this.clearAllCommand ??
                   (this.clearAllCommand = new RelayCommand(this.ClearAllButtonClick, item => true));
        }
    }

    /// <summary>
    /// Handles the Click event of the ClearAllButton control.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> instance containing the event data.</param>
    private void ClearAllButtonClick(object obj)
    {
        ImportStructureHelper.SetViewCheckedOnAll(false, this.ImportRoots);
        this.OnPropertyChanged(nameof(this.ShowElementPathWarning));
    }

    /// <summary>
    /// Prepares the import of the given templates before the page is opened.
    /// </summary>
    /// <param name="importTemplates">The import templates.</param>
    /// <returns><c>true</c> if the templates are valid AUTOSAR files, <c>false</c> otherwise</returns>
    internal bool BeforeOpeningPage(string[] importTemplates)
    {
        // The settings are changed in place, so the chosen paths stay with this settings object
        // for later steps.
        this.ImportSettings.FilePaths = importTemplates;
        this.ImportSettings.CheckSettings();

        this.ValidAutosarFiles = AutosarImporter.PreparingImport(this.ImportSettings,
            this.ErrContext,
            out List<ImportFileStream> fileStreams,
            out List<ImportRoot> importRoots, out HashSet<uint> selectedIndexes);

        // Streams and roots are kept only on success; on failure whatever was opened is closed and
        // temp files are removed at once.
        if (this.ValidAutosarFiles)
        {
            this.FileStreams = fileStreams;
            this.ImportRoots = importRoots;
            this.SelectedIndexes = selectedIndexes;

            this.PrepareImportNodes();
            // Runs after PrepareImportNodes so that selections restored from an earlier visit
            // override the defaults.
            this.LoadPreviousNodeState();
        }
        else
        {
            AutosarImporter.CloseFileStreamsSafely(fileStreams);
            AutosarImporter.DeleteTempFilesSafely(fileStreams, this.ImportSettings.TempFileCreated);
            this.FileStreams = null;
        }

        return this.ValidAutosarFiles;
    }

    private void LoadPreviousNodeState()
    {
        if (this.PreviousNodeState == null)
        {
            return;
        }

        foreach (ImportRoot it in this.ImportRoots)
        {
            // Files that were not shown before keep their default selection; matching is by
            // original file path and element path.
            if (this.PreviousNodeState.SelectedNodesByFile.TryGetValue(it.OriginalPath, out var dic))
            {
                foreach (var iit in it.ImportNodes)
                {
                    // Uses the internal setter, so the SelectionChanged handler may not run and
                    // the warning is not refreshed here.
                    iit.ViewCheckedInternal = dic.Contains(iit.AutosarPath);
                }
            }
            if (this.PreviousNodeState.ExpandedNodesByFile.TryGetValue(it.OriginalPath, out var set))
            {
                foreach (var iit in it.ImportNodes)
                {
                   iit.ViewIsExpanded = set.Contains(iit.AutosarPath);
                }
            }
        }
    }

    /// <summary>
    /// Prepares the import nodes.
    /// </summary>
    private void PrepareImportNodes()
    {
        ImportStructureHelper.PrepareImportNodes(this.SelectedIndexes, this.ImportRoots);
        this.OnPropertyChanged(nameof(this.ShowElementPathWarning));
    }

    /// <summary>
    /// Imports the root on selection changed.
    /// </summary>
    /// <param name="sender">The <see cref="ImportRoot" /> instance containing the event data.</param>
    /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void ImportRootOnSelectionChanged(object sender, EventArgs eventArgs)
    {
        this.OnPropertyChanged(nameof(this.ShowElementPathWarning));
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public override void Dispose()
    {
        this.clearAllCommand?.Dispose();
        this.selectAllCommand?.Dispose();
        this.showElementPathsCommand?.Dispose();
        this.importRoots = null;
        base.Dispose();
    }

    /// <summary>
    /// Method invoked when the Finish button is pressed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method must be overridden in wizard pages to allow completing of a wizard. Its purpose is
    /// to perform the wizard's actions and to return a value that indicates if this wizard page is valid,
    /// i.e. if this page can be left so that a wizard may be completed or not .
    /// </para>
    /// <para>
    /// It is recommended to show an error message for invalid parameters to get more usable user interface.
    /// </para>
    /// </remarks>
    public override void OnFinish()
    {
        // Nothing is imported when parsing failed; the wizard stays open because base.OnFinish is
        // not called.
        if (!this.ValidAutosarFiles)
        {
            return;
        }
        // Updates the selected indexes from the current check boxes before counting replacements
        // and importing.
        ImportStructureHelper.RebuildSelectedIndexes(this.SelectedIndexes, this.ImportRoots);

        uint replaceCount = ImportStructureHelper.GetElementReplaceCount(this.ImportRoots);
        // When existing elements would be replaced, the user must confirm; any answer other than
        // Ok stops the import and keeps the wizard open.
        if (replaceCount != 0)
        {
            if (AutosarSerializerMessages.AskElementReplaceMessage(replaceCount.ToString(CultureInfo.InvariantCulture)).Submit().Display().DialogResult !=
                DialogResultCode.Ok)
            {
                return;
            }
        }

        AutosarImporter.DoImport(this.ImportSettings, this.ErrContext, this.FileStreams, this.ImportRoots, this.SelectedIndexes);
        base.OnFinish();
    }

    /// <summary>
    /// Method invoked when the Cancel button is pressed.
    /// </summary>
    public override void OnCancel()
    {
        // Cancel releases the open streams and temp files from parsing.
        AutosarImporter.CloseFileStreamsSafely(this.FileStreams);
        AutosarImporter.DeleteTempFilesSafely(this.FileStreams, this.ImportSettings.TempFileCreated);
        this.FileStreams = null;

        base.OnCancel();
    }

    /// <summary>
    /// Method invoked when the Previous button is pressed.
    /// </summary>
    /// <returns><c>true</c> if the action is successful; otherwise <c>false</c>.</returns>
    public override bool OnPrevious()
    {
        // The selection is saved before the streams are closed, so it can be restored if the user
        // comes back with the same files.
        this.SavePreviousNodeState();
        AutosarImporter.CloseFileStreamsSafely(this.FileStreams);
        AutosarImporter.DeleteTempFilesSafely(this.FileStreams, this.ImportSettings.TempFileCreated);
        this.FileStreams = null;

        return base.OnPrevious();
    }

    private void SavePreviousNodeState()
    {
        NodeState nodeState = new NodeState();
        foreach (var root in this.ImportRoots)
        {
            var selectedValues = new HashSet<string>();
            var expanded = new HashSet<string>();
            foreach (var iit in root.ImportNodes)
            {
                if (iit.ViewChecked)
                {
                    selectedValues.Add(iit.AutosarPath);
                }
                if (iit.ViewIsExpanded)
                {
                    expanded.Add(iit.AutosarPath);
                }
            }
            // Add throws if two roots share an original path; duplicate file names are not
            // expected here.
            nodeState.SelectedNodesByFile.Add(root.OriginalPath, selectedValues);
            nodeState.ExpandedNodesByFile.Add(root.OriginalPath, expanded);
        }
        this.PreviousNodeState = nodeState;
    }

    /// <summary>
    /// Gets a value indicating whether <see cref="WizardFoundation.ViewModels.WizardPageViewModelBase.OnNext"/> will be allowed on the current page.
    /// </summary>
    /// <remarks>
    /// <para>Use this property to implement optional validation on a wizard. If it returns <c>false</c> the Next button will be disabled.</para>
    /// <para>Returning <c>false</c> doesn't prevent messages from being displayed, so it should be considered to use message windows only with the <see cref="OnNext"/> and/or <see cref="OnFinish"/> method.</para>
    /// </remarks>
    /// <returns><c>true</c> if <see cref="OnNext"/> is allowed; <c>false</c> if <see cref="OnNext"/> isn't allowed.</returns>
    public override bool CanNext => false;

    /// <summary>
    /// Gets a value indicating whether <see cref="WizardFoundation.ViewModels.WizardPageViewModelBase.OnFinish"/> will be allowed on the current page.
    /// </summary>
    /// <remarks>
    /// <para>Use this property to implement optional validation on a wizard. If it returns <c>false</c> the Next button will be disabled.</para>
    /// <para>Returning <c>false</c> doesn't prevent messages from being displayed, so it should be considered to use message windows only with the <see cref="OnNext"/> and/or <see cref="OnFinish"/> method.</para>
    /// </remarks>
    /// <returns><c>true</c> if the wizard can be completed; <c>false</c> if the wizard can't be completed.</returns>
    public override bool CanFinish
    {
        get
        {
            if (this.WizardViewModel.CurrentPageViewModel != this)
            {
                return true;
            }

            if (this.ImportRoots != null)
            {
                // Finish needs at least one root that is checked.
                return this.ImportRoots.Any(root => root.ViewCheckedInternal);
            }

            return true;
        }
    }

    /// <summary>
    /// Gets the help context id.
    /// </summary>
    /// <value>The help context id.</value>
    public override int ContextId => HelpContexts.ImportAutosarTemplates_ImportTemplates;

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    public override string Description => Resources.ImportTemplatesPageDescription;

    /// <summary>
    /// gets the MainModuleNumber.
    /// </summary>
    /// <value>The main module number.</value>
    public override int MainModuleNumber => 93;

    /// <summary>
    /// gets the SubModuleNumber.
    /// </summary>
    /// <value>The sub module number.</value>
    public override int SubModuleNumber => 600;

    /// <summary>
    /// Gets the title.
    /// </summary>
    /// <value>The title.</value>
    public override string Title => Resources.ImportTemplatesPageTitle;
}
