using torneTec.SystemDesk.DomainModel.EntityFoundation;
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure
{
    /// <summary>
    /// Contains the list of <see cref="WrittenAutosarProjectFile"/> objects.
    /// </summary>
    internal class WrittenAutosarProjectFiles : List<WrittenAutosarProjectFile>
    {
        public WrittenAutosarProjectFiles()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="WrittenAutosarProjectFiles"/> class that contains elements copied
        /// from the specified collection and has sufficient capacity to accommodate the number of elements copied.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new list.</param>
        /// <param name="errContext">The error context.</param>
        public WrittenAutosarProjectFiles(IEnumerable<IAutosarProjectFile> collection, AutosarSerializerPart.ErrorContext errContext)
            : base(collection.OrderBy(f => f.RootAutosar.AutosarProjectFiles.IndexOf(f)).Select(f => new WrittenAutosarProjectFile(f, errContext)))
        {
        }
    }
}
