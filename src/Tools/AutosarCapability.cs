/*
 * Reports which AUTOSAR schema versions the serializer offers: a default version, export and
 * import lists, and their intersection for project files. Each list is built as a new array per
 * call, ordered from newest release to oldest.
 */
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Tools
{
    internal static class AutosarCapability
    {
        /// <summary>
        /// Read from ArSchemasInfo.Current and not checked against the lists below.
        /// </summary>
        public static ArSchemas GetDefaultSchemaVersion()
        {
            return ArSchemasInfo.Current;
        }

        /// <summary>
        /// A new array on each call, so a caller may change it without affecting later calls;
        /// sixteen entries from R22_11 down to R40_2.
        /// </summary>
        public static ArSchemas[] GetSupportedExportSchemas()
        {
            return new[]
            {
                ArSchemas.AutosarR22_11,
                ArSchemas.AutosarR21_11,
                ArSchemas.AutosarR20_11,
                ArSchemas.AutosarR19_11,
                ArSchemas.AutosarR18_10,
                ArSchemas.AutosarR44_3,
                ArSchemas.AutosarR44_2,
                ArSchemas.AutosarR44_1,
                ArSchemas.AutosarR43_1,
                ArSchemas.AutosarR43_0,
                ArSchemas.AutosarR42_2,
                ArSchemas.AutosarR42_1,
                ArSchemas.AutosarR42_0,
                ArSchemas.AutosarR41_1,
                ArSchemas.AutosarR41_0,
                ArSchemas.AutosarR40_2
            };
        }

        /// <summary>
        /// Holds the same sixteen entries as the export list; editing one list without the other
        /// changes the project-file result.
        /// </summary>
        public static ArSchemas[] GetSupportedImportSchemas()
        {
            return new[]
            {
                ArSchemas.AutosarR22_11,
                ArSchemas.AutosarR21_11,
                ArSchemas.AutosarR20_11,
                ArSchemas.AutosarR19_11,
                ArSchemas.AutosarR18_10,
                ArSchemas.AutosarR44_3,
                ArSchemas.AutosarR44_2,
                ArSchemas.AutosarR44_1,
                ArSchemas.AutosarR43_1,
                ArSchemas.AutosarR43_0,
                ArSchemas.AutosarR42_2,
                ArSchemas.AutosarR42_1,
                ArSchemas.AutosarR42_0,
                ArSchemas.AutosarR41_1,
                ArSchemas.AutosarR41_0,
                ArSchemas.AutosarR40_2
            };
        }

        public static ArSchemas[] GetSupportedAutosarProjectFileSchemas()
        {
            // Keeps import order and only schemas present in both lists. The export array is
            // rebuilt for every import entry, giving sixteen builds and linear searches. If R40_2
            // left the export list, the result would hold fifteen entries ending at R41_0.
            return GetSupportedImportSchemas().Where(s => GetSupportedExportSchemas().Contains(s)).ToArray();
        }
    }
}
