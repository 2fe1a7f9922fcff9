using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// A splittable element as it is shown within one AUTOSAR project file.
    /// </summary>
    public class SplittableInAutosarProjectFile
    {
        /// <summary>
        /// Creates the pair for the first AUTOSAR project file the element is assigned to.
        /// </summary>
        /// <param name="splittable">The splittable element.</param>
        public SplittableInAutosarProjectFile(ISplittable splittable)
            : this(splittable, splittable?.GetAutosarProjectFileRefs().FirstOrDefault())
        {
        }

        /// <summary>
        /// Creates the pair of a splittable element and an AUTOSAR project file.
        /// </summary>
        /// <param name="splittable">The splittable element.</param>
        /// <param name="autosarProjectFile">The AUTOSAR project file the element is shown in.</param>
        public SplittableInAutosarProjectFile(ISplittable splittable, IAutosarProjectFile autosarProjectFile)
        {
            Splittable = splittable;
            AutosarProjectFile = autosarProjectFile;
        }

        /// <summary>
        /// Gets the splittable element.
        /// </summary>
        public ISplittable Splittable { get; }

        /// <summary>
        /// Gets the AUTOSAR project file the element is shown in.
        /// </summary>
        public IAutosarProjectFile AutosarProjectFile { get; }
    }
}
