// Stand-in for host types the component uses (written from the component's callers): the result
// of the module definition assignment.
namespace torneTec.SystemDesk.Components.EcuConfigurationManager.ModuleDefinitionAutoAssignment
{
    /// <summary>The outcome of the automatic module definition assignment for one module configuration.</summary>
    public class AutoAssignmentResult
    {
        public AutoAssignmentResult(bool neededAssignment, bool assignmentPerformed, string failureReason)
        {
            NeededAssignment = neededAssignment;
            AssignmentPerformed = assignmentPerformed;
            FailureReason = failureReason;
        }

        /// <summary>Whether the module configuration had no definition.</summary>
        public bool NeededAssignment { get; }

        /// <summary>Whether a definition was assigned.</summary>
        public bool AssignmentPerformed { get; }

        /// <summary>Why no definition could be assigned; null if none was needed or one was assigned.</summary>
        public string FailureReason { get; }
    }
}
