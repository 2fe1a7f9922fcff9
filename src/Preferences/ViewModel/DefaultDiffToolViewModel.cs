/*
 * Stands in the tool selection as a built-in entry that names binary comparison and no viewer, and
 * carries no diff tool model.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.Properties;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Preferences.ViewModel;

internal class DefaultDiffToolViewModel : ISelectableToolViewModel
{
    public string ComparisonToolName => PreferencesResources.ToolName_BinaryComparison;

    public string DifferenceViewerName => PreferencesResources.ToolName_None;

    public Model.DiffTool DiffTool => null!;
}
