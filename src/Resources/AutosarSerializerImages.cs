/*
 * Serves the WPF images for this component from one XAML resource dictionary. The static
 * constructor loads that dictionary once, and every property then looks up a fixed key in it and
 * casts the result to Image. All properties go through the shared Resources dictionary. No other
 * state is kept, so callers need no setup and no particular order of calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    ///  Access for specific images
    /// </summary>
    internal static class AutosarSerializerImages
    {
        #region private members

        /// <summary>
        /// Filled only by the static constructor and read by every property; the private setter
        /// keeps other code from replacing it.
        /// </summary>
        private static ResourceDictionary Resources { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The runtime runs this once, before the first property is read. If loading the XAML
        /// throws here, the type fails to initialize and every later property access fails as well.
        /// </summary>
        static AutosarSerializerImages()
        {
            Resources = new ResourceDictionary();
            // The "/assembly;component/path" form is a WPF pack reference to the XAML compiled
            // into this assembly. Assigning Source loads the dictionary's entries at once, so a
            // wrong path or a missing file fails here rather than at lookup.
            Resources.Source = new Uri("/torneTec.SystemDesk.Components.AutosarSerializer;component/Resources/AutosarSerializerImages.xaml", UriKind.RelativeOrAbsolute);
        }
        #endregion

        #region public members

        /// <summary>
        /// Each property works the same way: the ResourceDictionary indexer returns null for an
        /// unknown key, so a missing key yields a null Image, while a key bound to a non-Image
        /// resource throws InvalidCastException at the cast.
        /// </summary>
        public static Image ReplaceType { get { return (Image)Resources["ReplaceType"]; } }

        public static Image AddElement { get { return (Image)Resources["AddElement"]; } }

        public static Image UpdateElement { get { return (Image)Resources["UpdateElement"]; } }

        public static Image IconValidateBranch { get { return (Image)Resources["IconValidateBranch"]; } }

        /// Delete icon - Used for all AUTOSAR File Processing
        public static Image Delete { get { return (Image)Resources["Delete"]; } }

        /// New icon - Used for all AUTOSAR File Processing
        public static Image NewImportExportFile { get { return (Image)Resources["NewImportExportFile"]; } }

        /// Add icon - Used for AUTOSAR file processing, where the same actions are possible as for AddImportExportFiles (but just for one element)
        public static Image AddImportExportFile { get { return (Image)Resources["AddImportExportFile"]; } }

        /// Export icon - Used for AUTOSAR Element Processing
        public static Image ExportImportExportFile { get { return (Image)Resources["ExportImportExportFile"]; } }

        /// Import icon - Used for AUTOSAR Element Processing (Action: Update...)
        public static Image ImportImportExportFile { get { return (Image)Resources["ImportImportExportFile"]; } }

        /// Export icon - Used for AUTOSAR File Processing
        public static Image ExportImportExportFiles { get { return (Image)Resources["ExportImportExportFiles"]; } }

        /// Import icon - Used for AUTOSAR File Processing
        public static Image ImportImportExportFiles { get { return (Image)Resources["ImportImportExportFiles"]; } }

        /// medium size ImportExportFile icon
        public static Image ImportExportFile { get { return (Image)Resources["ImportExportFile"]; } }

        /// medium size ImportExportFilePackage icon
        public static Image ImportExportFilePackage { get { return (Image)Resources["ImportExportFilePackage"]; } }

        /// medium size NewImportExportFileGroup icon
        public static Image NewImportExportFileGroup { get { return (Image)Resources["NewImportExportFileGroup"]; } }

        /// medium size ImportExportFileGroup icon
        public static Image ImportExportFileGroup { get { return (Image)Resources["ImportExportFileGroup"]; } }

        /// <summary>
        /// The property name and the lookup key differ here; the key is "AUTOSARImportExportFiles".
        /// </summary>
        public static Image AUTOSARIeFiles { get { return (Image)Resources["AUTOSARImportExportFiles"]; } }

        public static Image AddEcuConfiguration { get { return (Image)Resources["AddEcuConfiguration"]; } }

        public static Image AutosarProjectFile { get { return (Image)Resources["AutosarProjectFile"]; } }

        public static Image AutosarProjectFiles { get { return (Image)Resources["AutosarProjectFiles"]; } }

        public static Image NewAutosarProjectFile { get { return (Image)Resources["NewAutosarProjectFile"]; } }

        public static Image AddAutosarProjectFile { get { return (Image)Resources["AddAutosarProjectFile"]; } }

        public static Image ReadAutosarProjectFile { get { return (Image)Resources["ReadAutosarProjectFile"]; } }

        public static Image WriteAutosarProjectFile { get { return (Image)Resources["WriteAutosarProjectFile"]; } }

        public static Image ReadAutosarProjectFiles { get { return (Image)Resources["ReadAutosarProjectFiles"]; } }

        public static Image WriteAutosarProjectFiles { get { return (Image)Resources["WriteAutosarProjectFiles"]; } }

        public static Image ShowDifferences { get { return (Image)Resources["ShowDifferences"]; } }

        /// <summary>
        /// Status icons for OK, Info and Warning are looked up by keys that match their property
        /// names.
        /// </summary>
        public static Image OK { get { return (Image)Resources["OK"]; } }

        public static Image Info { get { return (Image)Resources["Info"]; } }

        public static Image Warning { get { return (Image)Resources["Warning"]; } }

        public static Image AutosarElement { get { return (Image)Resources["AutosarElement"]; } }

        public static Image AutosarDocument { get { return (Image)Resources["AutosarDocument"]; } }

        /// <summary>
        /// The overlay entries are stored as separate Image resources, just like the base icons.
        /// </summary>
        public static Image Overlay_Splitted { get { return (Image)Resources["Overlay_Splitted"]; } }

        public static Image Overlay_MainSplitCarrier { get { return (Image)Resources["Overlay_MainSplitCarrier"]; } }

        public static Image Overlay_ActiveSplitCarrier { get { return (Image)Resources["Overlay_ActiveSplitCarrier"]; } }

        public static Image SplitOverlayBase { get { return (Image)Resources["SplitOverlayBase"]; } }

        public static Image ManageAutosarProjectFileAssignments { get { return (Image)Resources["ManageAutosarProjectFileAssignments"]; } }

        /// <summary>
        /// As with every property above, renaming a key in the XAML dictionary means changing the
        /// string here too.
        /// </summary>
        public static Image Reference { get { return (Image)Resources["Reference"]; } }

        #endregion
    }
}
