namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// Says when reading or writing AUTOSAR project files shows the overview dialog that asks the
    /// user to confirm the changes.
    /// </summary>
    public enum RequestConfirmation
    {
        /// <summary>
        /// The dialog is shown only when at least one file reports an issue.
        /// </summary>
        IfIssuesExisting,

        /// <summary>
        /// The dialog is always shown.
        /// </summary>
        Always,

        /// <summary>
        /// The dialog is never shown; the files are read or written without asking.
        /// </summary>
        Never,
    }
}
