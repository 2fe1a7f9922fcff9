/*
 * Backs the dialog that lists the AUTOSAR project files about to be read or written, together with
 * the issues found for each. OverviewDialogViewModel wraps each ProcessedAutosarProjectFile in a
 * ProcessedAutosarProjectFileViewModel and takes the highest severity among them as the dialog's
 * overall severity. The process type chooses the help context, label, title and icon. The two
 * converters turn an IssueSeverity into an icon or a tooltip text for display.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure;
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;
using torneTec.SystemDesk.Components.AutosarSerializer.Tools;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.BarKeeper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview
{
    internal class OverviewDialogViewModel : BaseViewModel<OverviewDialog>
    {
        public OverviewDialogViewModel(IEnumerable<ProcessedAutosarProjectFile> autosarProjectFiles, ProcessType processType)
        {
            ProcessedAutosarProjectFiles = autosarProjectFiles.ToArray();
            ProcessType = processType;

            AutosarProjectFiles =
                new ObservableCollection<ProcessedAutosarProjectFileViewModel>
                    (ProcessedAutosarProjectFiles.Select(pmf => new ProcessedAutosarProjectFileViewModel(pmf)));

            // Max takes the highest underlying enum value; with no files, DefaultIfEmpty makes the
            // result OK instead of letting Max throw on an empty sequence.
            Severity = AutosarProjectFiles.Select(mf => mf.Severity).DefaultIfEmpty(IssueSeverity.OK).Max();

            DialogWidth = 720;
            DialogMinWidth = 720;
            DialogMinHeight = 160;
            // Caps the height at 80% of the main window but never below the minimum: a 1000-pixel
            // main window gives 800, and a 150-pixel one gives 160.
            DialogMaxHeight = System.Math.Max(BarKeeperComponentAccess.BarKeeper.ApplicationWindow.ApplicationMainWindow.Height*0.8, DialogMinHeight);

            MainModuleNumber = 93;
            SubModuleNumber = 600;

            switch (ProcessType)
            {
                case ProcessType.Read:
                    ContextId = HelpContexts.ReadAutosarProjectFiles;
                    MainLabelText = Properties.Resources.LabelFollowingAutosarProjectFilesWillBeRead;
                    DialogTitle = Properties.Resources.DialogTitleReadAutosarProjectFiles;
                    Icon = AutosarSerializerImages.ReadAutosarProjectFiles.Source;
                    break;

                case ProcessType.Write:
                    ContextId = HelpContexts.WriteAutosarProjectFiles;
                    MainLabelText = Properties.Resources.LabelFollowingAutosarProjectFilesWillBeWritten;
                    DialogTitle = Properties.Resources.DialogTitleWriteAutosarProjectFiles;
                    Icon = AutosarSerializerImages.WriteAutosarProjectFiles.Source;
                    break;

                default:
                    // Only Read and Write are handled; any other value stops construction.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public sealed override string DialogTitle { get; set; }
        public sealed override System.Windows.Media.ImageSource Icon { get; set; }
        public ObservableCollection<ProcessedAutosarProjectFileViewModel> AutosarProjectFiles { get; }
        public string MainLabelText { get; }
        public IssueSeverity Severity { get; }
        public double DialogMaxHeight { get; }
        /// <summary>
        /// Kept as the array the row view models were built from.
        /// </summary>
        private ProcessedAutosarProjectFile[] ProcessedAutosarProjectFiles { get; }
        private ProcessType ProcessType { get; }

        public override void BeforeOpeningDialog()
        {
            // Resizing is allowed, while minimize and maximize are switched off.
            Dialog.ResizeMode = System.Windows.ResizeMode.CanResize;
            Dialog.DisableMinimize();
            Dialog.DisableMaximize();

            var barKeeper = BarKeeperComponentAccess.BarKeeper.ApplicationWindow;
            // The owner is set only when the application window and its main window exist;
            // otherwise the dialog opens without an owner.
            if (barKeeper?.ApplicationMainWindow != null)
                Dialog.Owner = barKeeper.ApplicationMainWindow;
        }
    }

    internal class ProcessedAutosarProjectFileViewModel
    {
        public ProcessedAutosarProjectFileViewModel(ProcessedAutosarProjectFile autosarProjectFile)
        {
            // The displayed name comes from the resolved path, while FilePath keeps the unresolved
            // form.
            FileName = System.IO.Path.GetFileName(autosarProjectFile.ResolvedFilePath);
            FilePath = autosarProjectFile.UnresolvedFilePath;
            SchemaVersion =
                AutosarSchemaProvider.SchemaVersionToString(autosarProjectFile.GetDisplayedArSchemaVersion());
            Issues = autosarProjectFile.Issues.Select(i => new IssueViewModel(i)).ToArray();
            // Same rule as the dialog-level severity: the highest issue severity, or OK when the
            // file has no issues.
            Severity = autosarProjectFile.Issues.Select(i => i.Severity).DefaultIfEmpty(IssueSeverity.OK).Max();

            // The command runs ShowDiff on the wrapped file and is enabled only while its
            // CanShowDiff is true.
            ShowDifferencesCommand = new RelayCommand(o => autosarProjectFile.ShowDiff(),
                o => autosarProjectFile.CanShowDiff);
        }

        public string FileName { get; }
        public string FilePath { get; }
        public string SchemaVersion { get; }
        public IssueViewModel[] Issues { get; }
        public IssueSeverity Severity { get; }
        public ICommand ShowDifferencesCommand { get; }
    }

    internal class SeverityConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Maps the three known severities to icons; any other value throws
            // ArgumentOutOfRangeException.
            switch ((IssueSeverity)value)
            {
                case IssueSeverity.OK:
                    return AutosarSerializerImages.OK.Source;
                case IssueSeverity.Info:
                    return AutosarSerializerImages.Info.Source;
                case IssueSeverity.Warning:
                    return AutosarSerializerImages.Warning.Source;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the input unchanged; no icon is turned back into a severity.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    internal class SeverityToolTipConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Maps each known severity to a tooltip text from the resources; other values throw.
            switch ((IssueSeverity)value)
            {
                case IssueSeverity.OK:
                    return Properties.Resources.IconExplanationOK;
                case IssueSeverity.Info:
                    return Properties.Resources.IconExplanationInfo;
                case IssueSeverity.Warning:
                    return Properties.Resources.IconExplanationWarning;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the value back as is, like SeverityConverter.
            return value;
        }
    }
}
