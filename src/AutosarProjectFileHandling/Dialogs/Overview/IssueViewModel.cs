/*
 * Wraps an Issue for display by copying its severity and text at construction, so later changes to
 * the Issue do not show here.
 */
using torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.SupportStructure;

namespace torneTec.SystemDesk.Components.AutosarSerializer.AutosarProjectFileHandling.Dialogs.Overview;

internal class IssueViewModel
{
    public IssueViewModel(Issue issue)
    {
        Severity = issue.Severity;
        Text = issue.Text;
    }

    public IssueSeverity Severity { get; }

    public string Text { get; set; }
}
