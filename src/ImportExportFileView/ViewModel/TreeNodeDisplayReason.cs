/*
 * Records why a tree node is shown: Real, RealChild or Virtual.
 */
namespace torneTec.SystemDesk.Components.AutosarSerializer.ImportExportFileView.ViewModel
{
  internal enum TreeNodeDisplayReason
  {
    Real,
    RealChild,
    Virtual
  }
}
