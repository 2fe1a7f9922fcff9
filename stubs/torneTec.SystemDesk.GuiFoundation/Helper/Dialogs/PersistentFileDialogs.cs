// Stand-in for the host program's GUI foundation (file dialog settings and results), written from the component's callers.
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile
{
    /// <summary>
    /// Category under which a file dialog remembers its last folder.
    /// </summary>
    public enum PersistentFileDialogCategories
    {
        None,
        ImportExport
    }

    /// <summary>
    /// Settings of an open-file dialog.
    /// </summary>
    public class OpenFileDialogConfiguration
    {
        public bool AddExtension { get; set; }

        public bool CheckFileExists { get; set; } = true;

        public bool CheckPathExists { get; set; } = true;

        public bool DereferenceLinks { get; set; } = true;

        public bool ValidateNames { get; set; } = true;

        public bool Multiselect { get; set; }

        public string DefaultFileName { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; } = 1;

        public string Title { get; set; }
    }

    /// <summary>
    /// Answer of an open-file dialog; true when the user confirmed.
    /// </summary>
    public class OpenFileDialogResult
    {
        public OpenFileDialogResult(bool confirmed, IEnumerable<string> fileNames)
        {
            Confirmed = confirmed;
            FileNames = (fileNames ?? Enumerable.Empty<string>()).ToArray();
        }

        /// <summary>An answer of a user who cancelled.</summary>
        public static OpenFileDialogResult Cancelled => new OpenFileDialogResult(false, null);

        public bool Confirmed { get; }

        public string[] FileNames { get; }

        /// <summary>The first chosen file, or null.</summary>
        public string FileName => FileNames.FirstOrDefault();

        public static implicit operator bool(OpenFileDialogResult result) => result != null && result.Confirmed;
    }

    /// <summary>
    /// Settings of a save-file dialog.
    /// </summary>
    public class SaveFileDialogConfiguration
    {
        public bool AddExtension { get; set; }

        public bool CheckPathExists { get; set; } = true;

        public bool CreatePrompt { get; set; }

        public bool DereferenceLinks { get; set; } = true;

        public bool ValidateNames { get; set; } = true;

        public string DefaultExt { get; set; }

        public string Filter { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// Answer of a save-file dialog; true when the user confirmed.
    /// </summary>
    public class SaveFileDialogResult
    {
        public SaveFileDialogResult(bool confirmed, string fileName)
        {
            Confirmed = confirmed;
            FileName = fileName;
        }

        /// <summary>An answer of a user who cancelled.</summary>
        public static SaveFileDialogResult Cancelled => new SaveFileDialogResult(false, null);

        public bool Confirmed { get; }

        public string FileName { get; }

        public static implicit operator bool(SaveFileDialogResult result) => result != null && result.Confirmed;
    }
}

namespace torneTec.SystemDesk.GuiFoundation.Helper.Dialogs.PersistentFile
{
    using System.Windows;
    using torneTec.SystemDesk.Components;

    /// <summary>
    /// The file dialogs of the dialog manager. No window can be shown here, so each dialog is
    /// answered as closed by a user who cancels.
    /// </summary>
    public static class PersistentFileDialogExtensions
    {
        public static OpenFileDialogResult ShowOpenFileDialog(this IDialogManager dialogManager, PersistentFileDialogCategories category, OpenFileDialogConfiguration configuration, Window owner = null)
        {
            return OpenFileDialogResult.Cancelled;
        }

        public static SaveFileDialogResult ShowSaveFileDialog(this IDialogManager dialogManager, PersistentFileDialogCategories category, SaveFileDialogConfiguration configuration, Window owner = null)
        {
            return SaveFileDialogResult.Cancelled;
        }
    }
}
