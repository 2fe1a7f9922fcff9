/*
 * A dialog view model that lets the user check SwcImplementation elements of the active project in
 * a tree and export them to an ASAM catalog file. BeforeOpeningDialog must run first, because it
 * builds the filteredTreeViewModel that the selection, collection and OK-enablement methods all
 * walk. OK is enabled only when a path is entered and at least one implementation is checked.
 * Clicking it exports, then records the path in a most-recently-used list of up to ten entries
 * kept in application settings. Export reports its outcome as one submitted message, with a
 * success or failure child attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Components.AutosarSerializer.Messages;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using static torneTec.SystemDesk.Components.ProjectManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Services;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AsamCatalogHandling.Dialogs;

using Settings = Properties.Settings;

internal class CatalogExportViewModel : BaseViewModel<CatalogExport>
{
    private string filePath;
    private ICommand browseCommand;
    private FilteredTreeViewModel filteredTreeViewModel;

    public FilteredTreeViewModel FilteredTreeViewModel => filteredTreeViewModel;
    public string FilePath
    {
        get => filePath;
        set
        {
            filePath = value;
            OnPropertyChanged(nameof(FilePath));
            // The tooltip is derived from FilePath, so it is raised too, letting its binding
            // refresh.
            OnPropertyChanged(() => FilePathToolTip);
        }
    }
    /// <summary>
    /// Returns a prompt when the path is blank, and the full path when FileTools.TryBuildFilePath
    /// can resolve it against the active project. Otherwise it shows the raw text as typed.
    /// </summary>
    public string FilePathToolTip
    {
        get
        {
            if (string.IsNullOrWhiteSpace(FilePath)) {
                return Properties.Resources.ToolTip_ChooseFilePath;
            } else if (FileTools.TryBuildFilePath(FilePath,
                ProjectManager.ActiveProject,
                out string fullPath)) {
                return fullPath;
            } else {
                return FilePath;
            }
        }
    }
    public StringCollection ExportTargetFileItems => Settings.Default.LastUsedEngineeringObjectFilePaths;
    public ICommand BrowseCommand
    {
        get
        {
            // Created lazily and reused. The can-execute predicate always returns true, so
            // browsing is always available.
            browseCommand ??= new RelayCommand(BrowseButtonClick, (object item) => true);
            return browseCommand;
        }
    }

    private void BrowseButtonClick(object obj)
    {
        SaveFileDialogResult result = DialogManager.ShowSaveFileDialog(PersistentFileDialogCategories.ImportExport,
            new SaveFileDialogConfiguration()
            {
                ValidateNames = true,
                CheckPathExists = true,
                Filter = "ASAM Catalog 3.0.0 File|*.ctlg",
                DefaultExt = ".ctlg"
            }, owner: null);
        // Only a confirmed dialog replaces FilePath. Cancelling keeps the current value.
        if (result) {
            FilePath = result.FileName;
        }
    }
    
    private void UpdateLastUsedFilePaths()
    {
        // The setting can be null before the first export, so it is created before it is read.
        Settings.Default.LastUsedEngineeringObjectFilePaths ??= [];
        StringCollection lastSelectedItems = Settings.Default.LastUsedEngineeringObjectFilePaths;
        // Removing before inserting keeps each path once and moves it to the front. For example,
        // [a, b, c] with b becomes [b, a, c]. An eleventh distinct path drops the last, oldest
        // entry.
        if (lastSelectedItems.Contains(FilePath)) {
            lastSelectedItems.Remove(FilePath);
        }
        lastSelectedItems.Insert(0, FilePath);
        while (lastSelectedItems.Count > 10) {
            lastSelectedItems.RemoveAt(lastSelectedItems.Count - 1);
        }
        SettingsManager.TrySave(Settings.Default);
    }

    public override void BeforeOpeningDialog()
    {
        filteredTreeViewModel = new FilteredTreeViewModel();
        // The tree must exist before SelectAll, because SelectElements iterates
        // filteredTreeViewModel.Elements.
        FilteredTreeViewModel.CreateTreeByOwner(CollectElements());
        filteredTreeViewModel.IsExpanded = true;
        filteredTreeViewModel.ShowFilter = false;
        filteredTreeViewModel.SelectionMode = SelectionMode.MultipleWithCheckBoxes;
        // Every element starts checked.
        SelectAll();
        base.BeforeOpeningDialog();
    }

    protected override bool CanHitHelpButton()
    {
        return true;
    }
    
    protected override void OnHelpButtonClicked()
    {
        IHelpContext context = HelpManager.CreateHelpContext(93,
                    600,
                    HelpContexts.AutosarEngineeringObjectExport);
        context?.Show();
    }

    protected override void OnOkButtonClicked()
    {
        base.OnOkButtonClicked();
        // Export runs before UpdateLastUsedFilePaths, so the stored path is the normalized one. It
        // is still recorded when Export returns early because overwriting was declined.
        Export();
        UpdateLastUsedFilePaths();
    }

    protected override bool CanHitOkButton()
    {
        // This re-walks the whole tree on every evaluation.
        return !string.IsNullOrWhiteSpace(FilePath) && CollectSelectedElements().Any();
    }

    public void Export()
    {
        // The backing field is written directly, so no change notification is raised. For example,
        // "C:\out\lib" in quotes becomes C:\out\lib.ctlg.
        filePath = filePath.Trim('\"');
        if (!filePath.EndsWith(".ctlg")) {
            filePath += ".ctlg";
        }

        // If CheckOverwriteFile returns false, nothing is exported and no message is submitted.
        bool fileHasBeenOverwritten = ServiceProvider.TryGetService<IFileManagementService>().CheckOverwriteFile(
            filePath, DialogResultCode.Overwrite | DialogResultCode.NoToAll);
        if (!fileHasBeenOverwritten) {
            return;
        }

        // The parent message is created before exporting, so either outcome can be attached to it.
        // It is submitted exactly once below.
        Core.RawMessage message = AutosarSerializerMessages.ExecuteCatalogExportMessage(filePath);
        AutosarEngineeringExporter exporter = new(CollectSelectedElements());
        try {
            FileHelper.ValidatePath(filePath);
            FileInfo fileInfo = new FileInfo(filePath);
            // Success is reported through the out flag. If the flag is false and no exception
            // occurs, the message is submitted without a child.
            exporter.ExportEngineeringObjects(fileInfo, fileInfo.DirectoryName, out bool isCatalogExportSuccessfull);
            if (isCatalogExportSuccessfull) {
                message.AddChild(AutosarSerializerMessages.CatalogExportSuccessfullMessage(filePath));
            }
        } catch (Exception e) {
            message.AddChild(AutosarSerializerMessages.CatalogExportFailedMessage(filePath, e.Message));
        }
        message.Submit();
    }

    public override string DialogTitle => Properties.Resources.AutosarEngineeringObjectsExportDialogTitle;

    internal void SelectAll()
    {
        SelectElements(true);
    }

    internal void ClearAll()
    {
        SelectElements(false);
    }

    /// <summary>
    /// Each top-level element is set first, then all of its descendants are set recursively.
    /// </summary>
    private void SelectElements(bool value)
    {
        foreach (ITreeElementViewModel treeElement in filteredTreeViewModel.Elements) {
            treeElement.IsSelected = value;
            SelectElements(treeElement, value);
        }
    }

    /// <summary>
    /// Depth-first recursion over Children sets every descendant to the same value.
    /// </summary>
    private void SelectElements(ITreeElementViewModel treeElementViewModel, bool value)
    {
        foreach (ITreeElementViewModel childTreeElementViewModel in treeElementViewModel.Children) {
            childTreeElementViewModel.IsSelected = value;
            SelectElements(childTreeElementViewModel, value);
        }
    }
    
    private List<IImplementation> CollectSelectedElements()
    {
        List<IImplementation> selectedElements = new List<IImplementation>();
        foreach (ITreeElementViewModel treeElementViewModel in filteredTreeViewModel.Elements) {
            CollectSelectedElements(treeElementViewModel, ref selectedElements);
        }
        return selectedElements;
    }

    /// <summary>
    /// Only children are examined, so top-level tree elements themselves are never collected. A
    /// node is added when it is a ReferrableTreeElementViewModel, its IsSelected is true (null
    /// counts as unchecked), and its Element is an IImplementation.
    /// </summary>
    private void CollectSelectedElements(ITreeElementViewModel treeElementViewModel,
        ref List<IImplementation> selectedElements)
    {
        foreach (ITreeElementViewModel childTreeElementViewModel in treeElementViewModel.Children) {
            if (childTreeElementViewModel is ReferrableTreeElementViewModel child) {
                if (child.IsSelected.GetValueOrDefault()) {
                    if (child.Element is IImplementation element) {
                        selectedElements.Add(element);
                    }
                }
            }
            // Recursion continues whatever the node's own state, so checked descendants of an
            // unchecked node are still collected.
            CollectSelectedElements(childTreeElementViewModel, ref selectedElements);
        }
    }

    private List<IBaseElement> CollectElements()
    {
        // Queries every ISwcImplementation and keeps those whose RootAutosar is the active
        // project's root AUTOSAR element.
        return DialogManager.QueryElements<DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation.ISwcImplementation>()
            .Where(x => x.RootAutosar == ProjectManager.ActiveProject.RootAUTOSAR.Value)
            .Cast<IBaseElement>().ToList();
    }
}
