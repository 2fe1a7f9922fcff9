namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// The result of the difference check for one file of an AUTOSAR project file (the arxml file,
    /// its catalog or one of its diagram files).
    /// </summary>
    public enum CheckForDifferencesFileState
    {
        /// <summary>
        /// The file on disk is the same as the one the model would write.
        /// </summary>
        Same,

        /// <summary>
        /// The model would write the file, but it does not exist on disk.
        /// </summary>
        MissingInFileSystem,

        /// <summary>
        /// The file on disk differs from the one the model would write.
        /// </summary>
        Different,

        /// <summary>
        /// The files differ only in ways the comparison tool counts as minor.
        /// </summary>
        MinorDifferences,
    }
}
