/*
 * Describes one grid column: the project files it stands for and the PropertyPrefix that names it.
 */
using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.DomainModel.EntityFoundation;

using DevExpress.Data;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
    internal class AutosarProjectFileColumn
    {
        public AutosarProjectFileColumn(IList<IAutosarProjectFile> autosarProjectFiles, string propertyPrefix)
        {
            this.AutosarProjectFiles = autosarProjectFiles;
            this.PropertyPrefix = propertyPrefix;
        }

        /// <summary>
        /// A single file is wrapped in a one-element array, so IsMultiple is false and the list has
        /// a fixed size.
        /// </summary>
        public AutosarProjectFileColumn(IAutosarProjectFile autosarProjectFile, string propertyPrefix)
            : this(new[] { autosarProjectFile }, propertyPrefix)
        {
        }

        public IList<IAutosarProjectFile> AutosarProjectFiles { get; }

        /// <summary>
        /// This is null when the list is empty; for a column with several files, only the first
        /// file is returned.
        /// </summary>
        public IAutosarProjectFile AutosarProjectFile => this.AutosarProjectFiles.FirstOrDefault();

        public bool IsMultiple => this.AutosarProjectFiles.Count > 1;

        public string PropertyPrefix { get; }
    }
}
