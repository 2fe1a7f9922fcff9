using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// A splittable reference as it is shown within one AUTOSAR project file.
    /// </summary>
    public class SplittableRefInAutosarProjectFile
    {
        /// <summary>
        /// Creates the pair of a splittable reference and an AUTOSAR project file.
        /// </summary>
        /// <param name="reference">The splittable reference.</param>
        /// <param name="autosarProjectFile">The AUTOSAR project file the reference is shown in.</param>
        public SplittableRefInAutosarProjectFile(SplittableAutosarReferenceId reference, IAutosarProjectFile autosarProjectFile)
        {
            Reference = reference;
            AutosarProjectFile = autosarProjectFile;
        }

        /// <summary>
        /// Gets the splittable reference.
        /// </summary>
        public SplittableAutosarReferenceId Reference { get; }

        /// <summary>
        /// Gets the AUTOSAR project file the reference is shown in.
        /// </summary>
        public IAutosarProjectFile AutosarProjectFile { get; }
    }
}
