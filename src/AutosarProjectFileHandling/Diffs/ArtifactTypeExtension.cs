using System;

#nullable enable

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Diffs
{
    /// <summary>
    /// Maps each artifact type to its localized display name.
    /// </summary>
    internal static class ArtifactTypeExtension
    {
        /// <summary>
        /// Gets the display string for a file type.
        /// </summary>
        /// <param name="type">The file type</param>
        /// <returns>A complete display string like "Arxml file"</returns>
        public static string GetDisplayString(this ArtifactType type)
        {
            // Localized format, e.g. "Arxml file"
            switch (type)
            {
                case ArtifactType.Arxml:
                    return Properties.PreferencesResources.FileType_Arxml;
                case ArtifactType.Ctlg:
                    return Properties.PreferencesResources.FileType_Catalog;
                case ArtifactType.Diagram:
                    return Properties.PreferencesResources.FileType_Diagram;
                default:
                    // A new enum member without a case here throws instead of showing an empty
                    // name.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
