// Stand-in for the host program's core enumerations (torneTec.SystemDesk.Core.Enumerations),
// written from the component's callers.
namespace torneTec.SystemDesk.Core.Enumerations
{
    /// <summary>The kind of a user transaction: what it may change and how the host treats it.</summary>
    public enum UserTransactionType
    {
        Default,
        None,
        ReadOnly,
        ReadWrite,
        Undoable,
        Targeted,
        Cad,
        UserAction,
        Modifying,
        Internal,
        UsageTransaction,
        ModelChangeOnly,
        ModelChangeSynchronizeModelAndViewInDockedWindow,
        CheckpointsRelevant,
        Visible,
        Activity,
    }
}
