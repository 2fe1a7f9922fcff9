/*
 * Offers a tree dialog in which the user picks the project's main AUTOSAR root or one of its ECU
 * configurations. Show builds the view model and a dialog configuration, hands both to the dialog
 * manager and returns its result. CreateTree places the root first and the configurations after it
 * in reverse collection order. Each entry takes its label and icon from its element type and the
 * mode flag. The OK button is enabled only when exactly one entry is selected.
 */
using System.Linq;
using System.Windows.Media;
using static torneTec.SystemDesk.Components.DialogManagerComponentAccess;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Settings
{
    /// <summary>
    /// Selection view model for selecting AUTOSAR structures.
    /// </summary>
    internal class AutosarSelectionViewModel : CustomSelectionViewModel
    {
        /// <summary>
        /// Tree entry whose label and icon depend on the element: an ECU configuration shows its
        /// own name, and any other element shows either an add-new entry or its owning project.
        /// </summary>
        private class AutosarTreeElementViewModel : BaseElementTreeElementViewModel
        {
            public AutosarTreeElementViewModel(IBaseElement element, bool ecuConfigurationMode)
                : base(element)
            {
                if (element is IEcuConfiguration)
                {
                    DisplayName = ((IEcuConfiguration)Element).Name.Value;
                }
                else
                {
                    // In ECU configuration mode the root entry stands for creating a new
                    // configuration, so it shows an add label and icon instead of the project.
                    if (ecuConfigurationMode)
                    {
                        DisplayName = "Add a new ECU configuration";
                        Icon = AutosarSerializerImages.AddEcuConfiguration.Source;
                    }
                    else
                    {
                        // Relies on the element's owner being an IProject that also implements
                        // IContainsIcons; both casts throw InvalidCastException otherwise.
                        DisplayName = ((IProject)element.Owner).Name.Value;
                        Icon = ((IContainsIcons)element.Owner).ActualWpfImage.Source;
                    }
                }
            }

            /// <summary>
            /// Sealed, so the assignments made in the constructor cannot dispatch to a further
            /// override in a derived class.
            /// </summary>
            public sealed override ImageSource Icon
            {
                get { return base.Icon; }
                protected set { base.Icon = value; }
            }

            public sealed override string DisplayName { get; protected set; }
        }

        private readonly IProject project;
        private readonly bool ecuConfigurationMode;

        public static SelectionDialogResult Show(IProject project, IImportExportFile file, bool ecuConfigurationMode)
        {
            var model = new AutosarSelectionViewModel(project, file, ecuConfigurationMode);

            // Without a file the title is generic; with one it appends the file's path.
            var title = file == null ? "Select AUTOSAR Structure for Import" : "Select AUTOSAR Structure for Import of " + file.Path.Value;
            var configuration = new SelectionDialogConfiguration
            {
                DialogTitle = title,
                DialogMinHeight = 400,
                DialogMinWidth = 600
            };

            return DialogManager.ShowSelectionDialog(model, configuration);
        }

        /// <summary>
        /// Private, so instances come only through Show; the file argument is not stored and only
        /// shapes the title there.
        /// </summary>
        private AutosarSelectionViewModel(IProject project, IImportExportFile file, bool ecuConfigurationMode)
        {
            FilteredTreeViewModel.SelectionMode = SelectionMode.Multiple;
            ShowPropertyView = false;
            FilteredTreeViewModel.ShowFilter = false;
            DialogHeight = 400;
            DialogWidth = 600;
            this.project = project;
            this.ecuConfigurationMode = ecuConfigurationMode;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            FilteredTreeViewModel.Elements.Add(new AutosarTreeElementViewModel(project.RootAUTOSAR.Value, ecuConfigurationMode));
            // Reverse yields the configurations last to first, so with configurations A, B, C the
            // tree lists root, C, B, A.
            foreach (var configuration in project.EcuConfigurations.Reverse())
            {
                FilteredTreeViewModel.Elements.Add(new AutosarTreeElementViewModel(configuration, ecuConfigurationMode));
            }
        }

        protected override bool CanHitOkButton()
        {
            // The tree allows multiple selection, but OK is enabled only for exactly one entry;
            // zero or two selected entries keep it disabled.
            return FilteredTreeViewModel.SelectedTreeElements.Count == 1;
        }
    }
}
