/*
 * Numeric help context identifiers for the serializer's dialogs and pages, numbered consecutively
 * from 100 to 112.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    internal static class HelpContexts
    {
        /// <summary>
        /// Each entry is an expression-bodied property returning a fixed number; numbering rises by
        /// one per entry, so a new context would take 113 to stay distinct from the others.
        /// </summary>
        public static int AutosarIeFiles => 100;
        public static int AutosarImport => 101;
        public static int AutosarExport => 102;
        public static int AutosarEngineeringObjectExport => 103;
        public static int AutosarEngineeringObjectImport => 104;
        public static int ImportAutosarTemplates_SelectTemplates => 105;
        public static int ImportAutosarTemplates_ImportTemplates => 106;
        public static int AutosarProjectFileDifferences => 107;
        public static int ReadAutosarProjectFiles => 108;
        public static int WriteAutosarProjectFiles => 109;
        public static int ManageAutosarProjectFileAssignments => 110;
        public static int AutosarProjectFiles => 111;
        public static int AutosarProjectFilePreferences => 112;
    }
}
