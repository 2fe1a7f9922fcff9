using torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Common;

/// <summary>
/// Class ArViewModel
/// </summary>
/// <seealso cref="torneTec.SystemDesk.GuiFoundation.Controls.TreeListControl.ViewModel" />
internal abstract class ArViewModel : ViewModel
{
    /// <summary>
    /// Determines whether [Show type information].
    /// </summary>
    /// <returns><c>true</c> if [Show type information]; otherwise, <c>false</c>.</returns>
    internal static bool ShowTypeInfo
    { get; set; } = false;
}
