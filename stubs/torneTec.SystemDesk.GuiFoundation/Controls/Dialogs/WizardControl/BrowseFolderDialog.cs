// Stand-in for the host program's GUI foundation (folder dialog settings and result), written from the component's callers.
namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels
{
    /// <summary>
    /// Settings of a browse-folder dialog.
    /// </summary>
    public class BrowseFolderDialogConfiguration
    {
        public string Description { get; set; }

        public string InitialDirectory { get; set; }

        public bool ShowNewFolderButton { get; set; } = true;
    }

    /// <summary>
    /// Answer of a browse-folder dialog; true when the user confirmed.
    /// </summary>
    public class BrowseFolderDialogResult
    {
        public BrowseFolderDialogResult(bool confirmed, string resultPath)
        {
            Confirmed = confirmed;
            ResultPath = resultPath;
        }

        /// <summary>An answer of a user who cancelled.</summary>
        public static BrowseFolderDialogResult Cancelled => new BrowseFolderDialogResult(false, null);

        public bool Confirmed { get; }

        /// <summary>The chosen folder.</summary>
        public string ResultPath { get; }

        public static implicit operator bool(BrowseFolderDialogResult result) => result != null && result.Confirmed;
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.WizardControl.ViewModels
{
    using System.Windows;
    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile;

    /// <summary>
    /// The folder dialog of the dialog manager. No window can be shown here, so the dialog is
    /// answered as closed by a user who cancels.
    /// </summary>
    public static class BrowseFolderDialogExtensions
    {
        public static BrowseFolderDialogResult ShowBrowseFolderDialog(this IDialogManager dialogManager, PersistentFileDialogCategories category, BrowseFolderDialogConfiguration configuration, Window owner = null)
        {
            return BrowseFolderDialogResult.Cancelled;
        }
    }
}
