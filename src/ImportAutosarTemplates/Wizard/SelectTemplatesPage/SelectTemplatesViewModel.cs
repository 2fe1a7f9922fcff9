/*
 * Backs the wizard page where the user picks .arxml template files from an installed folder and a
 * user folder, then passes the full paths of the chosen files to the import page's view model.
 * Each template list is built lazily from its folder and rebuilt whenever it is empty. Changing
 * the user folder drops that list and notifies the view. Next, and Finish on this page, call
 * BeforeOpeningPage and move on only when it reports valid files. CanFinish checks the import
 * page's saved node state, so Finish can stay enabled after the user returns with a selection
 * still in effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

using Microsoft.Win32;

using torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.ImportTemplatesPage;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportAutosarTemplates.Wizard.SelectTemplatesPage;

public class SelectTemplatesViewModel : WizardPageViewModel<SelectTemplatesControl>
{
    private List<TemplateWrapper> installedAutosarTemplates;

    private List<TemplateWrapper> userAutosarTemplates;

    private string userDefinedTemplatesFolder;

    private RelayCommand browseFolderButtonCommand;

    public List<TemplateWrapper> InstalledAutosarTemplates
    {
        get
        {
            // An empty list counts as not loaded, so a folder without templates is scanned again
            // on every read. A non-empty list keeps its TemplateWrapper objects and their
            // ImportTemplate flags.
            if ((this.installedAutosarTemplates == null) || !this.installedAutosarTemplates.Any())
            {
                this.installedAutosarTemplates = GetTemplates(this.InstalledTemplatesFolder);
            }

            return this.installedAutosarTemplates;
        }
    }

    public string InstalledTemplatesFolder => Helpers.InstalledAutosarTemplatePath;

    public List<TemplateWrapper> UserAutosarTemplates
    {
        get
        {
            if ((this.userAutosarTemplates == null) || !this.userAutosarTemplates.Any())
            {
                this.userAutosarTemplates = GetTemplates(this.UserDefinedTemplatesFolder);
            }

            return this.userAutosarTemplates;
        }
    }

    public string UserDefinedTemplatesFolder
    {
        get => this.userDefinedTemplatesFolder;
        set
        {
            this.userDefinedTemplatesFolder = value;
            // Clearing the cache makes the next UserAutosarTemplates read scan the new folder, and
            // any selections made in the old folder are discarded.
            this.userAutosarTemplates = null;

            OnPropertyChanged(() => this.UserDefinedTemplatesFolder);
            OnPropertyChanged(() => this.UserAutosarTemplates);
        }
    }

    private ImportTemplatesViewModel ImportTemplatesViewModel { get; set; }

    internal SelectTemplatesViewModel(ImportTemplatesViewModel importTemplatesViewModel)
    {
        this.ImportTemplatesViewModel = importTemplatesViewModel;
        // Assigning through the property also clears the user list and raises the change
        // notifications.
        this.UserDefinedTemplatesFolder = Properties.Settings.Default.UserDefinedTemplatesFolder;
    }

    private List<TemplateWrapper> GetTemplates(string templatesPath)
    {
        var templates = new List<TemplateWrapper>();

        try
        {
            // Any failure, such as a null, missing or inaccessible folder, is swallowed, and the
            // method returns what was collected so far, which for a missing folder is an empty
            // list.
            var directoryInfo = new DirectoryInfo(templatesPath);
            System.Collections.Generic.IEnumerable<FileInfo> files = directoryInfo.EnumerateFiles("*.arxml");

            // Each file starts with ImportTemplate false, that is, not chosen for import.
            templates.AddRange(files.Select(fileInfo => new TemplateWrapper
            {
                TemplateFileInfo = fileInfo,
                ImportTemplate = false
            }));
        }
        catch (Exception)
        {
            // ignored
        }
        return templates;
    }

    private string[] GetImportTemplateFileNames()
    {
        // Installed templates come first, then user templates. CanFinish compares these full paths
        // with the keys of the import page's saved node state.
        var selectedTemplates = InstalledAutosarTemplates.Where(i => i.ImportTemplate).ToList();
        selectedTemplates.AddRange(UserAutosarTemplates.Where(u => u.ImportTemplate));
        return selectedTemplates.Select(it => it.TemplateFileInfo.FullName).ToArray();
    }

    private bool Next()
    {
        var filenames = GetImportTemplateFileNames();

        // A false result means the files are not valid AUTOSAR files, and the wizard stays on this
        // page.
        bool beforeOpeningPageResult = ImportTemplatesViewModel.BeforeOpeningPage(filenames);

        return beforeOpeningPageResult;
    }

    public ICommand BrowseFolderButtonCommand
    {
        get
        {
            return this.browseFolderButtonCommand ?? (this.browseFolderButtonCommand = new RelayCommand(ExecuteBrowseFolderButton, CanExecuteBrowseFolderButton));
        }
    }

    public bool CanExecuteBrowseFolderButton(object obj)
    {
        return true;
    }

    public void ExecuteBrowseFolderButton(object obj)
    {
        var configuration = new BrowseFolderDialogConfiguration
        {
            ShowNewFolderButton = false,
            Description = "Select your templates folder.",
            InitialDirectory = this.UserDefinedTemplatesFolder
        };
        // Only a successful result changes the folder and saves it in the settings; cancelling the
        // dialog changes nothing.
        BrowseFolderDialogResult result = DialogManager.ShowBrowseFolderDialog(PersistentFileDialogCategories.None, configuration);
        if (result)
        {
            UserDefinedTemplatesFolder = result.ResultPath;
            Properties.Settings.Default.UserDefinedTemplatesFolder = result.ResultPath;
            SettingsManager.TrySave(Properties.Settings.Default);
        }
    }

    public override bool OnNext()
    {
        // Because of short-circuit evaluation, the base navigation runs only after the import page
        // has accepted the files.
        return this.Next() && base.OnNext();
    }

    public override void OnFinish()
    {
        var result = true;
        // Next runs only while this page is current; when Finish is pressed from a later page,
        // control goes straight to the base handling.
        if (this.WizardViewModel.CurrentPageViewModel == this)
        {
            result = this.Next();
        }

        if (result)
        {
            base.OnFinish();
        }
    }

    public override bool CanNext
    {
        get
        {
            // Either list holding a chosen template enables Next. Reading the lists here can
            // trigger a folder scan when a list is empty.
            if (UserAutosarTemplates.Any(x => x.ImportTemplate))
            {
                return true;
            }

            if (InstalledAutosarTemplates.Any(x => x.ImportTemplate))
            {
                return true;
            }

            return false;
        }
    }

    public override bool CanFinish
    {
        get
        {
            if (this.WizardViewModel.CurrentPageViewModel != this)
            {
                return true;
            }

            // When the import page has saved no state, the rule is the same as CanNext.
            var previousNodeState = this.ImportTemplatesViewModel.PreviousNodeState;
            if (previousNodeState == null)
            {
                return CanNext;
            }

            var keys = previousNodeState.SelectedNodesByFile.Keys;
            var importTemplateFileNames = GetImportTemplateFileNames();
            // A chosen file without a saved entry is new to the import page, so Finish is allowed.
            // Example: state saved for A and B, and now A and C are chosen; C is not a key, so the
            // result is true.
            foreach (var it in importTemplateFileNames)
            {
                if (!keys.Contains(it))
                {
                    return true;
                }
            }

            // Every chosen file has a saved entry, so Finish is allowed only if at least one of
            // those entries had a checked node. Example: A is saved with no checked nodes and only
            // A is chosen, so the result is false.
            foreach (var it in importTemplateFileNames)
            {
                if (previousNodeState.SelectedNodesByFile.TryGetValue(it, out var value)
                    && value.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public override int ContextId => HelpContexts.ImportAutosarTemplates_SelectTemplates;

    public override string Description => Resources.SelectTemplatesPageDescription;

    /// <summary>
    /// These module numbers are the same as the import page's values, 93 and 600.
    /// </summary>
    public override int MainModuleNumber => 93;

    public override int SubModuleNumber => 600;

    public override string Title => Resources.SelectTemplatesPageTitle;
}
