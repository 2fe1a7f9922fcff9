namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFiles.ViewModel.Abilities
{
  /// <summary>
  /// Marks a tree node whose element-level context menu entries (flags, merge, move, split,
  /// locate, assignments) are built by the file view model; the entries appear only when every
  /// selected node carries this mark.
  /// </summary>
  internal interface IUseViewModelContextMenu
  {
  }
}
