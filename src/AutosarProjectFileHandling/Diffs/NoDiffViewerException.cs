/*
 * Carries the artifact types that had no viewer configured, so callers can tell which types to set
 * up.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    internal class NoDiffViewerException : DiffException
    {
        public IEnumerable<ArtifactType> ArtifactTypes { get; }

        public NoDiffViewerException(RawMessage rawMessage, IEnumerable<ArtifactType> artifactTypes) : base(rawMessage)
        {
            ArtifactTypes = artifactTypes;
        }
    }
}
