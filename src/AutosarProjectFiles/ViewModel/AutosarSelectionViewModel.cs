/*
 * Shows a single-selection tree dialog in which the user picks the active project's AUTOSAR root
 * or one of the project's ECU configurations. In a second mode, the tree instead starts with a
 * placeholder node for creating a new ECU configuration. Three static entry points build the view
 * model, set the title and minimum size, show the dialog and turn the result into out parameters.
 * The private constructors set the display mode, which CreateTree later reads to choose the first
 * tree node. The project's ECU configurations follow that node in both modes, and the OK button is
 * enabled only when exactly one node is selected.
 */
using System;
using System.Linq;
using System.Windows.Media;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Properties;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel;

internal class AutosarSelectionViewModel : CustomSelectionViewModel
{
    public static SelectionDialogResult ShowForManageAutosarProjectFileAssignments(out IAutosar autosar)
    {
        var viewModel = new AutosarSelectionViewModel();

        var dialogTitle = Resources.DialogTitle_SelectAutosarStructure;
        var configuration = new SelectionDialogConfiguration
        {
            DialogTitle = dialogTitle,
            DialogMinHeight = 400,
            DialogMinWidth = 600
        };
        var result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(viewModel, configuration);
        // The result converts to bool for the confirmed check. The first selected element is then
        // cast explicitly to IAutosar. If the dialog was not confirmed, autosar is set to null.
        autosar = result ? (IAutosar?) result.GetSelectedElements().FirstOrDefault() : null;
        return result;
    }

    public static SelectionDialogResult ShowForNewAutosarProjectFile(out IAutosar autosar, string? fileName = null)
    {
        var viewModel = new AutosarSelectionViewModel();

        // Without a file name the fixed resource title is used; otherwise the file name is
        // formatted into the path-specific title.
        var dialogTitle = fileName == null ? Resources.DialogTitle_SelectAutosarForAutosarProjectFile : string.Format(Resources.DialogTitle_SelectAutosarForPath, fileName);
        var configuration = new SelectionDialogConfiguration
        {
            DialogTitle = dialogTitle,
            DialogMinHeight = 400,
            DialogMinWidth = 600
        };
        var result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(viewModel, configuration);
        autosar = result ? (IAutosar?) result.GetSelectedElements().FirstOrDefault() : null;
        return result;
    }

    public static SelectionDialogResult ShowForNewAutosarProjectFile(string ecuConfigName, string systemName, string ecuName, string fileName, out bool createNewEcuConfig, out IEcuConfiguration? ecuConfig)
    {
        // The three names are passed on so the placeholder node can show them in its label.
        var viewModel = new AutosarSelectionViewModel(ecuConfigName, systemName, ecuName);

        var dialogTitle = string.Format(Resources.DialogTitle_SelectAutosarForPath, fileName);
        var configuration = new SelectionDialogConfiguration
        {
            DialogTitle = dialogTitle,
            DialogMinHeight = 400,
            DialogMinWidth = 600
        };
        var result = DialogManagerComponentAccess.DialogManager.ShowSelectionDialog(viewModel, configuration);
        if (result)
        {
            // The selection is read from the tree rather than from GetSelectedElements because the
            // placeholder node wraps no domain element. Any selected node that is not an
            // AutosarRootTreeElementViewModel must be the placeholder.
            if (viewModel.FilteredTreeViewModel.SelectedTreeElements.FirstOrDefault() is AutosarRootTreeElementViewModel ecuConfigTreeElement)
            {
                createNewEcuConfig = false;
                // In this mode the project root is not added to the tree, so every
                // AutosarRootTreeElementViewModel here wraps an IEcuConfiguration.
                ecuConfig = (IEcuConfiguration)ecuConfigTreeElement.Element;
                return result;
            }

            createNewEcuConfig = true;
            ecuConfig = null;
            return result;
        }

        // If the dialog was not confirmed, neither out value asks the caller to create or use a
        // configuration.
        createNewEcuConfig = false;
        ecuConfig = null;
        return result;
    }

    private enum DisplayMode
    {
        ProjectAndEcuConfigurations,
        AddNewEcuConfigurationAndEcuConfigurations
    }

    /// <summary>
    /// Sets up a single-selection tree with the property view and filter hidden, and defaults to
    /// project mode.
    /// </summary>
    private AutosarSelectionViewModel()
    {
        Mode = DisplayMode.ProjectAndEcuConfigurations;
        FilteredTreeViewModel.SelectionMode = SelectionMode.SingleSelection;
        ShowPropertyView = false;
        FilteredTreeViewModel.ShowFilter = false;
    }

    /// <summary>
    /// Chains to the parameterless constructor so the tree settings still apply, then switches the
    /// mode.
    /// </summary>
    private AutosarSelectionViewModel(string ecuConfigName, string systemName, string ecuName) : this()
    {
        Mode = DisplayMode.AddNewEcuConfigurationAndEcuConfigurations;
        EcuConfigName = ecuConfigName;
        SystemName = systemName;
        EcuName = ecuName;
    }

    private DisplayMode Mode { get; set; }
    private string EcuName { get; set; }
    private string SystemName { get; set; }
    private string EcuConfigName { get; set; }

    /// <summary>
    /// The first node depends on Mode. An undefined enum value throws. One node is then appended
    /// per ECU configuration of the active project, which is assumed to exist.
    /// </summary>
    protected override void CreateTree(IBaseElement owner)
    {
        switch (Mode)
        {
            case DisplayMode.ProjectAndEcuConfigurations:
                FilteredTreeViewModel.Elements.Add(new AutosarRootTreeElementViewModel(ProjectManagerComponentAccess.ProjectManager.ActiveProject!.RootAUTOSAR.Value));
                break;
            case DisplayMode.AddNewEcuConfigurationAndEcuConfigurations:
                FilteredTreeViewModel.Elements.Add(new NewEcuConfigurationTreeElementViewModel(EcuConfigName, SystemName, EcuName));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        foreach (IEcuConfiguration ecuConfiguration in ProjectManagerComponentAccess.ProjectManager.ActiveProject.EcuConfigurations)
        {
            FilteredTreeViewModel.Elements.Add(new AutosarRootTreeElementViewModel(ecuConfiguration));
        }
    }

    protected override bool CanHitOkButton()
    {
        // Zero selected nodes keeps OK disabled.
        return FilteredTreeViewModel.SelectedTreeElements.Count == 1;
    }

    /// <summary>
    /// A node for an existing element: the AUTOSAR root, labelled with its project name and the
    /// project icon, or an ECU configuration, labelled with its own name and the base icon.
    /// </summary>
    private class AutosarRootTreeElementViewModel : BaseElementTreeElementViewModel
    {
        public AutosarRootTreeElementViewModel(IAutosar autosar) : base(autosar)
        {
            DisplayName = autosar.GetProject().Name.Value;
            Icon = DomainImages.Project.Source;
        }

        public AutosarRootTreeElementViewModel(IEcuConfiguration ecuConfiguration) : base(ecuConfiguration)
        {
            DisplayName = ecuConfiguration.Name.Value;
        }

        public sealed override string DisplayName { get; protected set; }

        /// <summary>
        /// The getter and setter forward to the base property so the constructor can assign the
        /// icon.
        /// </summary>
        public sealed override ImageSource Icon
        {
            get => base.Icon;
            protected set => base.Icon = value;
        }
    }

    /// <summary>
    /// A placeholder node with no underlying element, labelled from the configuration, system and
    /// ECU names.
    /// </summary>
    private class NewEcuConfigurationTreeElementViewModel : TreeElementViewModel
    {
        public NewEcuConfigurationTreeElementViewModel(string ecuConfigName, string systemName, string ecuName)
        {
            DisplayName = string.Format(Resources.TreeNode_AddNewEcuConfig, ecuConfigName, systemName, ecuName);
            Icon = AutosarSerializerImages.AddEcuConfiguration.Source;
        }

        public sealed override string DisplayName { get; protected set; }
        public sealed override ImageSource Icon { get; protected set; }

        /// <summary>
        /// Uses the active project as the context for category filtering.
        /// </summary>
        public override object GetCategoryFilterContext()
        {
            return ProjectManagerComponentAccess.ProjectManager.ActiveProject!;
        }
    }
}
