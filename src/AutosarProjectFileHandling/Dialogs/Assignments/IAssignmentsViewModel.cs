using System;

using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments.TreeViewModels;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Assignments
{
  /// <summary>
  ///   Interface definition for the <c>AssignmentsViewModel</c>.
  /// </summary>
  internal interface IAssignmentsViewModel
  {
    /// <summary>
    ///   Gets or sets the selected Splittable.
    /// </summary>
    SplittableViewModel SelectedSplittable { get; set; }

    /// <summary>
    ///   Gets the model encapsulating the columns displayed in the grid on the right hand side of
    ///   this <c>DialogPage</c>.
    /// </summary>
    AutosarProjectFileColumns AutosarProjectFileColumns { get; }

    /// <summary>
    ///   Creates a new object that suspends update behavior as long as the returned object is not
    ///   being disposed.
    /// </summary>
    IDisposable SuspendUpdate();
  }
}
