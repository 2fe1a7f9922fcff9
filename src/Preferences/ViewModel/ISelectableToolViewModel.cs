/*
 * Selectable tool entry that exposes its comparison tool name, its difference viewer name and its
 * DiffTool model.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Preferences.Model;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel
{
  internal interface ISelectableToolViewModel
  {
    string ComparisonToolName { get; }
    string DifferenceViewerName { get; }

    DiffTool DiffTool { get; }
  }
}
