namespace torneTec.SystemDesk.Components.AutosarSerializer
{
    /// <summary>
    /// Options for <see cref="IAutosarSerializer.GetReferencedElements"/>. A new instance has the
    /// defaults of the search: implementations are not added, and all source elements must share
    /// one AUTOSAR root.
    /// </summary>
    public class ReferenceSearchOptions
    {
        /// <summary>
        /// Gets or sets whether implementations are treated as part of the internal behavior they
        /// implement, so that the implementations of found internal behaviors are found too.
        /// Default: false.
        /// </summary>
        public bool TreatImplementationAsPartOfInternalBehavior { get; set; }

        /// <summary>
        /// Gets or sets whether all source elements must belong to one AUTOSAR root; the search
        /// throws for a source element of another root. Default: true.
        /// </summary>
        public bool LimitToOneAutosarRoot { get; set; } = true;
    }
}
