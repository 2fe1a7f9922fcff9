namespace torneTec.SystemDesk.Components.AutosarSerializer.Properties
{
    /// <summary>
    /// How read-only AUTOSAR project files are handled when the project files are written.
    /// </summary>
    public enum ReadOnlyFileHandling
    {
        /// <summary>
        /// The user is asked whether read-only files are written.
        /// </summary>
        AskUser,

        /// <summary>
        /// Only the files that are not read-only are written.
        /// </summary>
        WriteNonReadOnly,

        /// <summary>
        /// All files are written; the read-only flag is removed first.
        /// </summary>
        WriteAll,
    }
}
