using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;
using torneTec.SystemDesk.Core.Enumerations;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Messages
{
    /// <summary>
    /// No XSLT transformation found for converting from one schema version to another.
    /// </summary>
    public class NoConverterFoundMessage : AutosarSerializerMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fromVersion">The schema version to convert from.</param>
        /// <param name="toVersion">The schema version to convert to.</param>
        public NoConverterFoundMessage(string fromVersion, string toVersion)
            : base((int)AutosarSerializerMessageReference.NoConverterFound, (Severity)torneTec.SystemDesk.Core.Enumerations.Severity.Warning)
        {
            // The source version comes before the target version; both are plain text.
            AddParameter(fromVersion);
            AddParameter(toVersion);
        }
    }
}
